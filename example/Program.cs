// The start: dotnet run --project example -- SCENE, then one command a line on standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		var host = new Host(args.Length > 0 ? args[0] : "mainMenu");
		Console.Write(Host.Print());
		string line;
		while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Console.Write(host.Run(line));
		}
		if (UnityEngine.Engine.quit) Console.WriteLine("the program ends");
	}
}
