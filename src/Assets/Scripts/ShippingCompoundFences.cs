/*
 * On a destroy message in the "gameplay" channel, awards achievement 209 if no Breakable remains
 * among this object's children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShippingCompoundFences : MonoBehaviour
{

	public void Start () {
		
		Messenger.instance.Listen("gameplay",this);
		
	}
	
	public IEnumerator _Destroy (MessageDestroy msg) { 
	
		// Waiting one frame lets a Breakable destroyed this frame actually disappear before the
		// children are counted.
		yield return null;
	
		Component[] breakables = GetComponentsInChildren(typeof(Breakable));

		if (breakables.Length<=0) {
 			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(209));
		}

		yield break;
	
	}

}
