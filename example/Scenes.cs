// The game's scenes, built in code as Unity's scene files would hold them: objects, the scripts on them
// and their inspector fields wired. No game logic here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// The methods a toggle or slider sends, and that control: the field on the script it calls.
	public static readonly Dictionary<string, string> Controls = new Dictionary<string, string>
	{
		{ "ButtonClickActions.setSound", "Sounds" },
		{ "ButtonClickActions.setMusic", "Musics" },
		{ "PauseMenu.setValue", "SensitivitySlider" },
	};

	public static void Register()
	{
		// Build index 2 gets no scene here, so Engine.SceneName(2) returns "#2".
		Engine.AddScene(0, "Main", MainScene);
		Engine.AddScene(1, "GamePlay", GamePlayScene);
		Engine.AddScene(3, "LeaderBoard", LeaderBoardScene);
	}

	/// <summary>
	/// A null parent leaves a root object; LoadLevel destroys every root not marked to keep, with
	/// its children, when the next scene loads.
	/// </summary>
	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Scripts added while a scene builds are only queued, and LoadLevel then awakens those whose
	/// object is active in hierarchy. Scripts under a panel made inactive therefore get Awake and
	/// OnEnable only when the panel is later shown.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, bool active)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(active);
		return go;
	}

	// A menu panel, with its title on it.
	static GameObject Menu(string name, GameObject parent, bool active)
	{
		GameObject go = Panel(name, parent, active);
		Obj("Title", go).AddComponent<Text>().text = name;
		return go;
	}

	static Sprite[] Sprites(params string[] names)
	{
		return Array.ConvertAll(names, n => new Sprite { name = n });
	}

	// What the inspector holds for a script: every unset Text, Image, Button, Toggle, Slider or AudioSource
	// field gets a child object of its own under `under`; unset sprites, clips and images' art are blank placeholders.
	static T Wire<T>(T target, GameObject under)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields declared in the engine's assembly, such as Behaviour.enabled, are skipped,
			// and so is any field that is already non-null. Value-type fields always box to
			// non-null, and fields assigned before the call are kept, so set chosen fields first
			// and wire afterwards.
			if (f.DeclaringType.Assembly == typeof(Engine).Assembly || f.GetValue(target) != null)
				continue;
			Type t = f.FieldType;
			if (t == typeof(Sprite) || t == typeof(AudioClip))
			{
				// Sprite and AudioClip fields get a new instance named after the field, with no
				// object of its own.
				UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(t);
				blank.name = f.Name;
				f.SetValue(target, blank);
			}
			else if (t == typeof(Text) || t == typeof(Image) || typeof(Selectable).IsAssignableFrom(t) || t == typeof(AudioSource))
			{
				GameObject child = Obj(f.Name, under);
				// A Selectable child gets an Image first, so a field named X yields a child X
				// under `under` holding an Image plus the Selectable. A plain Image field gets a
				// placeholder sprite named after the field.
				if (typeof(Selectable).IsAssignableFrom(t))
					child.AddComponent<Image>();
				Component part = child.AddComponent(t);
				if (part is Image image)
					image.sprite = new Sprite { name = f.Name };
				f.SetValue(target, part);
			}
		}
		return target;
	}

	static T Script<T>(GameObject go, GameObject under) where T : Component
	{
		// `under` may differ from the script's object: LevelSelection sits on the canvas while its
		// UI goes under the SeasonSelection menu.
		return Wire(go.AddComponent<T>(), under);
	}

	static T[] Elements<T>(int count, GameObject under) where T : new()
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
			items[i] = Wire(new T(), Obj(typeof(T).Name + (i + 1), under));
		return items;
	}

	static GameObject Prefabs(out GameObject popup, out GameObject loading)
	{
		// The holder is an inactive root, so the popup and loading templates never Awake.
		// Instantiate copies them without a parent, and Clone activates each copy that is active
		// in hierarchy, so only the copies run.
		GameObject holder = Panel("Prefabs", null, false);
		popup = Obj("PopUp", holder);
		popup.AddComponent<AudioSource>();
		Script<PopUp>(popup, popup);
		loading = Obj("Loading", holder);
		Script<Loading>(loading, loading);
		return holder;
	}

	static void MainScene()
	{
		GameObject popup, loading;
		Prefabs(out popup, out loading);

		GameObject canvas = Obj("Canvas", null);
		canvas.AddComponent<AudioSource>();
		GameController gc = Script<GameController>(canvas, canvas);
		string[] menuNames = { "MainMenu", "GameStore", "SeasonSelection", "LevelSelection", "Tasks", "GunStore", "Settings" };
		// These names are what GameController.ShowMenu matches, so OpenMenu calls must use them;
		// all start hidden until Start opens MainMenu.
		GameObject[] menus = Array.ConvertAll(menuNames, n => Menu(n, canvas, false));
		GameObject store = menus[1], seasons = menus[2], levels = menus[3], tasks = menus[4], guns = menus[5], settings = menus[6];
		gc.popup = popup;
		gc.Menus = menus;
		gc.TaskPanels = new[] { Menu("DailyTasks", tasks, true), Menu("GameAch", tasks, false) };

		ButtonClickActions bca = canvas.AddComponent<ButtonClickActions>();
		// MusicSource is set before Wire, so it stays on its own Music child; the script's other
		// unset fields get children under the Settings menu.
		bca.MusicSource = Obj("Music", canvas).AddComponent<AudioSource>();
		Wire(bca, settings);

		GunStore gs = canvas.AddComponent<GunStore>();
		// The same two arrays are later given to the play-mode series, so both scripts hold the
		// same Sprite objects.
		gs.SniperSprites = Sprites("M 107", "MK 11");
		gs.RifleSprites = Sprites("AK 47", "M 16", "HK MP5", "M4A 1");
		Wire(gs, guns);

		InappStore shop = Script<InappStore>(canvas, store);
		// Pack order is cash, gold, offer, featured, and each UI list below is wired under the
		// pack of the same index; only the cash pack starts shown.
		shop.packs = new[] { Panel("CashPacks", store, true), Panel("GoldPacks", store, false), Panel("OfferPacks", store, false), Panel("FeaturedPacks", store, false) };
		shop.CashUI = Elements<InappStore.cash_UI>(3, shop.packs[0]);
		shop.GoldUI = Elements<InappStore.gold_UI>(3, shop.packs[1]);
		shop.OfferUI = Elements<InappStore.offer_UI>(3, shop.packs[2]);
		shop.FeaturedUI = Elements<InappStore.featured_UI>(1, shop.packs[3]);

		canvas.AddComponent<IAPs>();
		Script<LevelSelection>(canvas, seasons);
		Script<UIManager>(canvas, levels);
		PlayModes modes = Script<PlayModes>(canvas, levels);
		modes.GameSeries = Elements<PlayModes.series>(2, levels);
		modes.GameSeries[0].myGuns = gs.SniperSprites;
		modes.GameSeries[1].myGuns = gs.RifleSprites;
		modes.LoadingObj = loading;
		canvas.AddComponent<PlayerLevels>();
		canvas.AddComponent<GameDataReader>();

		// Starts hidden; GameController.Start shows it when the saved game status is GameUp or
		// GameOver, and only then do its scripts Awake.
		GameObject reward = Panel("RewardPanel", canvas, false);
		GameUp gameUp = reward.AddComponent<GameUp>();
		gameUp.CollectButtton = Obj("CollectButton", reward);
		gameUp.CollectButtton.AddComponent<Button>();
		gameUp.LvLParticles = Obj("LevelUpParticles", reward).AddComponent<ParticleSystem>();
		gameUp.messageBox = Panel("MessageBox", reward, false);
		Script<MessageBoxSady>(gameUp.messageBox, gameUp.messageBox);
		Wire(gameUp, reward);
		gc.RewardPanel = reward;

		Obj("AllAds", null).AddComponent<AllAds>();
		Obj("GoogleAnalytics", null).AddComponent<GoogleAnalyticsV4>();
		Obj("NotificationManager", null).AddComponent<NotificationManager>();
		Obj("PlayServiceStartup", null).AddComponent<PlayServiceStartup>();
		GameObject deer = Obj("MenuDeer", null);
		deer.AddComponent<MainMenuDeerShowHide>();
		Obj("DeerModel", deer).AddComponent<SkinnedMeshRenderer>();
		GameObject cam = Obj("DeerCamera", null);
		cam.tag = "CameraAnimal";
		cam.AddComponent<Camera>();
	}

	static void GamePlayScene()
	{
		GameObject popup, loading;
		GameObject holder = Prefabs(out popup, out loading);
		GameObject pause = Obj("PauseMenu", holder);
		pause.AddComponent<AudioSource>();
		Script<PauseMenu>(pause, pause);

		GameObject canvas = Obj("Canvas", null);
		GameObject manager = Obj("GameManager", null);
		manager.AddComponent<AudioSource>();
		GamePlayController gpc = manager.AddComponent<GamePlayController>();
		gpc.pauseMenu = pause;
		gpc.PopObj = popup;
		gpc.LoadingObj = loading;
		gpc.CanvasObj = canvas;
		gpc.ControllerObj = Obj("Controls", canvas);
		gpc.Musics = Obj("Music", manager).AddComponent<AudioSource>();
		// Wire comes after the assignments, so the objects set above are kept and only the
		// remaining UI fields become children of the canvas.
		Wire(gpc, canvas);

		GameObject player = Obj("Player", null);
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<MouseLooking>();
		Script<PlayerDamage>(player, canvas);

		// Ten inactive root levels each get the same eight animals, whose scripts wait for Awake
		// until their level is shown.
		gpc.Levels = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gpc.Levels[i] = Panel("Level" + (i + 1), null, false);
			int n = 0;
			// n keeps counting across kinds, giving Deer1 to Deer4, Rabit5, Rabit6, Bear7 and
			// Rhino8.
			foreach (Animal.Animals kind in new[] { Animal.Animals.Deer, Animal.Animals.Deer, Animal.Animals.Deer, Animal.Animals.Deer, Animal.Animals.Rabit, Animal.Animals.Rabit, Animal.Animals.Bear, Animal.Animals.Rhino })
				AddAnimal(gpc.Levels[i], kind, ++n);
		}
	}

	static void AddAnimal(GameObject level, Animal.Animals kind, int n)
	{
		GameObject go = Obj(kind + "" + n, level);
		// Animal n stands at x = 10 + 6n, z = 30 + 4n: n = 1 gives (16, 0, 34), and n = 8 gives
		// (58, 0, 62).
		go.transform.position = new Vector3(10f + 6f * n, 0f, 30f + 4f * n);
		go.AddComponent<NavMeshAgent>();
		Animation anim = go.AddComponent<Animation>();
		Animal animal = go.AddComponent<Animal>();
		animal.TypeOfAnimal = kind;
		animal.walkAnim = new[] { "walk" };
		animal.runAnim = new[] { "run" };
		animal.idleAnim = new[] { "idle", "graze" };
		animal.attackAnim = "attack";
		// Each animation name set on the script above gets a clip of that name here.
		foreach (string clip in new[] { "walk", "run", "idle", "graze", "attack" })
			anim.AddClip(new AnimationClip { name = clip }, clip);
		animal.Mats = new[] { new Material { name = "brown" }, new Material { name = "spotted" } };
		animal.Skin = Obj("Skin", go).AddComponent<SkinnedMeshRenderer>();
		animal.Skin.materials = new Material[1];
	}

	static void LeaderBoardScene()
	{
		GameObject popup, loading;
		Prefabs(out popup, out loading);
		GameObject canvas = Obj("Canvas", null);
		GameController gc = Script<GameController>(canvas, canvas);
		gc.popup = popup;
		LeaderBoardManager board = Script<LeaderBoardManager>(canvas, canvas);
		board.defaultTexture = new Texture2D(96, 96);
	}
}
