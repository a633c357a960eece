// Runs the game on a command script: `dotnet run --project example -- SCRIPT`, or the script on
// standard input.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        string script = args.Length > 0 ? File.ReadAllText(args[0]) : Console.In.ReadToEnd();
        Host.Start();
        Host.Run(script);
    }
}
