// Starts the game at its GameStart scene and plays it from commands read from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Commands: " + Host.Help);
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Host.Execute(line);
            if (output == null) break;
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
