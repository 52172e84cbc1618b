/*
 * Spawns collectables under a new holder object that carries DestroyOnReset, giving each one a
 * SpawnedCollectable with its configured spawnForce as velocity. A static table keyed by the
 * spawner's originalID stores the collectable ids from its first spawn. Later spawns from the same
 * spawner copy those ids back by index, so respawned collectables keep their first identities.
 * OnDrawGizmos draws each spawn force as a blue ray.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CollectableSpawner : MonoBehaviour
{
    /// <summary>
    /// Maps a spawner's originalID to the int[] of collectable ids from its first spawn; it is
    /// shared by all spawners and created by the first Awake.
    /// </summary>
    static Hashtable collectableOriginalIDs = null;

    [HideInInspector]
    public int originalID = 0;
	
	public CollectableSpawnData[] spawnData;

    public void Awake()
    {
        if (originalID == 0)  originalID = GetInstanceID();
        if (collectableOriginalIDs == null)  collectableOriginalIDs = new Hashtable();
    }

    public void SpawnCollectables()
    {
        bool useOriginalIDStored = true;
        int[] originalIDs = null;

        if (!collectableOriginalIDs.Contains(originalID))
        {
            useOriginalIDStored = false;
            originalIDs = new int[spawnData.Length];
        }
        else
        {
            originalIDs = (int[])collectableOriginalIDs[originalID];
        }

        GameObject collectablesGO = new GameObject("Collectables Holder");

        collectablesGO.transform.position = transform.position;
		collectablesGO.AddComponent(typeof(DestroyOnReset));

        for (int i = 0; i < spawnData.Length; i++)
        {
            CollectableSpawnData data = spawnData[i];
            Collectable collectable = (Collectable)Instantiate(
                data.collectable,
                transform.position,
                Quaternion.identity);

            collectable.transform.parent = collectablesGO.transform;

            if (useOriginalIDStored)
            {
                // Replaces the id that Awake assigned during Instantiate with the one recorded on
                // the first spawn.
                collectable.originalID = originalIDs[i];
            }
            else
            {
                originalIDs[i] = collectable.originalID;
            }

            SpawnedCollectable sc = (SpawnedCollectable)collectable.gameObject.AddComponent(typeof(SpawnedCollectable));

            sc.velocity = data.spawnForce;
        }

        if (!useOriginalIDStored) collectableOriginalIDs.Add(originalID, originalIDs);
    }
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;

        foreach (CollectableSpawnData data in spawnData)
        {
            Gizmos.DrawRay(transform.position, data.spawnForce);
        }
    }
}

[System.Serializable]
public class CollectableSpawnData
{
    public Collectable collectable;
    public Vector3 spawnForce;
}
