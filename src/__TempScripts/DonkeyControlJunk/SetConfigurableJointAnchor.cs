using UnityEngine;

public class SetConfigurableJointAnchor : MonoBehaviour {
	
	public ConfigurableJoint configJoint;
	
	
	public void Start () {

		configJoint.anchor = transform.position;
		Debug.Log ( transform.position );

	}
}
