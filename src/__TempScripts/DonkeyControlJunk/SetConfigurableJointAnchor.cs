/*
 * When it starts, sets the ConfigurableJoint's anchor to this object's position in the joint
 * object's local space, so the joint pivots where this object sits. It then logs that world
 * position.
 */
using UnityEngine;

public class SetConfigurableJointAnchor : MonoBehaviour {
	
	public ConfigurableJoint configJoint;
	
	
	public void Start () {

		configJoint.anchor = configJoint.transform.InverseTransformPoint(transform.position);
		Debug.Log ( transform.position );

	}
}
