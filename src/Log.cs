using System;

/// <summary>
/// Log output: one line each.
/// </summary>
public class Log
{
	public static void Normal(string msg)
	{
		Console.WriteLine(msg);
	}

	public static void Error(string msg)
	{
		Console.Error.WriteLine("[Error] " + msg);
	}
}
