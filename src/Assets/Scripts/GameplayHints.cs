/*
 * Shows the tutorial hint popups one after another on a fixed schedule from when the scene starts,
 * at 1 s (tacos), 6 s (movement), 12 s (kick) and 22 s (time travel). After the last one it
 * listens on the "time" channel, so a later time reset can add one more hint.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameplayHints : MonoBehaviour
{

	public HintTacos hintTacos;
	
	public HintMovement hintMovement;
	
	public HintTimeTravel hintTimeTravel;
	
	public HintPreviousDonkeys hintDonkeys;
	
	public HintKick hintKick;
	
	public IEnumerator Start () {
		
		// Skips every hint and removes itself only when more than one game has been played and the
		// profile hash equals "debug".
		if (Evvivan.instance.profile.GetInt("_games_played_sameversion",0)>1 && Evvivan.instance.profile.hash=="debug") {
			Destroy(this);
			yield break;
		}
		
		yield return new WaitForSeconds(1f);
		
		Instantiate(hintTacos);
		
		yield return new WaitForSeconds(5f);
		
		Instantiate(hintMovement);
		
		yield return new WaitForSeconds(6f);
		
		Instantiate(hintKick);
		
		yield return new WaitForSeconds(10f);
		
		Messenger.instance.Listen("time",this);
		
		Instantiate(hintTimeTravel);
		
		yield break;
		
	}
	
	/// <summary>
	/// Stops listening on the "time" channel, waits one second, then shows the previous-donkeys
	/// hint.
	/// </summary>
	public IEnumerator _TimeReset (MessageTimeReset msg) {
		
		Messenger.instance.StopListen("time",gameObject);
		
		yield return new WaitForSeconds(1f);
		
		Instantiate(hintDonkeys);
		
		yield break;
		
	}

}
