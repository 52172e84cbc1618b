/*
 * Writes the current profile name onto this TextMesh once at start. A click reopens the login
 * flow.
 */
using UnityEngine;

[System.Serializable]
public class LoggedInAs : MonoBehaviour {
	public void  Start (){
		var text= string.Format("Logged in as {0}. Click to change.", Evvivan.use.profile.name);
		var tm = (TextMesh) GetComponent(typeof(TextMesh));
		tm.text =  text;
	}
	
	public void  OnMouseDown (){
		Global.use.FlowLogin(true);
	}


}
