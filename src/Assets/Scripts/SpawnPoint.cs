/*
 * Marks a respawn location. When a "Donkey"-tagged collider enters its trigger, the DonkeySpawner
 * on the root object makes it the active spawner.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour
{
	
	public ParticleEmitter activeParticles;
	
	public GameObject activationEffect;
	
	public Color colorInactive;
	public Color colorActive;
	
	public Renderer lightBeam;
	
	private DonkeySpawner donkeySpawner;
	
	public void Awake () {
		// The spawner is looked up on the hierarchy root, so a spawn point works only when placed
		// under a DonkeySpawner object.
		donkeySpawner = (DonkeySpawner) transform.root.GetComponent(typeof(DonkeySpawner));
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.tag == "Donkey") donkeySpawner.SetActiveSpawner(this);
	}
	
	/// <summary>
	/// The activation effect is spawned at the point's position and rotation and is not kept.
	/// </summary>
	public void OnActive () {
		activeParticles.emit=true;
		lightBeam.material.SetColor("_TintColor",colorActive);
		GameObject effect = (GameObject) Instantiate(activationEffect,transform.position,transform.rotation);
	}
	
	public void OnInactive () {
		activeParticles.emit=false;
		lightBeam.material.SetColor("_TintColor",colorInactive);
	}

}
