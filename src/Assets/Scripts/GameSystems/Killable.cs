using UnityEngine;

[System.Serializable]
public class Killable : MonoBehaviour
{
	public string kickType = string.Empty;
	
	//for spawning
	[HideInInspector]
	public int originalID;
	
	/// <summary>
	/// A non-zero id is kept, such as one carried onto a clone by Instantiate; otherwise this
	/// instance's own id is used.
	/// </summary>
	public void Awake(){
		if(originalID == 0)
			originalID = this.GetInstanceID();
	}
	
	//call this the regular way to allow for scoring events or whatever happens upon killing something
	public void Kill(){
		new MessageKill(this);
	}
}
