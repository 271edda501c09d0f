using System;
using System.IO;

/// <summary>
/// The start: does what Unity does when it loads the app, then reads the user's commands from
/// standard input until its end. Arguments: ADDRESS [DATAFOLDER [WIDTHxHEIGHT]], the device's
/// screen in portrait (1080x1920 by default).
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: Example ADDRESS [DATAFOLDER [WIDTHxHEIGHT]]");
			return 2;
		}
		string data = args.Length > 1 ? args[1] : Directory.CreateTempSubdirectory("ar-app-").FullName;
		Directory.CreateDirectory(data);
		string[] screen = (args.Length > 2 ? args[2] : "1080x1920").Split('x');
		Host.Start(args[0], data, Scenes.First, int.Parse(screen[0]), int.Parse(screen[1]));
		UnityEngine.EngineHost.Frame(Host.FrameTime);
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Run(line, Console.Out);
		return 0;
	}
}
