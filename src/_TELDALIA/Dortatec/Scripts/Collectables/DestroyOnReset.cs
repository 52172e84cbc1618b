/*
 * Listens for "time" messages from Start and destroys its game object when _TimeReset receives a
 * reset message.
 */
using UnityEngine;


[System.Serializable]
public class DestroyOnReset : MonoBehaviour {
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
	
	public void Start()
	{
		Messenger.instance.Listen("time", this);
	}
	
	public void _TimeReset(MessageTimeReset msg)
	{
		Destroy (gameObject);
	}
}
