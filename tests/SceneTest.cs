using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test's scene: the engine reset, a fresh data folder and a portrait phone, the scene that
/// Scenes builds, driven through the host's commands.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();
	protected readonly List<string> Errors = new List<string>();
	protected readonly StringWriter Output = new StringWriter();
	protected readonly string DataFolder = Directory.CreateTempSubdirectory("ar-test-").FullName;

	protected SceneTest (string address = "http://127.0.0.1:1/app.json", int scene = 1)
	{
		EngineHost.Reset();
		// The handler's static events outlive a scene; each test's scene subscribes anew.
		foreach (string name in new[] { "OnLandscape", "OnPortrait" })
			typeof(orientationHandler).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Application.logMessageReceived += OnLog;
		Host.Start(address, DataFolder, scene);
	}

	void OnLog (string condition, string stackTrace, LogType type)
	{
		Log.Add(condition);
		if (type == LogType.Exception || type == LogType.Error)
			Errors.Add(condition);
	}

	protected void Run (string command)
	{
		Host.Run(command, Output);
	}

	protected static T Get<T> (string path)
	{
		return EngineHost.Find(path).GetComponent<T>();
	}

	public void Dispose ()
	{
		Application.logMessageReceived -= OnLog;
		EngineHost.Reset();
		Directory.Delete(DataFolder, true);
	}
}
