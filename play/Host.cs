using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: builds each scene that the scripts load by name, wires their
/// serialized fields, and turns typed commands into button presses, clicks, key presses and frames.
/// </summary>
public static class Host
{
	const float FrameLength = 0.02f;

	// The object that carries each button the scripts hide. A hidden button can't be pressed.
	static readonly Dictionary<string, string> Buttons = new Dictionary<string, string> {
		{ "SingleShot", "buttonA1" }, { "SprayAttack", "buttonA2" }, { "reload", "buttonB1" }, { "charge", "buttonB2" },
		{ "CoverButton", "buttonC1" }, { "ButtonB1Pressed", "ButtonB1" }, { "ButtonC1Pressed", "ButtonC1" },
		{ "ButtonC2Pressed", "ButtonC2" }, { "AdjustDifficulty", "OptionScreen" }, { "Done", "NewGameScreen" } };

	public static void Start(int? seed)
	{
		if (seed.HasValue)
		{
			UnityEngine.Random.seed = seed.Value;
		}
		PlayerPrefs.DeleteAll();
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("MapUI", Map);
		Engine.Register("CityUI", Screen<CityUI>);
		Engine.Register("TradeUI", Screen<TradeUI>);
		Engine.Register("CombatUI", Screen<Combat>);
		Engine.Register("RandomEventUI", Screen<EventManager>);
		Engine.Register("SkillUI", () => Wire(new GameObject("SkillUI").AddComponent<SkillUI>()));
		Application.LoadLevel("MainMenu");
		Frame();
	}

	/// <summary>
	/// Plays one command, then one frame. "wait" runs frames for that much game time instead, and
	/// stops early when another scene loads.
	/// </summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		float seconds;
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			float waited = 0;
			while (waited < seconds - 0.001f && !Frame())
			{
				waited += FrameLength;
			}
			return;
		}
		if (words[0] == "press" && words.Length == 2)
		{
			Engine.Press(words[1]);
		}
		else if (words[0] == "click" || words[0] == "type")
		{
			Text text = target == null ? null : target.GetComponent<Text>();
			if (target == null || words[0] == "type" && (text == null || words.Length < 3))
			{
				Console.WriteLine("no such object: " + line);
			}
			else if (words[0] == "click")
			{
				Engine.MouseDown(target);
			}
			else
			{
				text.text = words[2];
			}
		}
		else
		{
			Press(words[0], words.Length > 1 ? words[1] : null);
		}
		Frame();
	}

	// Runs a frame; when it loads another scene, runs frames until that scene has had its first Update, as Unity does before it is seen.
	static bool Frame()
	{
		bool loaded = false;
		while (Engine.Frame(FrameLength))
		{
			loaded = true;
		}
		return loaded;
	}

	/// <summary>
	/// Prints the current scene's name and every active object, with its text or its position.
	/// </summary>
	public static void Print()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			Text text = o.GetComponent<Text>();
			Console.WriteLine("  " + o.name + (text != null ? ": " + text.text : o.GetComponent<Collider2D>() != null ? " " + o.transform.position : ""));
		}
	}

	// Calls the public method of that name on a script of the current scene, with an int or float argument where it takes one.
	static void Press(string name, string arg)
	{
		foreach (MonoBehaviour script in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>()).Where(s => s != null))
		{
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method == null)
			{
				continue;
			}
			ParameterInfo[] parameters = method.GetParameters();
			Type type = parameters.Length == 1 ? parameters[0].ParameterType : null;
			float number = 0;
			bool numeric = (type == typeof(int) || type == typeof(float)) && arg != null
				&& float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
			if (parameters.Length == 0 ? arg != null : !numeric)
			{
				continue;
			}
			string button;
			if (Buttons.TryGetValue(name, out button) && !((GameObject)Field(script, button).GetValue(script)).activeInHierarchy)
			{
				Console.WriteLine("hidden: " + name);
				return;
			}
			object[] args = parameters.Length == 0 ? new object[0] : new[] { type == typeof(int) ? (object)(int)number : number };
			try { method.Invoke(script, args); }
			catch (TargetInvocationException e) { Engine.Log(e.InnerException); }
			return;
		}
		Console.WriteLine("unknown: " + (arg == null ? name : name + " " + arg));
	}

	static void MainMenu()
	{
		GameObject menuObject = new GameObject("MainMenuUI");
		MainMenuUI menu = menuObject.AddComponent<MainMenuUI>();
		// The starting supplies, as the inspector sets them.
		foreach (var (field, value) in new (string, object)[] {
			("PlayerFood", 40), ("PlayerAmmo", 25), ("PlayerMed", 6), ("PlayerFuel", 40), ("PlayerMaxHP", 100), ("PlayerJunk", 10),
			("PlayerCash", 300), ("PlayerHP", 100), ("PlayerXPN", 100), ("PlayerXP", 0), ("Day", 1), ("PlayerReputation", 0),
			("PlayerDef", 0), ("PlayerXPCount", 0), ("PlayerStr", 1f), ("PlayerAcc", 60) })
		{
			Field(menu, field).SetValue(menu, value);
		}
		// The name field sits on the new-game panel.
		GameObject newGameScreen = Child(menuObject, "NewGameScreen");
		Field(menu, "NewGameScreen").SetValue(menu, newGameScreen);
		Field(menu, "PlayerNameHolder").SetValue(menu, Child(newGameScreen, "PlayerNameHolder").AddComponent<Text>());
		Wire(menu);
	}

	static void Map()
	{
		GameObject manager = new GameObject("Manager") { tag = "Manager" };
		MapUI map = manager.AddComponent<MapUI>();
		manager.AddComponent<DailyCostUI>();
		GameObject player = new GameObject("Player");
		Player script = player.AddComponent<Player>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Collider2D>();
		Field(script, "MapUI").SetValue(script, manager);
		Field(map, "Player").SetValue(map, player);
		for (int i = 1; i <= 20; i++)
		{
			GameObject town = new GameObject("Town" + i);
			Town marker = town.AddComponent<Town>();
			town.AddComponent<Collider2D>();
			Field(marker, "MapUI").SetValue(marker, manager);
		}
		Status();
	}

	static void Screen<T>() where T : MonoBehaviour, new()
	{
		Wire(new GameObject(typeof(T).Name).AddComponent<T>());
		Status();
	}

	// The status overlay, with its texts beneath StatusSystem so that the Status button hides them.
	static void Status()
	{
		GameObject overlay = new GameObject("StatusUI");
		StatusUI status = overlay.AddComponent<StatusUI>();
		GameObject system = Child(overlay, "StatusSystem");
		Field(status, "StatusSystem").SetValue(status, system);
		Wire(status, system);
	}

	// Each serialized GameObject or Text field still empty gets an object of its own, named after the field, with a Text.
	static void Wire(MonoBehaviour script, GameObject parent = null)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			if (field.IsDefined(typeof(SerializeField), false) && field.GetValue(script) == null
				&& (field.FieldType == typeof(GameObject) || field.FieldType == typeof(Text)))
			{
				Text text = Child(parent ?? script.gameObject, field.Name).AddComponent<Text>();
				field.SetValue(script, field.FieldType == typeof(Text) ? (object)text : text.gameObject);
			}
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static FieldInfo Field(object script, string name)
	{
		return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
	}
}
