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
			
			currentTime=timeLimit;
			
			isPaused=true;
			
			new MessageTimerFinished();
			
		} else if (timeLimit-currentTime<15) {
			
			foreach (Renderer timerVis in barVis) {

				float m1 = Helpers.PercentInRange(timeLimit-currentTime,10f,1f);
				float m2 = 0.5f*m1;

				float mm = (Mathf.Sin(timeLimit-currentTime*Mathf.PI*2)+1)/2;

				float oldYscale = timerVis.gameObject.transform.localScale.y;
				Vector3 scale = timerVis.gameObject.transform.localScale;
				scale.y = 0.9f + (1 * mm * m2);
				timerVis.gameObject.transform.localScale = scale;
				timerVis.material.color = Color.Lerp(Color.white,Color.red,mm);
			}
			
		}
		
	}

}
