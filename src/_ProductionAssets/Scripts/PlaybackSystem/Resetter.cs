using System;
using System.Collections;
using UnityEngine;

// Restores an object back to its start position.
// Don't apply it to an object yourself; Resettable adds it.

[Serializable]
public class Resetter : MonoBehaviour
{
	public GameObject initialObject;
	private GameObject resetObject;
	
	public void Start()
	{
		if (!initialObject.GetComponent<Resettable>()) {
			Debug.LogError("Do not apply the Resetter component yourself. Use the Resetable component.", this);
			enabled = false;
			return;
		}
		
		// The clone also carries Resettable, so once activated it creates its own Resetter for the
		// next reset.
		resetObject = (GameObject)Instantiate(initialObject.gameObject, initialObject.transform.position, initialObject.transform.rotation);
		resetObject.SetActiveRecursively(false);
		
		Messenger.instance.Listen("time", this);
	}
	
	public IEnumerator _TimeReset(MessageTimeReset msg)
	{
		// A random delay of up to 0.1 s spreads the swaps across frames.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.1f));
		
		resetObject.SetActiveRecursively(true);
		Destroy(initialObject);
		Destroy(this.gameObject);
	}
}
