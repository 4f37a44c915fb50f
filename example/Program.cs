// Starts the game in the console host: reads one command a line and prints the screen after each.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.filePath = "playerprefs.txt";
		Host.Start();
		Console.Write(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			bool running;
			try
			{
				running = Host.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
				running = true;
			}
			Console.Write(Host.Screen());
			if (!running)
				break;
		}
	}
}
