/*
 * Gives a destroyable object an originalID that defaults to its instance id; Breakable_Break posts
 * a MessageDestroy carrying it.
 */
using UnityEngine;

[System.Serializable]
public class Destroyable : MonoBehaviour
{
    public string destroyType = string.Empty;

    [HideInInspector]
    public int originalID = 0;
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
	
    public void Awake()
    {
		if (originalID == 0)  originalID = GetInstanceID();
    }

    public void Breakable_Break()
    {
        new MessageDestroy(this);
    }
}
