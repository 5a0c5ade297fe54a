// The engine's player: loads a scene, then reads commands, one a line; every command but show is followed by one frame.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Runs the first scene, then one command for each line read from standard input until input
	/// ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lamps");
		// A first argument picks the build index of the first scene, otherwise scene 0; a
		// non-number there makes int.Parse throw before any scene loads.
		start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null) run(line);
	}

	public static void start(int buildIndex)
	{
		// Invariant culture makes every float.Parse and ToString below use a dot as the decimal
		// point, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// register fills SceneManager.builders, so it has to come before the first LoadScene.
		scenes.register();
		SceneManager.LoadScene(buildIndex);
		PlayerLoop.Frame();
	}

	public static void run(string line)
	{
		// Runs of spaces count as one, so "click  1   2" reads as click 1 2.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// rest rejoins the words with single spaces, so a name holding a double space can never
		// match.
		string rest = string.Join(" ", words.Skip(1));
		try
		{
			// show prints without a frame; a failed press or an unknown word returns without one;
			// click, axis, wait and a working press fall through to the frame at the end.
			switch (words[0])
			{
				case "show":
					show(rest);
					return;
				case "click":
					if (!PlayerLoop.Click(float.Parse(words[1]), float.Parse(words[2]))) Console.WriteLine("nothing at " + rest);
					break;
				case "press":
					// Picks the first enabled Button on an active object whose name or visible
					// label equals the whole rest.
					Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.enabled && (b.name == rest || label(b.transform) == rest));
					if (!button)
					{
						Console.WriteLine("no button " + rest);
						return;
					}
					button.onClick.Invoke();
					break;
				case "axis":
					Input.SetAxis(words[1], float.Parse(words[2]));
					break;
				case "wait":
					// wait turns seconds into round(seconds / deltaTime) frames, one of them being
					// the frame at the end: with a deltaTime of 0.02, "wait 0.5" gives 25, so 24
					// run here. A result of 1 or less runs none here, only the last one.
					for (int i = (int)Math.Round(float.Parse(rest) / Time.deltaTime); i > 1; i--) PlayerLoop.Frame();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					return;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// A bad number or a missing word is reported and no frame runs; any other exception is
			// not caught here.
			Console.WriteLine("wrong command: " + line);
			return;
		}
		PlayerLoop.Frame();
	}

	static string label(Transform t)
	{
		Transform text = t.FindChild("Text");
		// A hidden label gives null, so press cannot match a button by text the player does not
		// see.
		return text && text.gameObject.activeInHierarchy ? text.GetComponent<Text>().text : null;
	}

	/// <summary>
	/// Up to two decimals, trailing zeros dropped: (1.5, 0, 2.333) prints as "(1.5 0 2.33)".
	/// </summary>
	static string v(Vector3 p) { return "(" + p.x.ToString("0.##") + " " + p.y.ToString("0.##") + " " + p.z.ToString("0.##") + ")"; }

	// One line for each active object whose name holds the word.
	static void show(string word)
	{
		// An empty word matches every name, so a bare "show" lists all active objects.
		foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.name.Contains(word)))
		{
			string s = t.name + " " + v(t.position) + " y=" + t.eulerAngles.y.ToString("0.#");
			Renderer r = t.GetComponent<Renderer>();
			Text text = t.GetComponent<Text>();
			LineRenderer line = t.GetComponent<LineRenderer>();
			Animator anim = t.GetComponent<Animator>();
			Image image = t.GetComponent<Image>();
			AudioSource audio = t.GetComponent<AudioSource>();
			if (r && r.material) s += " material=" + r.material.name;
			if (text) s += " text=" + text.text;
			if (line) s += " line=" + v(line.GetPosition(0)) + "-" + v(line.GetPosition(1));
			if (anim && anim.state != null) s += " state=" + anim.state;
			if (image && image.enabled && image.sprite) s += " sprite=" + image.sprite.name;
			if (audio && audio.isPlaying) s += " playing=" + audio.clip.name;
			Console.WriteLine(s);
		}
	}
}
