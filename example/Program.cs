// The example host: it does the engine's part. It registers the game's scenes, loads MainMenu and
// takes typed commands, one a line, in place of a player's taps, until the input ends or the game
// quits; the prefs are saved on the way out.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			Run(line);
		PlayerPrefs.Save();
	}

	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		Settle();
	}

	// A player's tap lands on a scene that has started: after a load, one more frame runs the new
	// scene's Start messages.
	static void Settle()
	{
		while (Scenes.Loaded && !Engine.HasQuit)
		{
			Scenes.Loaded = false;
			Engine.Frame();
		}
	}

	/// <summary>Runs one typed command.</summary>
	public static void Run(string line)
	{
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		string rest = words.Length > 1 ? words[1].Trim() : null;
		switch (words[0])
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameLength); i > 0 && !Engine.HasQuit; i--)
					Engine.Frame();
				break;
			case "key":
				Engine.KeyUp(Enum.Parse<KeyCode>(rest));
				Engine.Frame();
				break;
			case "axis":
				var axis = rest.Split(' ');
				Engine.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				if (rest == null)
					foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
						Console.WriteLine(o.name + (o.GetComponent<Text>() is Text text ? ": " + text.text : ""));
				else
					Show(Engine.Objects.FirstOrDefault(o => o.name == rest));
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.All)
					Console.WriteLine(pref.Key + " = " + pref.Value);
				break;
			default:
				Call(words[0], rest);
				Engine.Frame();
				break;
		}
		Settle();
	}

	// Calls a public method as a button's OnClick does, on the first active component of that type,
	// or else on the object of that name (active first) or one of its components.
	static void Call(string command, string argument)
	{
		var parts = command.Split('.');
		if (parts.Length != 2)
		{
			Console.WriteLine("Unknown command: " + command);
			return;
		}
		var active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		var receivers = active.SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType().Name == parts[0]).Cast<object>()
			.Concat(active.Concat(Engine.Objects).Where(o => o.name == parts[0]).SelectMany(o => o.GetComponents<Component>().Cast<object>().Append(o)));
		foreach (var receiver in receivers)
		{
			var method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
			if (method == null)
				continue;
			try
			{
				method.Invoke(receiver, argument == null ? null : new[] { Convert.ChangeType(Parse(argument), method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
			}
			catch (Exception e)
			{
				Debug.LogError(e.InnerException ?? e);
			}
			return;
		}
		Console.WriteLine("Nothing active answers " + command);
	}

	static object Parse(string text)
	{
		if (int.TryParse(text, out var whole))
			return whole;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
			return number;
		if (bool.TryParse(text, out var flag))
			return flag;
		return text;
	}

	static void Show(GameObject o)
	{
		if (o == null)
		{
			Console.WriteLine("No such object");
			return;
		}
		Console.WriteLine(o.name + ": active " + o.activeInHierarchy + ", position " + o.transform.position + ", rotation " + o.transform.rotation);
		if (o.GetComponent<Text>() is Text text)
			Console.WriteLine("  text: " + text.text);
		if (o.GetComponent<Image>() is Image image)
			Console.WriteLine("  image: enabled " + image.enabled + ", fill " + image.fillAmount + ", colour " + image.color);
		if (o.GetComponent<Renderer>() is Renderer renderer)
			Console.WriteLine("  material: colour " + renderer.sharedMaterial.color + ", offset " + renderer.sharedMaterial.GetTextureOffset("_MainTex") + ", wave offset " + renderer.sharedMaterial.GetVector("_WaveOffset"));
	}
}
