/*
 * Destroys its own GameObject suicideTimer seconds after Start; the default of zero means this
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class KillSelf : MonoBehaviour
{
	public float suicideTimer = 0.0f;

	public void Start(){
		Object.Destroy(gameObject, suicideTimer);
	}
}
