// The host program: does Unity's part for the game's scripts (player settings, the data folder, the scenes,
// the frames) and turns typed lines into what a player's fingers do. The commands are listed in README.md.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main passes each typed line through Engine.Run to Do, which turns it into a click, field set,
/// touch, wait or state change and steps the engine so scripts react; Start must run first.
/// </summary>
public static class Game
{
	/// <summary>
	/// Game seconds per engine step; waits and touches advance time in steps of this size.
	/// </summary>
	public const float Frame = 0.05f;
	/// <summary>
	/// Typed numbers always use '.' as the decimal point, whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JungleDeerHunt");
		int notification = -1;
		// Options come in pairs; a trailing option without a value is ignored, and --net is
		// applied before Start.
		for (int i = 0; i + 1 < args.Length; i += 2)
			if (args[i] == "--data")
				data = args[i + 1];
			else if (args[i] == "--notification")
				notification = int.Parse(args[i + 1]);
			else if (args[i] == "--net")
				Do("net " + args[i + 1]);
		Start(data, notification);
		string line;
		// Stops at end of input or once a quit sets Engine.quitting.
		while (!Engine.quitting && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Engine.Run(() => Do(line));
		}
	}

	// The app started on the phone, as if opened from notification `notification` (-1: none).
	public static void Start(string dataPath, int notification)
	{
		// Setting persistentDataPath loads that folder's PlayerPrefs, and scenes are registered
		// before LoadLevel(0), which turns index 0 into a name through Engine.SceneName; the
		// closing Step runs the first frame with all of this in place.
		Engine.Reset();
		Application.productName = "Jungle Deer Hunt 2016";
		Application.version = "1.0";
		Application.bundleIdentifier = "com.jungle.deerhunt2016";
		Application.persistentDataPath = dataPath;
		AndroidNotificationManager.LaunchNotificationId = notification;
		// Connect with no account signs in this one.
		GooglePlayConnection.PhoneAccount = "hunter@gmail.com";
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Step(Frame);
	}

	public static void Wait(float seconds)
	{
		// Counts steps: Wait(1) steps at t = 0.05, 0.10, ... 1.00, twenty frames; the 1e-4 slack
		// keeps the last step when the float sum lands just above 1.
		for (float t = Frame; t <= seconds + 1e-4f && !Engine.quitting; t += Frame)
			Engine.Step(Frame);
	}

	public static void Do(string line)
	{
		string[] w = line.Trim().Split(' ', 2);
		string rest = w.Length > 1 ? w[1].Trim() : "";
		// Read before the command so OnApplicationQuit and the message go out once, when running
		// turns to quitting, whether by the quit command or a script's Application.Quit.
		bool running = !Engine.quitting;
		// click, set and resume step one frame so scripts react before the next line; pause and
		// net do not.
		switch (w[0])
		{
			case "click": Click(rest); Engine.Step(Frame); break;
			case "set": Set(rest); Engine.Step(Frame); break;
			case "wait": Wait(float.Parse(rest, Invariant)); break;
			case "touch": Touch(Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.Parse(s, Invariant))); break;
			// Any word but off switches the network on.
			case "net": Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
			case "pause": Engine.SendToAll("OnApplicationPause", true); break;
			case "resume": Engine.SendToAll("OnApplicationPause", false); Engine.Step(Frame); break;
			case "screen": Console.Write(Screen()); break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All())
					Console.WriteLine(kv.Key + " = " + kv.Value);
				break;
			case "quit": Application.Quit(); break;
			case "": break;
			default: Console.WriteLine("Unknown command " + w[0] + ": click, set, wait, touch, net, pause, resume, screen, prefs, quit"); break;
		}
		if (running && Engine.quitting)
		{
			Engine.SendToAll("OnApplicationQuit");
			Console.WriteLine("The game has quit.");
		}
	}

	// "Type.member": the script type, and the member's name.
	static Type FindType(string typeAndMember, out string member)
	{
		// Splits at the last dot: "Game.Wait" gives type Game and member Wait; with no dot the
		// type is null. The game scripts' assembly is searched before the engine's.
		int dot = typeAndMember.LastIndexOf('.');
		member = typeAndMember.Substring(dot + 1);
		if (dot < 0)
			return null;
		string name = typeAndMember.Substring(0, dot);
		return typeof(GameController).Assembly.GetType(name) ?? typeof(Engine).Assembly.GetType(name);
	}

	/// <summary>
	/// Enum names ignore case; other types go through ChangeType with the invariant culture, so
	/// "0.5" becomes a float; text that does not parse throws.
	/// </summary>
	static object Convert(string value, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, value, true);
		return type == typeof(bool) ? bool.Parse(value) : System.Convert.ChangeType(value, type, Invariant);
	}

	// What a button, toggle or slider does: the public method on the first active script of that type.
	static void Click(string rest)
	{
		string[] w = rest.Split(' ', 2);
		string name;
		Type type = FindType(w[0], out name);
		Component target = type == null ? null : UnityEngine.Object.FindObjectOfType(type) as Component;
		if (target == null)
		{
			Console.WriteLine("Nothing on the screen does " + w[0]);
			return;
		}
		string[] words = w.Length < 2 ? new string[0] : w[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
		{
			ParameterInfo[] ps = m.GetParameters();
			// A one-parameter method gets all the text after the name, spaces included; others get
			// the space-separated words. The first public method matching both name and argument
			// count wins.
			string[] given = ps.Length == 1 && w.Length > 1 ? new[] { w[1] } : words;
			if (m.Name != name || ps.Length != given.Length)
				continue;
			string control;
			// When Scenes.Controls names a control field for the typed Type.member, SetControl
			// gets the first argument, converted to the method's first parameter type, before the
			// method is invoked.
			if (Scenes.Controls.TryGetValue(w[0], out control))
				Engine.Run(() => SetControl((Selectable)type.GetField(control).GetValue(target), Convert(given[0], ps[0].ParameterType)));
			Engine.Run(() => m.Invoke(target, Array.ConvertAll(ps, p => Convert(given[p.Position], p.ParameterType))));
			return;
		}
		Console.WriteLine(type.Name + " has no " + name + " taking " + words.Length + " argument(s)");
	}

	// A toggle flips, a slider moves, before it sends its method.
	static void SetControl(Selectable control, object value)
	{
		if (control is Toggle toggle)
			toggle.isOn = (bool)value;
		else if (control is Slider slider)
			slider.value = (float)value;
	}

	// A public field, static or of the first active script.
	static void Set(string rest)
	{
		string[] w = rest.Split(' ', 2);
		string name;
		Type type = FindType(w[0], out name);
		FieldInfo f = type == null ? null : type.GetField(name);
		// A static field needs no object; an instance field goes to the first active one.
		object target = f == null || f.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (f == null || (!f.IsStatic && target == null) || w.Length < 2)
			Console.WriteLine("Nothing to set: " + rest);
		else
			Engine.Run(() => f.SetValue(target, Convert(w[1], f.FieldType)));
	}

	// A finger put down at (x1, y1) and dragged to (x2, y2) over ten frames.
	static void Touch(float[] p)
	{
		// Eleven frames, t = 0 to 1 by 0.1: "touch 0 0 100 0" gives x = 0, 10, ..., 100; only the
		// first is Began.
		for (int i = 0; i <= 10; i++)
		{
			float t = i / 10f;
			Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(p[0] + (p[2] - p[0]) * t, p[1] + (p[3] - p[1]) * t), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
			Engine.Step(Frame);
		}
		// No Ended phase is sent: the lift is one more frame with no touches.
		Input.touches = null;
		Engine.Step(Frame);
	}

	// What the player sees and hears: the scene, every active text, image fill and sprite, control, sound, the menu deer.
	public static string Screen()
	{
		StringBuilder s = new StringBuilder("Scene: " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Engine.Objects())
			if (go.transform.parent == null)
				Describe(go, go.name, s);
		AllAds ads = UnityEngine.Object.FindObjectOfType<AllAds>();
		if (ads != null && ads.banner != null)
			s.Append("Banner: " + (ads.banner.IsOnScreen ? "on screen" : "hidden") + "\n");
		MainMenuDeerShowHide deer = UnityEngine.Object.FindObjectOfType<MainMenuDeerShowHide>();
		if (deer != null && deer.DeerObjSkin != null)
			s.Append("Menu deer: " + (deer.DeerObjSkin.enabled ? "shown" : "hidden") + "\n");
		GameObject deerCamera = GameObject.FindWithTag("CameraAnimal");
		if (deerCamera != null)
			s.Append("Menu deer camera: " + (deerCamera.GetComponent<Camera>().enabled ? "on" : "off") + "\n");
		MouseLooking look = UnityEngine.Object.FindObjectOfType<MouseLooking>();
		if (look != null)
		{
			Quaternion q = look.transform.localRotation;
			// This is the forward vector, the rotation applied to (0, 0, 1): the identity gives
			// yaw 0, pitch 0. The clamp stops rounding past ±1 from making Asin NaN; the angles
			// are relative to the parent.
			float fx = 2f * (q.x * q.z + q.w * q.y), fy = 2f * (q.y * q.z - q.w * q.x), fz = 1f - 2f * (q.x * q.x + q.y * q.y);
			s.AppendFormat(Invariant, "View: yaw {0:F1}, pitch {1:F1}\n", Math.Atan2(fx, fz) * 180 / Math.PI, Math.Asin(Math.Clamp(fy, -1f, 1f)) * 180 / Math.PI);
		}
		foreach (GameObject go in Engine.Objects())
		{
			Animal a = go.GetComponent<Animal>();
			if (a != null && go.activeInHierarchy && a.player != null)
				s.AppendFormat(Invariant, "Animal {0}: {1}, {2:F1} m away\n", go.name, Array.Find(new[] { "attack", "run", "walk", "idle", "graze" }, go.GetComponent<Animation>().IsPlaying) ?? "still", Vector3.Distance(go.transform.position, a.player.transform.position));
		}
		return s.ToString();
	}

	static void Describe(GameObject go, string path, StringBuilder s)
	{
		// An inactive object hides its whole subtree.
		if (!go.activeInHierarchy)
			return;
		Text text = go.GetComponent<Text>();
		if (text != null && text.text != "")
			s.Append(path + ": " + text.text.Replace("\n", " ") + (text.alpha == 0f ? " (faded)" : "") + "\n");
		Image image = go.GetComponent<Image>();
		// overrideSprite wins; an image is listed only when partly filled or showing a sprite.
		Sprite sprite = image == null ? null : image.overrideSprite ?? image.sprite;
		if (image != null && (image.fillAmount < 1f || sprite != null))
			s.Append(path + ":" + (image.fillAmount < 1f ? string.Format(Invariant, " fill {0:F2}", image.fillAmount) : "") + (sprite != null ? " sprite " + sprite.name : "") + (image.alpha == 0f ? " (faded)" : "") + "\n");
		Selectable control = go.GetComponent<Selectable>();
		if (control is Toggle toggle)
			s.Append(path + ": " + (toggle.isOn ? "on" : "off") + "\n");
		else if (control is Slider slider)
			s.Append(path + string.Format(Invariant, ": value {0:F2}\n", slider.value));
		else if (control != null && !control.interactable)
			s.Append(path + ": disabled\n");
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying)
			s.Append(path + ": playing\n");
		for (int i = 0; i < go.transform.childCount; i++)
			Describe(go.transform.GetChild(i).gameObject, path + "/" + go.transform.GetChild(i).gameObject.name, s);
	}
}
