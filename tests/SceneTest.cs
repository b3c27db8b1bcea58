using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes through the program's own builders and plays them as the typed commands do.</summary>
public abstract class SceneTest
{
	protected readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(output);
		Program.RegisterScenes();
		Time.timeScale = 1;
	}

	/// <summary>Clears the saved values, sets the given ones, loads the scene and runs its first frame.</summary>
	protected static void Load(string scene, params (string key, int value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		Reload(scene);
	}

	/// <summary>Loads the scene again, keeping the saved values.</summary>
	protected static void Reload(string scene)
	{
		Engine.Load(scene);
		Engine.Frame(1f / 30);
	}

	protected static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	protected static bool Shown(string name) => Find(name) is GameObject o && o.activeInHierarchy;

	protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

	protected static float FillOf(string name) => Find(name).GetComponent<Image>().fillAmount;

	protected static int Pref(string key) => PlayerPrefs.GetInt(key);

	protected int Printed(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);
}
