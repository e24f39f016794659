using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the game's scenes would hold, as engine scenes aren't written: each scene's script gets
/// a new object for each serialized Transform and GameObject field, named after the field.
/// </summary>
public static class Scenes {
	/// <summary>
	/// DeclaredOnly limits Add and Set to the script's own fields, not inherited ones; NonPublic
	/// lets Set reach private fields such as Bgm.tunes.
	/// </summary>
	const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>
	/// Registers the scenes, builds scene 0, runs a frame, then loads the title.
	/// </summary>
	public static void Start()
	{
		Engine.AddScene(0, "Boot", Boot);
		Engine.AddScene(1, "TitleScreen", Title);
		Engine.AddScene(2, "PowerUpShopScreen", Shop);
		Engine.AddScene(3, "GameScreen", Round);
		Engine.AddScene(4, "ResultScreen", Result);
		Application.LoadLevel(0);
		// LoadLevel waits for the frame's end, so this frame builds Boot and runs its scripts'
		// Start. The second frame gives them an Update and runs any task already due, before the
		// title load removes every object that is not kept.
		Engine.Frame();
		Engine.Frame();
		Application.LoadLevel(1);
		Engine.Frame();
	}

	/// <summary>
	/// The objects that live across scenes.
	/// </summary>
	static void Boot()
	{
		Add<StateManager>();
		Set(Add<Sfx>(), "sounds", Clips("sfx0", "sfx1", "sfx2", "sfx3"));
		// AddComponent has already run Awake, so Awake sees these arrays unset; Start runs at the
		// frame's end with them in place. Bgm picks tunes by index, so the order is 0 menu, 1
		// round, 2 results.
		Set(Add<Bgm>(), "tunes", Clips("menu", "round", "results"));
	}

	static void Title()
	{
		Add<TitleScreenScript>();
		Find("lbl_login").GetComponent<UILabel>().text = "Login";
		Find("panel_settings").transform.position = new Vector3(0, 4);
		Find("panel_info").transform.position = new Vector3(0, 4);
		Find("panel_leaderboardScreen").transform.position = new Vector3(3, 0);
		Find("panel_resetData").transform.position = new Vector3(3, 0);
		Find("panel_quit").SetActive(false);
		// Screen hides a child whose parent is inactive, so these objects disappear along with
		// their panel.
		Parent("lbl_score", "panel_leaderboardScreen");
		Parent("lbl_login", "panel_mainScreen");
		Parent("bg_bgm", "panel_settings");
		Parent("bg_sfx", "panel_settings");
	}

	static void Shop()
	{
		Add<PowerUpShopScript>();
		foreach (string button in new[] { "btn_multiplier", "btn_reduce", "btn_slowTime", "btn_plus30" })
			Parent(new GameObject(button + "/highlight").name, button);
		Find("t_message").SetActive(false);
		Find("t_prompt").SetActive(false);
	}

	static void Round()
	{
		Set(Add<Timer_SoundScript>(), "duration", 60f);
		Add<PowerUps>();
		Add<ScoreScript>();
		Add<GameScreenGlobal>();
		Find("btn_pause").GetComponent<BoxCollider>().enabled = false;
		Parent("t_rotate", "t_allBlocks");
		for (int i = 0; i < 3; i++)
			Parent(new GameObject("t_rotate/block" + i).name, "t_rotate").AddComponent<BoxCollider2D>().enabled = false;
		Find("lbl_timesUp").SetActive(false);
		Find("t_pauseMenu").SetActive(false);
		Find("t_quit").SetActive(false);
	}

	static void Result()
	{
		Add<ResultScript>();
	}

	static T Add<T>() where T : MonoBehaviour, new()
	{
		T script = new GameObject(typeof(T).Name).AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(fields))
		{
			// Only public or [SerializeField] fields of exactly Transform or GameObject type get
			// an object named after the field. A name already in use yields a second object, and
			// Find then returns the newer one.
			if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
			if (field.FieldType == typeof(Transform)) field.SetValue(script, new GameObject(field.Name).transform);
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, new GameObject(field.Name));
		}
		return script;
	}

	static void Set(object script, string field, object value)
	{
		script.GetType().GetField(field, fields).SetValue(script, value);
	}

	static AudioClip[] Clips(params string[] names)
	{
		return Array.ConvertAll(names, name => new AudioClip { name = name });
	}

	static GameObject Parent(string child, string parent)
	{
		Find(child).transform.SetParent(Find(parent).transform);
		return Find(child);
	}

	public static GameObject Find(string name)
	{
		// FindLast prefers the newest object with that name and returns null when there is none.
		return Engine.objects.FindLast(o => o.name == name);
	}

	static bool Active(GameObject o)
	{
		return o.activeSelf && (o.transform.parent == null || Active(o.transform.parent.gameObject));
	}

	/// <summary>
	/// The loaded scene's name, then each active object of that scene that shows something.
	/// </summary>
	public static string Screen()
	{
		string screen = "[" + Application.loadedLevelName + "]\n";
		foreach (GameObject o in Engine.objects)
		{
			if (o.kept || !Active(o)) continue;
			List<string> shown = new List<string>();
			bool script = false;
			foreach (Component component in o.components)
			{
				// A label "A\nB\n" prints as "A | B"; a sprite with an empty name prints as sprite
				// followed by its colour.
				if (component is UILabel label)
					shown.Add("\"" + label.text.TrimEnd('\n').Replace("\n", " | ") + "\"");
				else if (component is UISlicedSprite sprite)
					shown.Add(("sprite " + sprite.spriteName).TrimEnd() + " " + sprite.color);
				else if (component is UIFilledSprite filled)
					shown.Add("fill " + filled.fillAmount);
				else if ((component is BoxCollider || component is BoxCollider2D) && !((Behaviour)component).enabled)
					shown.Add(component.GetType().Name + " off");
				script |= component is MonoBehaviour;
			}
			Vector3 p = o.transform.position;
			if (p.x != 0 || p.y != 0 || p.z != 0) shown.Add("at " + p);
			// An object with nothing to show is listed by bare name unless it holds a script, so
			// plain panels such as panel_quit appear. A position of (0, 0, 0) adds nothing.
			if (shown.Count > 0) screen += "  " + o.name + ": " + string.Join("; ", shown) + "\n";
			else if (!script) screen += "  " + o.name + "\n";
		}
		return screen;
	}
}
