/*
 * Sets up each test with the same starting state. It keeps the first-seen value of every writable
 * static field in the game assembly and writes those values back on every later start. It then
 * points Host at a save directory, seeds it with 0, registers the scenes and loads the starting
 * scene. The tests share this static state and Host, so the assembly attribute turns off parallel
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
	static Dictionary<FieldInfo, object> first_statics;

	/// <summary>
	/// With no dir, a new random temp directory is used, so nothing saved before is seen. Passing
	/// the directory of the current run instead keeps its saved data and acts as a restart of the
	/// game.
	/// </summary>
	public static void Start(string scene = "main_menu", string dir = null)
	{
		const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		if (first_statics == null) {
			first_statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GlobalData).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(flags))
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
						first_statics[f] = f.GetValue(null);
		} else {
			foreach (KeyValuePair<FieldInfo, object> kv in first_statics)
				kv.Key.SetValue(null, kv.Value);
		}
		if (dir == null)
			dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		Host.Reset(dir);
		Host.Seed(0);
		Scenes.Register();
		Host.LoadScene(scene);
	}
}
