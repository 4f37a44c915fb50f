// The console host: it plays the engine's part and no more. It builds what each scene would hold,
// runs frames and turns the player's typed commands into presses. Not part of the game; see README.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Loads the first scene, Scene_Entering, and runs its first frame.</summary>
	public static void Start()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.sceneBuilder = BuildScene;
		Application.LoadLevel("Scene_Entering");
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Runs one command: TEXT presses that control, "hold TEXT N" holds it, "wait N" runs frames,
	/// "type TEXT" fills the next text field. Returns false when the program ends.
	/// </summary>
	public static bool Run(string command)
	{
		command = command.Trim();
		string[] words = command.Split(' ');
		int frames;
		if (command == "quit")
			return false;
		if (command.Length == 0)
			return true;
		if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out frames))
			Frames(frames);
		else if (words[0] == "hold" && words.Length > 2 && int.TryParse(words[words.Length - 1], out frames))
		{
			Engine.Hold(string.Join(" ", words, 1, words.Length - 2), frames);
			Frames(frames);
		}
		else if (words[0] == "type")
		{
			Engine.typed = command.Substring(4).Trim();
			Frames(1);
		}
		else
		{
			Engine.Press(command);
			Frames(30);
		}
		return !Engine.quit;
	}

	/// <summary>The scene's name and what its last frame drew, one control a line.</summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
		foreach (Tuple<string, string, Color> d in Engine.drawn.Where(d => d.Item2.Length > 0))
			screen.Append("  " + d.Item1 + (d.Item3.Equals(Color.white) ? "" : " (" + ColourName(d.Item3) + ")") + ": " + d.Item2 + "\n");
		// What the camera would show of the race: where the player's horse is and where it heads.
		GameObject racer = GameObject.Find("horse_c");
		if (racer != null)
			screen.Append("  horse_c at " + racer.transform.position + " heading " + racer.transform.eulerAngles.y.ToString("0") + "\n");
		return screen.ToString();
	}

	/// <summary>The engine's name of a colour the scripts use, else its RGBA values.</summary>
	private static string ColourName(Color c)
	{
		return c.Equals(Color.green) ? "green" : c.Equals(Color.yellow) ? "yellow" : c.Equals(Color.black) ? "black"
			: "RGBA(" + c.r + ", " + c.g + ", " + c.b + ", " + c.a + ")";
	}

	/// <summary>
	/// One object carrying the scene's script and an AudioSource (the menu also carries the store);
	/// a race scene gets its track. Empty art fields get blank placeholders, empty model fields a
	/// horse model each.
	/// </summary>
	public static void BuildScene(string scene)
	{
		GameObject sceneObject = new GameObject(scene);
		sceneObject.AddComponent<AudioSource>();
		Type script = typeof(GameData).Assembly.GetType(scene);
		if (script != null)
			sceneObject.AddComponent(script);
		if (scene == "Scene_Menu")
			sceneObject.AddComponent<HorseStoreListener>();
		if (scene == "Scene_Training" || scene.StartsWith("Scene_pista"))
			BuildTrack();
		int x = 0;
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(mb) == null))
			{
				if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
					f.SetValue(mb, new Texture2D { name = f.Name });
				else if (f.FieldType == typeof(GUISkin) || f.FieldType == typeof(Font))
					f.SetValue(mb, Activator.CreateInstance(f.FieldType));
				else if (f.FieldType == typeof(GUIStyle))
					f.SetValue(mb, new GUIStyle { name = f.Name });
				else if (f.FieldType == typeof(Transform))
				{
					f.SetValue(mb, Model(f.Name, new Vector3(x, 0, 0)).transform);
					x += 10;
				}
			}
		}
	}

	/// <summary>
	/// The player's horse "horse_c" at (20, 0, -10) facing +z, the finish line at the origin, the
	/// final stretch trigger (x 0..200, z -80..-30), the inner rail (x -250..-50, z -80..-40) and the
	/// camera following the horse.
	/// </summary>
	private static void BuildTrack()
	{
		GameObject horseObject = Model("horse_c", new Vector3(20, 0, -10));
		horseObject.AddComponent<BoxCollider>().size = new Vector3(2, 3, 4);
		horse script = horseObject.AddComponent<horse>();
		script.chegadaGameObject = new GameObject("chegada").transform;
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>().target = horseObject.transform;
		Box("TrechoFinal", new Vector3(100, 0, -55), new Vector3(200, 10, 50), true).gameObject.AddComponent<TrechoFInal>();
		Box("NurbsCircle_001", new Vector3(-150, 0, -60), new Vector3(200, 10, 40), false);
	}

	private static BoxCollider Box(string name, Vector3 centre, Vector3 size, bool isTrigger)
	{
		GameObject go = new GameObject(name);
		go.transform.position = centre;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}

	/// <summary>A horse: body and jockey materials, its sounds and its four animations.</summary>
	private static GameObject Model(string name, Vector3 position)
	{
		GameObject model = new GameObject(name);
		model.transform.position = position;
		Animation animation = model.AddComponent<Animation>();
		foreach (string clip in new[] { "idle", "walk", "trot", "run" })
			animation.AddClip(clip);
		Child(model, "Cylinder_001").AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		foreach (string sound in new[] { "ContSoundPIN", "ContSoundPAN", "GalopeGameObject", "TroteGameObject" })
			Child(model, sound).AddComponent<AudioSource>();
		return model;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
