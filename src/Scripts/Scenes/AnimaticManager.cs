/*
 * Plays a slideshow of AnimaticSlide entries, then moves on to the game flow or the Loading scene.
 * Each ShowNextSlide coroutine spawns one slide from slidePrefab and sets its caption, texture,
 * position and scale. It then fades the slide in and animates it. After visibleTime minus fadeTime
 * it starts the next slide before fading its own slide out, so consecutive slides crossfade.
 * activeSlides holds the slides still on screen, so ShowEnd can remove them all when the show ends
 * or a click skips it, and isDone stops further slides from spawning.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
[UnityEngine.AddComponentMenu("Scenes/Animatic")]
public class AnimaticManager : MonoBehaviour
{
	public AnimaticSlide[] slides;
	private System.Collections.ArrayList activeSlides = new System.Collections.ArrayList();
	public  float fadeTime;
	public  GameObject slidePrefab;
	public  TextMesh text;
	/// <summary>
	/// Starts at -1 so the first pre-increment in ShowNextSlide selects slide 0.
	/// </summary>
	private int currentSlideIndex = -1;
	/// <summary>
	/// Set when the index passes the last slide; the last real slide's coroutine checks it after
	/// fading out and then calls ShowEnd.
	/// </summary>
	private bool isLastSlide = false;
	private bool isDone = false;
	public void Start()
	{
		StartCoroutine(ShowNextSlide());
	}
	public IEnumerator ShowNextSlide()
	{
		// After ShowEnd, pending chained calls stop here instead of spawning more slides.
		if (isDone) yield break;
		// Example with 3 slides: the calls use indices 0, 1 and 2, and the fourth call reaches 3,
		// so it makes no slide and only sets the flag. With an empty array the first call already
		// matches, so only a click reaches ShowEnd.
		if (slides.Length == ++currentSlideIndex)
		{
			isLastSlide = true;
			yield break;
		}
		GameObject holder = ((GameObject)(UnityEngine.Object.Instantiate(slidePrefab, new Vector3(0, 0, 0), slidePrefab.transform.rotation)));
		Transform holderTransform = holder.transform;
		Renderer holderRenderer = holder.renderer;
		text.text = slides[currentSlideIndex].caption;
		// Tracked so ShowEnd can destroy it if the show ends before this slide's own fade-out
		// finishes.
		activeSlides.Add(holder);
		holderTransform.position = slides[currentSlideIndex].initialPosition;
		holderTransform.localScale = slides[currentSlideIndex].initialScale;
		holderRenderer.material.mainTexture = slides[currentSlideIndex].image;
		StartCoroutine(FadeSlide(holderRenderer, 1));
		StartCoroutine(MoveScaleSlide(holderTransform, slides[currentSlideIndex].initialPosition, slides[currentSlideIndex].endingPosition, slides[currentSlideIndex].initialScale, slides[currentSlideIndex].endingScale, slides[currentSlideIndex].visibleTime));
		if (slides[currentSlideIndex].soundToPlay != string.Empty)
		{
			AnimaticSounds.instance.PlaySoundGeneric(slides[currentSlideIndex].soundToPlay, transform.position);
		}
		// Example: visibleTime 5 and fadeTime 1 start the next slide at 4 seconds, and this one
		// fades out from 4 to 5 while the next fades in.
		yield return new WaitForSeconds(slides[currentSlideIndex].visibleTime - fadeTime);
		StartCoroutine(ShowNextSlide());
		// Waits for the whole fade-out before removing and destroying the holder.
		yield return StartCoroutine(FadeSlide(holderRenderer, 0));
		activeSlides.Remove(holder);
		UnityEngine.Object.Destroy(holder);
		// The flag is set by the call this slide started during its wait, so the last real slide
		// ends the show once it has faded.
		if (isLastSlide) ShowEnd();
	}
	public void Update()
	{
		// A left click skips straight to the end.
		if (Input.GetMouseButtonDown(0)) ShowEnd();
	}
	public void ShowEnd()
	{
		// Destroyed slides make the running fade and move coroutines stop at their !slide checks.
		foreach (GameObject slide in activeSlides)
		{
			UnityEngine.Object.Destroy(slide);
		}
		isDone = true;
		// Goes to the game flow only once that level's streamed data is available; otherwise the
		// Loading scene is shown.
		if (Application.CanStreamedLevelBeLoaded(Global.use.levelGame))
		{
			Global.use.FlowGame();
		}
		else
		{
			Application.LoadLevel("Loading");
		}
	}
	public IEnumerator MoveScaleSlide(Transform slide, Vector3 initPos, Vector3 endPos, Vector3 initScl, Vector3 endScl, float time)
	{
		float startTime = Time.time;
		while ((Time.time - startTime) < time)
		{
			if (!slide) yield break;
			// The fraction runs from 0 to 1 over time seconds; with time 4, one second in moves
			// the slide 0.25 of the way.
			slide.position = Vector3.Lerp(initPos, endPos, (Time.time - startTime) / time);
			slide.localScale = Vector3.Lerp(initScl, endScl, (Time.time - startTime) / time);
			yield return null;
		}
		// Snaps to the exact end values, since the last frame's fraction usually stops short of 1.
		slide.position = endPos;
		slide.localScale = endScl;
	}
	public IEnumerator FadeSlide(Renderer slide, float alphaDest)
	{
		float startTime = Time.time;
		while ((Time.time - startTime) < fadeTime)
		{
			if (!slide) yield break;
			// The start alpha is |alphaDest - 1|: fading to 1 starts at 0, and fading to 0 starts
			// at 1.
			float newAlpha = Mathf.Lerp(Mathf.Abs(alphaDest - 1), alphaDest, (Time.time - startTime) / fadeTime);
			// The color is read, changed and written back so that only alpha changes.
			Color fadedColor = slide.material.color;
			fadedColor.a = newAlpha;
			slide.material.color = fadedColor;
			yield return null;
		}
		Color endColor = slide.material.color;
		endColor.a = alphaDest;
		slide.material.color = endColor;
	}
}
