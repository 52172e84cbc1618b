/*
 * Drives one scripted session end to end. It registers a player with the local portal server and
 * points the web player's URL at that player's page. It turns timed tokens from the command line,
 * or DefaultRun when there are none, into frame-numbered actions, then builds the levels and
 * persistent objects and starts the login. Each frame runs its actions, advances the engine by
 * 1/60 s and prints any GUI text that was not shown the frame before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Portal;
using UnityEngine;

// The host: the portal's page with the web player on it, the device's timed inputs, frames at 1/60 s, what the player sees.
public static class Program
{
	const float Frame = 1f / 60f;
	/// <summary>
	/// Tokens have the form seconds:command and are separated by single spaces; Parse turns each
	/// one into actions at frame numbers.
	/// </summary>
	const string DefaultRun = "1:click=Play 9:Vertical=1 11:Kick 11.6:Kick 12.3:Jump 15:Vertical=0 15.5:Horizontal=1 16.2:Horizontal=0 "
		+ "16.5:Vertical=1 18:Jump 20:Vertical=0 22:Horizontal=-1 23:Horizontal=0 31.5:Reset 34:Vertical=1 36:Kick 36.6:Kick 37.3:Jump "
		+ "40:Vertical=0 41:Horizontal=-1 42:Horizontal=0 42.5:Vertical=1 45:Jump 47:Vertical=0 50:Vertical=-1 53:Vertical=0 "
		+ "54:Horizontal=1 55:Horizontal=0 55.5:Vertical=1 57:Jump 58:Vertical=0";

	public static int Main(string[] args)
	{
		using PortalServer portal = new PortalServer();
		portal.AddPlayer("d0nk3yh4sh", "Pancho");
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Application.absoluteURL = portal.PageUrl("d0nk3yh4sh");
		List<KeyValuePair<int, Action>> inputs = new List<KeyValuePair<int, Action>>();
		foreach (string token in args.Length > 0 ? args : DefaultRun.Split(' ')) Parse(token, inputs);
		Levels.Register();
		Levels.BuildPersistent();
		// Global.use is set in Global's Awake, so this call must follow BuildPersistent; the login
		// coroutine ends by loading Title.
		Global.use.FlowLogin(false);
		// The run lasts 180 frames, three seconds, past the last scheduled action, unless
		// Engine.quit stops it sooner.
		int end = inputs.Max(i => i.Key) + 180;
		List<string> last = new List<string>();
		for (int frame = 1; frame <= end && !Engine.quit; frame++)
		{
			// Actions for a frame run before that frame's step, in the order Parse added them.
			foreach (KeyValuePair<int, Action> input in inputs.Where(i => i.Key == frame)) input.Value();
			Engine.Step(Frame);
			// Each text prints once per appearance: one that stays shown is not repeated, while
			// one that returns after a gap prints again.
			foreach (string text in GUI.shown.Distinct().Where(t => !last.Contains(t))) Console.WriteLine("GUI: " + text);
			last = GUI.shown;
		}
		return 0;
	}

	// T:Axis=value, T:Button (held 0.1 s), T:key=KeyCode (held 0.1 s), T:click=ObjectName, T:gui=ButtonText
	static void Parse(string token, List<KeyValuePair<int, Action>> inputs)
	{
		int colon = token.IndexOf(':'), eq = token.IndexOf('=');
		// Seconds become rounded frame numbers, with frame 1 the earliest: 11.6 gives 696, and 0
		// gives 1.
		int f = Math.Max(1, (int)Math.Round(float.Parse(token.Substring(0, colon), CultureInfo.InvariantCulture) / Frame));
		string name = eq < 0 ? token.Substring(colon + 1) : token.Substring(colon + 1, eq - colon - 1), value = eq < 0 ? null : token.Substring(eq + 1);
		void At(int frame, Action a) { inputs.Add(new KeyValuePair<int, Action>(frame, a)); }
		// A bare name is a button held for six frames, 0.1 s, as in 31.5:Reset.
		if (value == null) { At(f, () => Input.SetButton(name, true)); At(f + 6, () => Input.SetButton(name, false)); }
		else if (name == "key")
		{
			// Key names match KeyCode ignoring case; an unknown name throws here.
			KeyCode key = Enum.Parse<KeyCode>(value, true);
			At(f, () => Input.SetKey(key, true));
			At(f + 6, () => Input.SetKey(key, false));
		}
		else if (name == "click") { At(f, () => Click(value)); At(f + 1, () => Input.SetMouseButton(0, false)); }
		else if (name == "gui") At(f, () => GUI.Press(value));
		else { float v = float.Parse(value, CultureInfo.InvariantCulture); At(f, () => Input.SetAxis(name, v)); }
	}

	// The mouse moves onto the object's screen point through the main camera and its button goes down.
	static void Click(string name)
	{
		GameObject target = Levels.Find(name);
		if (target == null) { Console.WriteLine("WARNING: nothing to click named " + name); return; }
		Vector3 p = Levels.ScreenPoint(target);
		Input.mousePosition = new Vector3(p.x, p.y, 0);
		Input.SetMouseButton(0, true);
	}
}
