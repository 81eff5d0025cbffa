using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene on the saved settings given, as a fresh phone would.
static class Play
{
	public static Host Start(string scene, params (string key, int value)[] prefs)
	{
		PlayerPrefs.Reload();
		PlayerPrefs.DeleteAll();
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		return new Host(scene);
	}

	// Starts the race and waits for GO.
	public static Host Race(params (string key, int value)[] prefs)
	{
		Host host = Start("race", prefs);
		host.Run("wait 3.5");
		return host;
	}

	public static T Find<T>(string name) where T : Component { return Host.Lookup(name).GetComponent<T>(); }
	public static bool Shown(string name) { return GameObject.Find(name); }
	public static int Cars() { return Engine.Objects.Count(g => g.GetComponent<CarControl>()); }
	public static string[] Texts() { return GUI.controls.Select(c => c.text).ToArray(); }
}
