// The console example plays the engine's part: it loads the menu and reads a player's commands
// from standard input, one a line (README.md lists them); a number argument seeds Random.
using System;
using System.Text;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Commands.Start(args.Length > 0 ? int.Parse(args[0]) : null);
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
    }
}
