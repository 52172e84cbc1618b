/*
 * When a collider whose tag contains "Donkey" enters the trigger, posts a MessageCollect and waits
 * for the end of the frame. It then spawns collectEffect at the pickup's pose and destroys the
 * pickup. Awake sets originalID to the instance id only when it is still zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Collectable : MonoBehaviour
{
    public string collectType;
    public GameObject collectEffect;

    private GameObject effectGO;

    public Transform collectTransform;

    [HideInInspector]
    public int originalID = 0;
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
	
	public void Awake()
	{
        collectTransform = transform;
		
		if(originalID == 0)  originalID = GetInstanceID();
	}

    public IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.tag.Contains("Donkey"))
        {
            new MessageCollect(this);
		
			yield return new WaitForEndOfFrame();
		
			effectGO = (GameObject)Instantiate(collectEffect, transform.position, transform.rotation);
        	Destroy(gameObject);

            yield return 1;
        }
    }
}
