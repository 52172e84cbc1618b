/*
 * An empty component: its constructor and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class BackToTitleGUI : MonoBehaviour {
	
	public BackToTitleGUI(){
	}
	
	public void Main(){}
}
