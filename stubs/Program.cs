// A plain stand-in for Unity's host: it builds the three scenes in code and plays typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static readonly Action[] scenes = { MenuScene, GameScene, EndScene };

	static Text Label (string text) => new GameObject ("Text", new Text { text = text }).GetComponent<Text> ();

	static GameObject Prefab (string name, params Component[] components)
	{
		var prefab = new GameObject (name, components);
		// The stub's Destroy only drops the prefab from the live list, so it gets no messages yet
		// still serves as a template for Object.Instantiate; in Unity a destroyed object can no
		// longer be cloned.
		GameObject.Destroy (prefab);
		return prefab;
	}

	static void MenuScene () => new GameObject ("Menu", new Menu { highScoreText = Label ("") });

	static void GameScene ()
	{
		var line = Prefab ("Line");
		new GameObject ("Generator", new Generator {
			circles = Enum.GetValues<MoveCircle.Direction> ().Select (d => Prefab ("Ring " + d, new MoveCircle { myDirection = d, line = line }, new Collider { size = new Vector3 (6, 6, 1) })).ToArray ()
		});
		new GameObject ("Player", new Player {
			hands = new GameObject ("Hands", new AudioSource ()).transform,
			scoreDisplay = Label ("Score : 0"),
			speedDisplay = Label (""),
			hpDisplay = Label ("100 HP"),
			cloudSystem = new GameObject ("Clouds", new ParticleSystem ()).transform,
			damage = (RectTransform)new GameObject ("Damage", new RectTransform (), new Text ()).transform
		}, new CameraRotation (), new AudioSource (), new Collider { size = new Vector3 (1, 1, 1) });
	}

	static void EndScene () => new GameObject ("EndGame", new EndGame { scoreText = Label ("") });

	public static void Play (string command)
	{
		var words = command.Split (' ');
		int frames = 1;
		if (words[0] == "start") {
			GameObject.Find ("Menu")?.GetComponent<Menu> ().StartGame ();
		} else if (words[0] == "touch") {
			Input.touchCount = 1;
		} else if (words[0] == "back") {
			Input.down = KeyCode.Escape;
		} else if (words[0] == "tilt") {
			Input.acceleration = new Vector3 (float.Parse (words[1]), 0, float.Parse (words[2]));
		} else if (words[0] == "wait") {
			frames = (int)Math.Round (float.Parse (words[1]) / Time.deltaTime);
		}
		bool loaded = false;
		for (int i = 0; i < frames; i++) {
			loaded = Application.Frame ();
		}
		Input.touchCount = 0;
		Input.down = null;
		// A scene just loaded gets a frame of its own, to show what its scripts set.
		if (loaded) {
			Application.Frame ();
		}
	}

	public static string[] Screen () => Application.live.Select (g => g.GetComponent<Text> ()?.text ?? g.name + " " + g.transform.position).Concat (GUI.labels).Concat (AudioSource.played.Select (s => "sound of " + s)).ToArray ();

	static void Main ()
	{
		Application.levels = scenes;
		Application.LoadLevel (0);
		for (var command = ""; command != null && !Application.quit; command = Console.ReadLine ()) {
			Play (command);
			Console.WriteLine (string.Join ("\n", Screen ()) + "\n");
			AudioSource.played.Clear ();
		}
	}
}
