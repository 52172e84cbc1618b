/*
 * Keeps a stack of floating text lines, newest first, as a single instance that other code reaches
 * through TextTicker.instance. NewTextEvent spawns a TextEvent at startPosition, puts it at index
 * 0 and calls UpdateEvents. UpdateEvents gives each line its slot offset and an alpha cap that
 * shrinks past eventsBeforeFade. Once a TextEvent has faded out it calls EventDied, which drops it
 * from the list and destroys it.
 */
using UnityEngine;
using System.Collections;

public class TextTicker : MonoBehaviour {
	
	public TextEvent textEventPrefab;
	public TextTickerAnchor tickerAnchor;
	public float scrollSpeed = 5.0f;
	public float fadeSpeed = 5.0f;
	public float fadeDelay = 5.0f;
	public float alphaSeekSpeed = 5.0f;
	public int maximumEvents = 5;
	public int eventsBeforeFade = 3;
	public float verticalOffset = 1.0f;
	public Vector3 startPosition = new Vector3(0,0,0);
	
	private ArrayList events = new ArrayList();
	public static TextTicker instance;
	
	// use NewTextEvent(text) to kick one off;
	// new event position: startPosition, older events move along by verticalOffset
	
	public void Awake () {
		// A second ticker disables itself and leaves the first one as instance.
		if(instance){
			Debug.Log("TextTicker already exits!", gameObject);
			enabled = false;
		} else {
			instance = this;
			// Adding this object's position makes the inspector value of startPosition an offset
			// from the ticker.
			startPosition += transform.position;
		}
	}
	
	public void UpdateEvents() {
		// With maximumEvents 5 and eventsBeforeFade 3 the interval is 1/3, so index 3 is capped at
		// 2/3, index 4 at 1/3 and index 5 at 0. Later indices get negative caps, so those lines
		// fade below zero and die.
		var alphaInterval = 1.0f / (float)(maximumEvents-eventsBeforeFade+1);

		for(var i=0; i < events.Count; i++){
			TextEvent textEvent = (TextEvent)events[i];
			// calculate maximum alpha
			if(i < eventsBeforeFade){
				textEvent.maximumAlpha = 1;
			} else {
				textEvent.maximumAlpha = alphaInterval * (maximumEvents-i);
			}
			// update the target position
			if(tickerAnchor == TextTickerAnchor.BottomCenter){
				// Index 0 sits at startPosition, and each older line sits one more verticalOffset
				// above it, or below it for TopCenter.
				textEvent.targetPosition = startPosition + Vector3.up * verticalOffset * i;
			}else if(tickerAnchor == TextTickerAnchor.TopCenter){
				textEvent.targetPosition = startPosition + Vector3.down * verticalOffset * i;
			}else{
				Debug.LogError(tickerAnchor + " not supported yet. :(");
			}
		}
	}

	public void Add(string text){
		NewTextEvent (text);
	}
	
	public void NewTextEvent(string text){
		TextEvent textEvent = (TextEvent)Instantiate(textEventPrefab, startPosition, Quaternion.identity);
		textEvent.textMesh.text = text;
		events.Insert(0, textEvent);
		UpdateEvents();
	}
	
	public void EventDied(TextEvent textEvent) {
		events.Remove(textEvent);
		Destroy(textEvent.gameObject);
	}
}
