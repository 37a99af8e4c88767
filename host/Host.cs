using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the part of Unity's player that starts the game: registers the scenes, loads scene 0 and
/// plays frames as commands come in, one a line. Each command but wait plays one frame after it
/// sets its input; screen prints what that frame shows.
/// </summary>
public class Host
{
	public Host()
	{
		Engine.MoveMouse(Screen.width / 2, Screen.height / 2);
		Engine.Hold(false);
		Scenes.Register();
		Engine.Load(0);
	}

	public bool ended => Engine.quit;

	public string Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "type": Engine.Type(rest); break;
			case "click": Engine.Click(rest); break;
			case "mouse":
				string[] xy = rest.Split(' ');
				Engine.MoveMouse(Number(xy[0]), Number(xy[1]));
				break;
			case "down": Engine.Hold(true); break;
			case "up": Engine.Hold(false); break;
			case "key": Engine.Press(Enum.Parse<KeyCode>(rest)); break;
			case "wait": Engine.Play(Number(rest)); return "";
			case "screen": Engine.Frame(); return Shown();
			case "": return "";
			default: return "unknown command: " + line + "\n";
		}
		Engine.Frame();
		return "";
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>The scene index, what OnGUI drew, the GUIText texts, each tagged object in view at
	/// its screen pixel, and the sounds played since the last screen.</summary>
	static string Shown()
	{
		StringBuilder shown = new StringBuilder("scene " + Engine.loadedLevel + "\n");
		foreach (string drawn in Engine.drawn)
			shown.Append(drawn).Append('\n');
		Camera camera = Engine.scene.Select(o => o.GetComponent<Camera>()).First(c => c != null);
		foreach (GameObject thing in Engine.scene)
		{
			GUIText text = thing.GetComponent<GUIText>();
			if (text != null)
				shown.Append("text ").Append(text.text).Append('\n');
			Vector3 at = camera.WorldToScreenPoint(thing.transform.position);
			if (thing.tag != "Untagged" && camera.Sees(thing.transform.position))
				shown.AppendFormat(CultureInfo.InvariantCulture, "object {0} {1:0} {2:0}\n", thing.tag, at.x, at.y);
		}
		foreach (string sound in Engine.played)
			shown.Append("sound ").Append(sound).Append('\n');
		Engine.played.Clear();
		return shown.ToString();
	}
}
