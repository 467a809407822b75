// Plays the program through the example's commands from a fresh world and a seeded Random.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play(int seed = 1) { Quiet(() => Commands.Start(seed)); }

    // Runs the commands and returns what they printed.
    protected static string Run(params string[] commands) => Quiet(() => { foreach (string c in commands) Commands.Run(c); });

    protected static string Quiet(Action action)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    // The line that show prints for the object at path.
    protected static string Show(string path) => Run("show " + path).Split('\n')[0];

    protected static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;
}
