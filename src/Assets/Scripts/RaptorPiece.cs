/*
 * Stores one raptor body part's owning controller, velocity, previous position and rigidbody.
 */
using UnityEngine;

[System.Serializable]
public class RaptorPiece : MonoBehaviour
{
	
	public RaptorController raptorController;
	
	public Vector3 velocity;
	public Vector3 oldPosition;
	public Rigidbody rigidbodyC;
	
}
