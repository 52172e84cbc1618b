/*
 * Shows the "Animatics" streaming progress as a three-digit percentage across three TextMeshes,
 * refreshed each frame.
 */
using UnityEngine;

[System.Serializable]
public class LoadingText : MonoBehaviour {
	
	
	public TextMesh onesText;
	public TextMesh tenthsText;
	public TextMesh hundredthsText;
		
	public void  LateUpdate (){
		// Truncated to a whole percent. Progress 0.873 gives 87, shown as 0, 8, 7. Full progress
		// gives 100, shown as 1, 0, 0.
		var perLoaded= (int)(Application.GetStreamProgressForLevel("Animatics")*100);
		var onesPlace = perLoaded/100;
		perLoaded=perLoaded-(onesPlace*100);
		var tenthsPlace=perLoaded/10;
		perLoaded=perLoaded-(tenthsPlace*10);
		onesText.text=onesPlace.ToString();
		tenthsText.text=tenthsPlace.ToString();
		hundredthsText.text=perLoaded.ToString();
	}
}
