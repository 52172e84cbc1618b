/*
 * A coroutine run by Unity at start waits, fades the partner logo's alpha down to zero, and can
 * then fade and hide the second logo before calling FlowLogin(false) to move on. It stops early,
 * without calling FlowLogin, for the standalone target when the cookie data check fails. It also
 * stops early for the web target when the page URL contains none of validUrls. OnGUI is
 * independent of the coroutine and draws a requirements window only while show is 1.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scenes/Pregame Logos")]
public class SceneLogos : MonoBehaviour
{
	public GUITexture logoPartner;
	public GUITexture logoFlashbang;
	public bool fadeFlashbangLogo = false;
	
	/// <summary>
	/// Only the value 1 draws anything in OnGUI; any other value shows nothing.
	/// </summary>
	public int show = 0;
			
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(1.5f);
		
		if( Global.use.build == EnumBuildTarget.EvvivanStandalone ) {
			if( !EvvivanCookies.dataOK )
				yield break;
		}
		
		float c = 0;
		// Each fade starts at alpha 0.5 and drops 0.8 per second, so it lasts about 0.625 seconds.
		c = 0.5f;
		while (c > 0)
		{
			c -= Time.deltaTime * 0.8f;
			
			Color partnerColor = logoPartner.color;
			partnerColor.a = c;
			logoPartner.color = partnerColor;
			yield return null;
		}
		
		
		if (fadeFlashbangLogo) 
		{
			yield return new WaitForSeconds(1.5f);
			
			c = 0.5f;
			while (c > 0)
			{
				c -= Time.deltaTime * 0.8f;
				
				Color flashbangColor = logoFlashbang.color;
				flashbangColor.a = c;
				logoFlashbang.color = flashbangColor;
				yield return null;
			}
			
			// The logo is disabled once its alpha reaches zero or below.
			logoFlashbang.enabled = false;
		}
		
		yield return new WaitForSeconds(1);
		
		
		if( Evvivan.instance.isWebPlayer && Global.instance.build == EnumBuildTarget.EvvivanWeb )
		{
			bool bBetaSiteFound = false;
			foreach( string u in validUrls )
			{
				if( Application.absoluteURL.Contains(u) )
					bBetaSiteFound = true;
			}
			
			// Stopping here leaves the player on the logo screen, because FlowLogin is never
			// reached.
			if( !bBetaSiteFound ) yield break;
		}
		
		Global.instance.FlowLogin(false);
	}
	
	public string[] validUrls;
	
	public void OnGUI()
	{
		switch( show )
		{
		case 1:
			GUIHardware();
			break;
		}
	}
	
	public void GUIHardware()
	{
		GUILayout.BeginArea(Helpers.RectCentered(250, 150), "System Requirements Not Met", "window");
		
		GUILayout.Label("Unfortunately, your computer isn't fast enough to play Jetpack Brontosaurus.  Why not try one of our other games?");
		GUILayout.Label("Specifically, your video card does not support pixel/fragment shaders.");
		
		GUILayout.EndArea();
	}
}
