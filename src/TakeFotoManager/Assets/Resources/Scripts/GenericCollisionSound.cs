/*
 * Plays the global generic hit sound when this object is struck hard enough by anything not tagged
 * "Tentacle".
 */
using UnityEngine;

[System.Serializable]
	[UnityEngine.AddComponentMenu("Sounds/Generic Collision Sound")]
	public class GenericCollisionSound : MonoBehaviour{
		public float minImpactVelocity = 2;
		public void  OnCollisionEnter ( Collision col){
			if(col.gameObject.tag!="Tentacle")
				if (col.relativeVelocity.sqrMagnitude > minImpactVelocity*minImpactVelocity){
					GameSounds.instance.GenericHit(transform.position);
				}
		}
	}
