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
		ClearHandlerEvents();
		Application.logMessageReceived += OnLog;
		Host.Start(address, DataFolder, scene);
	}

	// The handler's static events outlive a scene; each scene subscribes anew.
	static void ClearHandlerEvents ()
	{
		foreach (string name in new[] { "OnLandscape", "OnPortrait" })
			typeof(orientationHandler).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>Scene 1 built again on a screen of that size and orientation.</summary>
	protected static void Reload (int width, int height, ScreenOrientation orientation)
	{
		Screen.width = width;
		Screen.height = height;
		Screen.orientation = orientation;
		ClearHandlerEvents();
		EngineHost.LoadScene(1);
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
