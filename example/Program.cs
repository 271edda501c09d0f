using System;
using System.IO;

/// <summary>
/// The start: does what Unity does when it loads the app, then reads the user's commands from
/// standard input until its end. Arguments: ADDRESS [DATAFOLDER].
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: Example ADDRESS [DATAFOLDER]");
			return 2;
		}
		string data = args.Length > 1 ? args[1] : Directory.CreateTempSubdirectory("ar-app-").FullName;
		Directory.CreateDirectory(data);
		Host.Start(args[0], data, Scenes.First);
		UnityEngine.EngineHost.Frame(Host.FrameTime);
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Run(line, Console.Out);
		return 0;
	}
}
