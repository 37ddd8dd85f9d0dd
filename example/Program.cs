using System;

/// <summary>
/// The start: plays the engine's part for the game's scripts on the stand-in engine, driven by
/// commands on standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var runner = new Runner(Console.Out);
        runner.Run(Console.In);
    }
}
