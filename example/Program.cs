using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the engine's host part. It registers the scenes, loads the boot scene and runs
// frames, takes the player's input from standard input, one command a line, and prints each scene
// loaded and each text that appears on screen.
//   button A|B|X|Y|L|R|ZL|ZR|Start|Select|DPadUp|DPadDown|DPadLeft|DPadRight   press and let go
//   key NAME          press and let go a keyboard key ("space", "up", "down")
//   tap X Y           touch the screen at that point
//   stick left|right X Y   hold a control stick there (0 0 lets go)
//   wait SECONDS      let the game run
public static class Program
{
	const float Frame = 1f / 30f;
	static int scenesShown;
	static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

	public static void Main()
	{
		Scenes.RegisterAll();
		StandIn.LoadScene(Scenes.Boot);
		Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
			switch (word[0])
			{
				case "button":
					layer.SendMessage("pushButton" + word[1]);
					Frames(1);
					layer.SendMessage("releaseButton" + word[1]);
					Frames(1);
					break;
				case "key":
					StandIn.KeyDown(word[1]);
					Frames(1);
					StandIn.KeyUp(word[1]);
					Frames(1);
					break;
				case "tap":
					StandIn.SetMousePosition(new Vector3(Number(word[1]), Number(word[2]), 0));
					StandIn.MouseDown(0);
					Frames(1);
					StandIn.MouseUp(0);
					Frames(1);
					break;
				case "stick":
					Vector2 stick = new Vector2(Number(word[2]), Number(word[3]));
					if (word[1] == "left") layer.ControlStickLeft = stick; else layer.ControlStickRight = stick;
					break;
				case "wait":
					Frames(Mathf.CeilToInt(Number(word[1]) / Frame));
					break;
				default:
					Console.WriteLine("unknown command: " + word[0]);
					break;
			}
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			StandIn.Step(Frame);
			Show();
		}
	}

	// What a player would see change: the scenes loaded and every text shown on screen.
	static void Show()
	{
		for (; scenesShown < StandIn.LoadedScenes.Count; scenesShown++)
			Console.WriteLine("[scene] " + StandIn.LoadedScenes[scenesShown]);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (!text.enabled || (shown.TryGetValue(text, out string before) && before == text.text)) continue;
			shown[text] = text.text;
			if (text.text.Length > 0) Console.WriteLine("[text] " + text.text);
		}
		if (AbstractionGameManager.Instance.playerController != null && !playerShown)
		{
			playerShown = true;
			Console.WriteLine("[player] spawned at " + AbstractionGameManager.Instance.playerController.transform.position);
		}
	}
	static bool playerShown;
}
