/*
 * Drives the game without a window through StubEngine. The constructor points the engine at its
 * folders, makes sure the save folder exists, loads the game assembly, registers the scenes and
 * loads the first one. Execute then takes one typed line, runs the matching input or query and,
 * after each input, steps the engine one frame so its handlers run before the next line. Missing
 * objects and malformed arguments come back as "error:" text instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: sets the engine stand-in's paths, registers the scene table,
/// starts the first scene and runs the commands a person types, one a line.
/// </summary>
public class GameHost
{
	/// <summary>
	/// The length of one engine step in seconds; "wait" divides by it and rounds up, so "wait 0.05"
	/// gives 1.5 and runs 2 frames.
	/// </summary>
	public const float FRAME = 1f / 30f;

	public GameHost(string dataPath = null, string firstScene = null)
	{
		string baseDir = AppContext.BaseDirectory;
		// Without --data, saves go to .match3-world in the user's home folder, which the
		// CreateDirectory call below makes if it is missing.
		StubEngine.PersistentDataPath = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".match3-world");
		StubEngine.StreamingAssetsPath = Path.Combine(baseDir, "StreamingAssets");
		StubEngine.ResourcesPath = Path.Combine(baseDir, "Resources");
		StubEngine.DataPath = baseDir;
		Directory.CreateDirectory(StubEngine.PersistentDataPath);
		System.Reflection.Assembly.Load("Assembly-CSharp");
		SceneTable.Register();
		StubEngine.LoadFirstScene(firstScene ?? SceneTable.FIRST_SCENE);
	}

	public bool QuitRequested { get { return StubEngine.QuitRequested; } }

	/// <summary>Runs one command; returns what it prints. Unknown names and commands give an error line.</summary>
	public string Execute(string line)
	{
		// Splits into at most two parts, so for "type Name hello world" the argument keeps its
		// inner spaces.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		string arg = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "frames": return Frames(int.Parse(arg, CultureInfo.InvariantCulture));
				case "wait": return Frames((int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / FRAME));
				case "scene": return SceneManager.GetActiveScene().name;
				case "tree": return Tree(arg);
				case "click": PointerDriver.Click(Find(arg)); return Frames(1);
				case "down": PointerDriver.Down(Find(arg)); return Frames(1);
				case "up": PointerDriver.Up(Find(arg)); return Frames(1);
				case "enter": PointerDriver.Enter(Find(arg)); return Frames(1);
				case "drag":
					// A drag needs two object names; if the second is missing, the
					// IndexOutOfRangeException turns into a "bad argument" line.
					string[] ends = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					PointerDriver.Drag(Find(ends[0]), Find(ends[1]));
					return Frames(1);
				case "pinch":
					string[] pinch = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					return Pinch(Find(pinch[0]), float.Parse(pinch[1], CultureInfo.InvariantCulture));
				// Key names match KeyCode members without regard to case.
				case "key": StubEngine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); return Frames(1);
				case "type": return Type(arg);
				case "pause": StubEngine.SendApplicationPause(true); return Frames(1);
				case "resume": StubEngine.SendApplicationPause(false); return Frames(1);
				case "quit": Application.Quit(); return "";
				default: return "error: unknown command '" + words[0] + "'";
			}
		}
		catch (HostException e)
		{
			return "error: " + e.Message;
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			return "error: bad argument '" + arg + "' for " + words[0];
		}
	}

	public string Frames(int count)
	{
		// Stops early once a quit is requested; a count of zero or less steps nothing.
		for (int i = 0; i < count && !StubEngine.QuitRequested; i++)
			StubEngine.Step();
		return "";
	}

	public GameObject Find(string name)
	{
		GameObject found = StubEngine.Find(name);
		if (found == null)
			throw new HostException("no active object '" + name + "'");
		return found;
	}

	string Type(string arg)
	{
		// The first word names the object and the rest is the text; "type Name" on its own clears
		// the field.
		int space = arg.IndexOf(' ');
		string name = space < 0 ? arg : arg.Substring(0, space);
		InputField field = Find(name).GetComponentInChildren<InputField>();
		if (field == null)
			throw new HostException("'" + name + "' has no InputField");
		try
		{
			field.text = space < 0 ? "" : arg.Substring(space + 1);
			// onEndEdit is raised by hand so listeners get the new text; their exceptions are only
			// logged, and a frame still runs.
			field.onEndEdit.Invoke(field.text);
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
		}
		return Frames(1);
	}

	// Two fingers press on target around the screen's centre, move apart by pixels (together if negative)
	// at 20 px a frame, from 100 px apart (100 + |pixels| when they close), and lift.
	string Pinch(GameObject target, float pixels)
	{
		// Integer steps of 20 px, at least one: pixels 100 gives 5 steps, so the half gap runs 50,
		// 60 … 100 and the fingers open from 100 to 200 px.
		int steps = Math.Max(1, (int)Math.Abs(pixels) / 20);
		Vector2 centre = new Vector2(Screen.width, Screen.height) / 2f;
		PointerDriver.Down(target);
		for (int i = 0; i <= steps; i++)
		{
			// For closing, pixels -100 starts the half gap at 50 + 50 = 100 and it ends at 50,
			// back to 100 px apart.
			Vector2 half = new Vector2(50f + Math.Max(0f, -pixels) / 2f + pixels / 2f * i / steps, 0f);
			StubEngine.SetFingers(centre - half, centre + half);
			Frames(1);
		}
		// With no positions, both fingers are lifted before the pointer goes up.
		StubEngine.SetFingers();
		PointerDriver.Up(target);
		return Frames(2);
	}

	public string Tree(string name)
	{
		StringBuilder text = new StringBuilder();
		// No name prints every active root; a name prints only that object's subtree.
		IEnumerable<GameObject> roots = name.Length > 0 ? new[] { Find(name) } : StubEngine.RootObjects.Where(o => o.activeSelf);
		foreach (GameObject root in roots)
			Print(root.transform, 0, text);
		return text.ToString().TrimEnd();
	}

	static void Print(Transform node, int depth, StringBuilder text)
	{
		text.Append(' ', depth * 2).Append(StubEngine.NumberedName(node.gameObject));
		List<string> parts = new List<string>();
		foreach (Component c in node.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			string part = c.GetType().Name;
			if (c is Text t) part += "=\"" + t.text + "\"";
			else if (c is InputField f) part += "=\"" + f.text + "\"";
			else if (c is Toggle g) part += "=" + (g.isOn ? "on" : "off");
			else if (c is Slider s) part += "=" + s.value.ToString(CultureInfo.InvariantCulture);
			else if (c is Camera m) part += "=" + m.transform.position + " fov=" + m.fieldOfView.ToString("F1", CultureInfo.InvariantCulture);
			parts.Add(part);
		}
		if (parts.Count > 0)
			text.Append(" [").Append(string.Join(", ", parts)).Append(']');
		text.AppendLine();
		// Inactive children and everything under them are left out.
		for (int i = 0; i < node.childCount; i++)
			if (node.GetChild(i).gameObject.activeSelf)
				Print(node.GetChild(i), depth + 1, text);
	}

	class HostException : Exception
	{
		public HostException(string message) : base(message) { }
	}
}
