/*
 * Counts time up toward `timeLimit` (300 s by default) and makes the timer bar's renderers pulse
 * in scale and colour during the last 15 seconds. `use` exposes the single instance, and sandbox
 * mode disables it.
 */
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour
{
	
	public float timeLimit=300;
	public float currentTime=0;
	
	public Transform timerBar;
	
	private UnityScript.Lang.Array barVis;
	
	public bool isPaused=false;
	
	public static Timer use;
	
	public void Awake () {
		
		if (use) {
			Debug.LogError("Timer already exists");
			enabled=false;
			return;
		}
		
		use=this;
		
	}
	
	public void Start () {
		
		if (Global.use.isSandbox) enabled = false;
		
		barVis = (UnityScript.Lang.Array) timerBar.GetComponentsInChildren(typeof(Renderer));
		
	}
	
	public void Update () {
		
		if (isPaused) return;
		
		currentTime=currentTime+Time.deltaTime;
		
		if (currentTime>timeLimit) {
			
			// Clamps to the limit and pauses, so the finish branch runs only once.
			currentTime=timeLimit;
			
			isPaused=true;
			
			new MessageTimerFinished();
			
		} else if (timeLimit-currentTime<15) {
			
			foreach (Renderer timerVis in barVis) {

				float percent = Helpers.PercentInRange(timeLimit-currentTime,10f,1f);
				float pulseScale = 0.5f*percent;

				float pulse = (Mathf.Sin(timeLimit-currentTime*Mathf.PI*2)+1)/2;

				Vector3 scale = timerVis.gameObject.transform.localScale;
				scale.y = 0.9f + (1 * pulse * pulseScale);
				timerVis.gameObject.transform.localScale = scale;
				// The colour blends from white to red following the same pulse value that sets the
				// scale.
				timerVis.material.color = Color.Lerp(Color.white,Color.red,pulse);
			}
			
		}
		
	}

}
