using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's nine scenes by build index, built as the engine scenes would hold them. Engine scenes
/// are not written here: each scene is the objects its scripts need, with the art and sounds as
/// blank placeholders named after the fields that hold them. The camera shows x from -20 to 20
/// and y from -15 to 15 on the 1024 by 768 screen.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register(0, () => Menu<MainMenuController>());
		Engine.Register(1, () => Menu<MainMenu2Controller>());
		Engine.Register(2, Round<ClassicGeneratorController>);
		Engine.Register(3, () => Menu<GameOverController>().gameObject.AddComponent<AudioSource>());
		Engine.Register(4, Round<ArcadeGeneratorController>);
		Engine.Register(5, Round<NinjaGeneratorController>);
		Engine.Register(6, Round<SliceGeneratorController>);
		Engine.Register(7, () => Menu<HighScoresController>());
		Engine.Register(8, () => Menu<PlayerHighScoresController>());
	}

	static Camera Camera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		Camera view = camera.AddComponent<Camera>();
		view.orthographicSize = 15;
		return view;
	}

	static T Menu<T>() where T : MonoBehaviour, new()
	{
		Camera();
		return Wire(new GameObject(typeof(T).Name).AddComponent<T>());
	}

	/// <summary>A round: the blade, the bottom and side lines, and the generator with its prefabs.</summary>
	static void Round<T>() where T : MonoBehaviour, new()
	{
		Camera camera = Camera();
		GameObject blade = Solid(new GameObject("Blade"), "Player", new Vector3(0, 0, 11), new Vector3(1, 1, 1));
		blade.AddComponent<Rigidbody>().isKinematic = true;
		blade.AddComponent<AudioSource>();
		Wire(blade.AddComponent<MouseController>(), ("myCamera", camera));
		GameObject line = Solid(new GameObject("Line"), "Line", new Vector3(0, -14.5f, 5), new Vector3(40, 1, 2));
		line.AddComponent<AudioSource>();
		Wire(line.AddComponent<LineController>());
		Solid(new GameObject("LineLeft"), "LineLeft", new Vector3(-20, 0, 5), new Vector3(1, 30, 2)).AddComponent<Line2and3Controller>();
		Solid(new GameObject("LineRight"), "LineRight", new Vector3(20, 0, 5), new Vector3(1, 30, 2)).AddComponent<Line2and3Controller>();
		GameObject generator = new GameObject("Generator");
		generator.AddComponent<GUIText>();
		generator.AddComponent<AudioSource>();
		GameObject splashBlue = Splash("splashBlue");
		Wire(generator.AddComponent<T>(),
			("pineapple", Thrown<PineappleController>("pineapple", "Pineapple", ("pineappleS", Piece<FruitSlicedController>("pineappleS")),
				("splashOrange", Splash("splashOrange")), ("splashBlue", splashBlue))),
			("apple", Thrown<AppleController>("apple", "Apple", ("appleS", Piece<AppleSlicedPrefab>("appleS")),
				("splashPeach", Splash("splashPeach")), ("splashBlue", splashBlue))),
			("lemon", Thrown<LemonController>("lemon", "Lemon", ("lemonS", Piece<FruitSlicedController>("lemonS")),
				("splashGreen", Splash("splashGreen")), ("splashBlue", splashBlue))),
			("bomb", Thrown<BombController>("bomb", "Bomb")));
	}

	static GameObject Solid(GameObject thing, string tag, Vector3 position, Vector3 size)
	{
		thing.tag = tag;
		thing.transform.position = position;
		thing.AddComponent<Collider>().size = size;
		return thing;
	}

	/// <summary>A fruit or bomb prefab: it waits kinematic until a generator pushes it.</summary>
	static GameObject Thrown<T>(string name, string tag, params (string, object)[] fields) where T : MonoBehaviour, new()
	{
		GameObject thrown = Solid(Engine.Prefab(name), tag, new Vector3(0, 0, 0), new Vector3(2, 2, 2));
		thrown.AddComponent<Rigidbody>().isKinematic = true;
		thrown.AddComponent<Renderer>();
		thrown.AddComponent<AudioSource>();
		Wire(thrown.AddComponent<T>(), fields);
		return thrown;
	}

	/// <summary>A sliced fruit's pieces, which fall out of view.</summary>
	static GameObject Piece<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject piece = Engine.Prefab(name);
		piece.AddComponent<Renderer>();
		piece.AddComponent<Rigidbody>();
		piece.AddComponent<AudioSource>();
		Wire(piece.AddComponent<T>());
		return piece;
	}

	static GameObject Splash(string name)
	{
		GameObject splash = Engine.Prefab(name);
		splash.AddComponent<Renderer>();
		splash.AddComponent<SplashController>();
		return splash;
	}

	/// <summary>Sets the behaviour's fields by name, as a scene file does, and gives each sound field
	/// a blank clip named after it.</summary>
	static T Wire<T>(T behaviour, params (string name, object value)[] fields) where T : MonoBehaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		foreach ((string name, object value) in fields)
			values[name] = value;
		foreach (FieldInfo field in behaviour.GetType().GetFields())
			if (values.TryGetValue(field.Name, out object value))
				field.SetValue(behaviour, value);
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(behaviour, new AudioClip { name = field.Name });
		return behaviour;
	}
}
