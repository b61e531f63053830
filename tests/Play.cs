using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;

/// <summary>
/// A player at the device: boots the host with its own stored data and types the host's commands.
/// </summary>
public class Play {
	public readonly string Prefs;

	public Play(string prefs = null) {
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "bowling-" + Guid.NewGuid() + ".prefs");
		Host.Boot(Prefs);
	}

	public Play Do(params string[] commands) {
		foreach (string command in commands) {
			Host.Execute(command);
		}
		return this;
	}

	public string Show() {
		return Host.Show();
	}

	/// <summary>The names of the open screens, newest first.</summary>
	public string[] Screens() {
		return Show().Split('\n').Where(l => l.StartsWith("[")).Select(l => l.Trim('[', ']')).ToArray();
	}

	public int Count(string logged) {
		return Engine.Log.Count(l => l.Contains(logged));
	}

	public static T Find<T>(string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}
}
