// The host's part, as the Unity editor's scenes and a player's taps would play it: one builder per
// scene creates its objects and fills the scripts' public fields, and typed commands drive frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// A frame is a thirtieth of a second, and Run counts its frames in this unit.
	/// </summary>
	const float frame = 1f / 30;
	static readonly Type[] named = { typeof(Text), typeof(Image), typeof(Button), typeof(RectTransform), typeof(AudioSource), typeof(Light) };
	/// <summary>
	/// Fields with these names get inactive objects, so those buttons stay hidden until a script
	/// shows them.
	/// </summary>
	static readonly string[] hidden = { "game_button", "button_wheel_back", "button_wheel_next" };
	/// <summary>Made once for the run, so that paint bought in the garage carries into the race.</summary>
	static readonly Material[] carMaterials = Enumerable.Range(1, 7).Select(i => new Material { name = "car_" + i }).ToArray();

	public static void Main()
	{
		// Invariant culture makes 0.5 parse and print with a dot on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		RegisterScenes();
		Engine.Load("menu");
		string line;
		// The loop ends on Application.Quit, at the end of input or on a trimmed quit line; a
		// command that throws, such as one missing a word, prints its message and the loop goes
		// on.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	public static void RegisterScenes()
	{
		Scene("menu", () =>
		{
			var o = new GameObject("menu");
			Fill(o.AddComponent<menu>());
			Fill(o.AddComponent<like_game>());
		});
		Scene("garage", Garage);
		Scene("map_1", () => Map(1));
		Scene("map_2", () => Map(2));
	}

	/// <summary>
	/// Every load prints a scene line before building, which is how tests count loads.
	/// </summary>
	static void Scene(string name, Action build) => Engine.scenes[name] = () =>
	{
		Console.WriteLine("scene: " + name);
		build();
	};

	public static void Command(string line)
	{
		// A blank line leaves no words, so FirstOrDefault gives null and nothing happens.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
		case null:
			break;
		case "tap":
			// Later words become boxed int arguments: tap select_map 2 calls select_map(2).
			Tap(words[1], words.Skip(2).Select(word => (object)int.Parse(word)).ToArray());
			break;
		case "run":
			Run(Number(words[1]));
			break;
		case "speed":
			Player().GetComponent<VehicleControl>().speed = Number(words[1]);
			break;
		case "lane":
			var player = Player().transform;
			player.position = new Vector3(player.position.x, player.position.y, Number(words[1]));
			break;
		case "pref":
			PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
			break;
		case "prefs":
			foreach (var pair in PlayerPrefs.values)
				Console.WriteLine(pair.Key + " = " + pair.Value);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("commands: tap METHOD [NUMBER], run SECONDS, speed KMH, lane Z, pref KEY VALUE, prefs, show, quit");
			break;
		}
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>Calls the public method on the first active behaviour that has it, as a button would, and runs one frame.</summary>
	public static void Tap(string method, params object[] arguments)
	{
		// Objects are searched in creation order and components in add order, so the earliest
		// behaviour with a public method of that name wins; an overloaded name makes GetMethod
		// throw.
		var behaviour = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
			.OfType<MonoBehaviour>().FirstOrDefault(b => b.enabled && b.GetType().GetMethod(method) != null);
		// DoNotWrapExceptions lets the script's own exception message reach Main.
		if (behaviour == null)
			Console.WriteLine("nothing to tap: " + method);
		else
			behaviour.GetType().GetMethod(method).Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		// The frame runs even when nothing was tapped, so a LoadLevel that the method asked for
		// takes effect before the next command.
		Engine.Frame(frame);
	}

	public static void Run(float seconds)
	{
		// The count is rounded to the nearest frame: 0.1 seconds runs 3 frames, and 1 second runs
		// 30.
		for (int i = 0; i < Math.Round(seconds / frame); i++)
			Engine.Frame(frame);
	}

	/// <summary>
	/// Map tags the player; with no active one, as in the menu or garage, this throws.
	/// </summary>
	public static GameObject Player() => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "Player")
		?? throw new InvalidOperationException("no player car in this scene");

	static void Show()
	{
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			string line = o.name;
			// Text comes before fill, and fill before position, so buttons and UI rects print only
			// their name.
			if (o.GetComponent<Text>() is Text label)
				line += ": " + label.text.Replace("\n", " ");
			else if (o.GetComponent<Image>() is Image image)
				line += ": fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
			else if (o.GetComponent<Button>() == null && o.GetComponent<RectTransform>() == null)
				line += " at " + o.transform.position;
			if (o.renderer is Renderer renderer)
				line += " color " + renderer.material.color + (renderer.material.mainTexture ? " texture " + renderer.material.mainTexture.name : "");
			Console.WriteLine(line);
		}
	}

	/// <summary>Gives each empty Text, Image, Button, RectTransform, AudioSource and Light field an object named after it.</summary>
	static T Fill<T>(T behaviour) where T : MonoBehaviour
	{
		foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (named.Contains(field.FieldType) && field.GetValue(behaviour) == null)
			{
				// The object takes the field's name, which Show prints and which the tests use to
				// look objects up.
				var o = new GameObject(field.Name);
				field.SetValue(behaviour, o.AddComponent(field.FieldType));
				// RectTransform objects and names in hidden start inactive, and all others start
				// active.
				o.SetActive(field.FieldType != typeof(RectTransform) && !hidden.Contains(field.Name));
			}
		return behaviour;
	}

	static void Garage()
	{
		var g = new GameObject("garage").AddComponent<garage>();
		g.cars = carMaterials.Select((material, i) =>
		{
			var car = new GameObject("Car_" + (i + 1));
			car.AddComponent<Renderer>().material = material;
			return car;
		}).ToArray();
		// Six inactive wheel sets are parented to an inactive part, so a set is shown only when
		// both it and the part are active.
		g.wheel_part = g.cars.Select(car =>
		{
			var part = new GameObject(car.name + "_wheels");
			part.AddComponent<wheels>().wheel_car = Enumerable.Range(0, 6).Select(w =>
			{
				var set = new GameObject(car.name + "_wheel_set_" + w);
				set.transform.parent = part.transform;
				set.SetActive(false);
				return set;
			}).ToArray();
			part.SetActive(false);
			return part;
		}).ToArray();
		g.car_color = new[] { Color.white, Color.red, Color.yellow, new Color(0, 0, 1) };
		// This is the same array as the cars' renderers, so garage paint changes the materials
		// that Map gives the race car.
		g.car_materil = carMaterials;
		Fill(g);
	}

	static void Map(int id_map)
	{
		float[] lane_z = { -33, -36, -43, -46, -33, -36 };
		var lines = lane_z.Select((z, i) =>
		{
			var line = Place(new GameObject("line_" + (i + 1)), 0, z);
			var path = line.AddComponent<iTweenPath>();
			path.pathName = "move_line_" + (i % 4 + 1);
			path.nodes.Add(new Vector3(i < 4 ? -50 : 3900, 0, z));
			path.nodes.Add(new Vector3(i < 4 ? 3900 : -50, 0, z));
			// Only line_3 and line_4 start active, and GetPath finds only active paths, so of two
			// lines sharing a name the active one answers.
			line.SetActive(i == 2 || i == 3);
			return line;
		}).ToArray();
		var traffic = Enumerable.Range(1, 14).Select(i =>
		{
			var car = Solid(new GameObject("car_trafic_" + i));
			car.tag = "car_trafic";
			car.AddComponent<move_car_trafic>();
			car.SetActive(false);
			return car;
		}).ToArray();

		// The index is 0 when never saved; it indexes both controls and carMaterials, so a value
		// outside 0..6 makes the build throw.
		int id_car = PlayerPrefs.GetInt("id_car");
		var controls = Enumerable.Range(1, 7).Select(i => new GameObject("Car_" + i).AddComponent<VehicleControl>()).ToArray();
		var player = controls[id_car].gameObject;
		foreach (var control in controls)
			control.gameObject.SetActive(control.gameObject == player);
		player.tag = "Player";
		Place(Solid(player), 0, -43);
		player.AddComponent<Renderer>().material = carMaterials[id_car];
		var gui = Fill(player.AddComponent<GUI_element>());
		gui.id_map = id_map;
		gui.script_control = controls;
		Fill(player.AddComponent<add_point>()).script_control = controls[id_car];
		var sparks = new GameObject("sparks");
		sparks.AddComponent<dest_obj>();
		sparks.SetActive(false);
		player.AddComponent<clash>().sparks = sparks;

		var wheel = new GameObject("wheel");
		wheel.AddComponent<Renderer>().material = new Material { name = "wheel" };
		wheel.AddComponent<select_texture_wheel>().wheel_texture = Enumerable.Range(0, 6).Select(w => new Texture { name = "wheel_" + w }).ToArray();

		var spawner = Fill(new GameObject("spawner").AddComponent<spawn_trafic>());
		spawner.distance = gui;
		spawner.car_trafic = traffic;
		spawner.line = lines;
		spawner.color_daytime = new Color(0.8f, 0.8f, 0.8f);
		spawner.color_highytime = new Color(0.1f, 0.1f, 0.2f);
		spawner.day = new Material { name = "day" };
		spawner.hight = new Material { name = "hight" };

		// The trigger sits at x 3860, short of the lanes' 3900 end; its exit is at x 0, z -39.5.
		Gate("teleport", 3860).AddComponent<teleport>().teleport_exit = Place(new GameObject("teleport_exit"), 0, -39.5f);
		Gate("clear_car_trafic", -20).tag = "clear_car_trafic";
	}

	static GameObject Place(GameObject o, float x, float z)
	{
		// last matches position, so physics measures zero velocity in the first frame instead of a
		// jump from the origin.
		o.transform.position = o.transform.last = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>A car's box: collider, rigidbody and size.</summary>
	static GameObject Solid(GameObject car)
	{
		car.AddComponent<Collider>();
		car.AddComponent<Rigidbody>();
		// The physics box is the scale itself: a car at z -43 spans z -44.2 to -41.8.
		car.transform.localScale = new Vector3(4.5f, 1.5f, 2.4f);
		return car;
	}

	/// <summary>A trigger across all lanes at x.</summary>
	static GameObject Gate(string name, float x)
	{
		var gate = Place(new GameObject(name), x, -39.5f);
		// The gate spans z -49.5 to -29.5, across every lane from -33 to -46.
		gate.transform.localScale = new Vector3(1, 10, 20);
		gate.AddComponent<Collider>().isTrigger = true;
		return gate;
	}
}
