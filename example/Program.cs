/*
 * Drives the headless game from text commands. Main registers the scenes, loads build scene 0
 * (guanka0, the tutorial level) and runs one frame, then passes each input line to Execute until
 * input ends or quit arrives. Execute turns a command into Engine.Frame calls, setting
 * Input.mousePosition or Input.touches first: presses reach an object as the frame's target, and
 * pinches reach scripts that read touches. Time passes only in frames, and Wait turns seconds into
 * a count of Time.deltaTime steps.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts build scene 0 and reads the host's commands from standard input, one a line.
/// </summary>
public static class Program
{
	const string Usage = "commands: click NAME | hold NAME SECONDS | swipe DX | pinch out|in FRAMES | wait SECONDS | show | quit";

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadLevel(0);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null && Execute(line)) { }
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float number = 0;
		// The number is always taken from the last word, so hold Play 2 reads 2. A last word that
		// fails to parse leaves hasNumber false, and the command falls through to the usage text.
		bool hasNumber = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		string command = words.Length > 0 ? words[0] : "";
		if (command == "quit") return false;
		if ((command == "click" && words.Length == 2) || (command == "hold" && words.Length == 3 && hasNumber))
		{
			GameObject target = GameObject.Find(words[1]);
			if (target == null) { Console.WriteLine("no active object " + words[1]); return true; }
			Input.mousePosition = new Vector3(480, 320, 0);
			// A click waits one deltaTime, which Wait rounds to one frame, so a click spans a
			// press frame, one drag frame and a release frame.
			Engine.Frame(true, false, target);
			Wait(command == "click" ? Time.deltaTime : number);
			Engine.Frame(false, true);
		}
		else if (command == "swipe" && words.Length == 2 && hasNumber)
		{
			Input.mousePosition = new Vector3(480, 320, 0);
			// No target is passed, so pressed stays null and no mouse message is sent. Scripts
			// only see the position change between the press frame and the release frame.
			Engine.Frame(true);
			Input.mousePosition = new Vector3(480 + number, 320, 0);
			Engine.Frame(false, true);
		}
		else if (command == "pinch" && words.Length == 3 && (words[1] == "out" || words[1] == "in") && hasNumber)
		{
			for (int i = 1; i <= number; i++)
			{
				// The gap scales by 5 percent a frame from 300. For example, out with 2 frames
				// gives 315 and then 330.75 pixels between the touches, centred on x 480.
				float gap = 300 * (float)Math.Pow(words[1] == "out" ? 1.05 : 0.95, i);
				Input.touches = new[] { new Touch { position = new Vector2(480 - gap / 2, 320), phase = TouchPhase.Moved }, new Touch { position = new Vector2(480 + gap / 2, 320), phase = TouchPhase.Moved } };
				Engine.Frame();
			}
			Input.touches = new Touch[0];
		}
		else if (command == "wait" && words.Length == 2 && hasNumber) Wait(number);
		else if (command == "show" && words.Length == 1)
		{
			foreach (GameObject o in Engine.Active)
			{
				TileMapPosition tile = o.GetComponent<TileMapPosition>();
				Renderer renderer = o.GetComponent<Renderer>();
				tk2dSprite sprite = o.GetComponent<tk2dSprite>();
				tk2dCamera camera = o.GetComponent<tk2dCamera>();
				AudioSource audio = o.GetComponent<AudioSource>();
				Console.WriteLine(o.name + " " + o.transform.position + (tile == null ? "" : " col " + tile.col + " row " + tile.row)
					+ (renderer != null && !renderer.enabled ? " hidden" : "")
					+ (sprite != null && sprite.color.a < 1 ? string.Format(" alpha {0:0.00}", sprite.color.a) : "")
					+ (camera == null ? "" : string.Format(" zoom {0:0.00}", camera.ZoomFactor))
					+ (audio != null && !audio.enabled ? " off" : ""));
			}
		}
		else Console.WriteLine(Usage);
		return true;
	}

	static void Wait(float seconds)
	{
		// 0.5 seconds at 1/60 gives 30 frames; less than half a frame gives none.
		for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Engine.Frame();
	}
}
