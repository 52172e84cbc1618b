/*
 * Animates one ticker line. After fadeDelay seconds its desired alpha drops by fadeSpeed per
 * second. The shown alpha eases toward the lower of that value and the ticker's maximumAlpha cap,
 * while the position eases toward targetPosition. All tuning values come from TextTicker.instance,
 * and once alpha goes below zero the ticker removes and destroys this object.
 */
using UnityEngine;

public class TextEvent : MonoBehaviour {
	
	[HideInInspector]
	public TextMesh textMesh;
	[HideInInspector]
	public Vector3 targetPosition;
	[HideInInspector]
	public float maximumAlpha = 1;
	
	private Renderer rendererC;
	private Transform transformC;
	private float startTime = 0;
	private float desiredAlpha = 1;
	
	public void Awake () {
		// These components are cached in Awake so that TextTicker.NewTextEvent can set the text
		// right after Instantiate.
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		transformC = (Transform)GetComponent(typeof(Transform));
		rendererC = (Renderer)GetComponent(typeof(Renderer));
		startTime = Time.time;
	}
	
	public void Update () {
		if(startTime + TextTicker.instance.fadeDelay< Time.time)
			desiredAlpha -= TextTicker.instance.fadeSpeed * Time.deltaTime;
		
		// -> fade alpha
		float alpha = Mathf.Lerp(rendererC.material.color.a, Mathf.Min(desiredAlpha,maximumAlpha), TextTicker.instance.alphaSeekSpeed * Time.deltaTime);
		Color color = rendererC.material.color;
		color.a = alpha;
		rendererC.material.color = color;
		
		// -> move position
		transformC.position = Vector3.Lerp(transformC.position,targetPosition,TextTicker.instance.scrollSpeed * Time.deltaTime);
		
		if(alpha < 0){
			TextTicker.instance.EventDied(this);
		}
	}
}
