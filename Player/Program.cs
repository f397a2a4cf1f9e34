// The start of the game: loads the first scene, then runs frames at a fixed step while it reads the player's
// fingers and keys as typed commands, one a line (see README.md). Debug.Log lines and `look` are the output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public const float Step = 1f / 30f;

	/// <summary>Time given to the game after each finger or key, so that the next one is not taken as a double tap.</summary>
	const float Settle = 0.5f;

	public static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "--save-maps")
		{
			Levels.Save();
			return 0;
		}
		Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
			{
				Console.WriteLine("> " + line.Trim());
				Console.WriteLine(Command(line));
			}
		}
		Console.WriteLine("bye");
		return 0;
	}

	/// <summary>The player starts the game: the first scene loads and its objects wake.</summary>
	public static void Start()
	{
		Screen.width = 320;
		Screen.height = 480;
		Engine.SceneLoader = Scenes.Load;
		Engine.LoadLevel(Scenes.First);
	}

	public static void Run(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds / Step) && !Engine.QuitRequested; i++)
		{
			Engine.Step(Step);
		}
	}

	/// <summary>Carries out one typed command; returns what it has to say (empty if nothing).</summary>
	public static string Command(string line)
	{
		string[] w = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "press":
					return Tap(Scenes.ButtonFor(w[1]), w[1]);
				case "tap":
					return Tap(Scenes.ButtonOn(w[1]), w[1]);
				case "touch":
					Touch(Point(w, 1), TouchPhase.Began);
					Touch(Point(w, 1), TouchPhase.Ended);
					Run(Settle);
					return "";
				case "drag":
					Vector2 from = Point(w, 1);
					Vector2 to = Point(w, 3);
					Touch(from, TouchPhase.Began);
					for (int i = 1; i <= 10; i++)
					{
						Touch(new Vector2(from.x + (to.x - from.x) * i / 10, from.y + (to.y - from.y) * i / 10), TouchPhase.Moved);
					}
					Touch(to, TouchPhase.Ended);
					Run(Settle);
					return "";
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
					Run(Settle);
					return "";
				case "wait":
					Run(float.Parse(w[1], CultureInfo.InvariantCulture));
					return "";
				case "look":
					return Look.Describe();
				case "quit":
					Application.Quit();
					return "";
			}
			return "unknown command: " + w[0] + " (press, tap, touch, drag, key, wait, look, quit)";
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "cannot read: " + line.Trim();
		}
	}

	static Vector2 Point(string[] w, int i)
	{
		return new Vector2(float.Parse(w[i], CultureInfo.InvariantCulture), float.Parse(w[i + 1], CultureInfo.InvariantCulture));
	}

	static void Touch(Vector2 p, TouchPhase phase)
	{
		Input.SetTouch(p, phase);
		Engine.Step(Step);
	}

	static string Tap(UIButton button, string name)
	{
		if (button == null)
		{
			return "no button for " + name + " on the screen";
		}
		button.Tap();
		Run(Settle);
		return "";
	}
}
