using System;

/// <summary>Starts the game and plays it by the commands typed or piped on standard input.</summary>
public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		string line;
		while (!host.ended && (line = Console.ReadLine()) != null)
			Console.Write(host.Execute(line));
	}
}
