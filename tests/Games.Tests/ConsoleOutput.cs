using System;
using System.IO;

// What the console shows while an action runs: the engine stand-in prints sounds and errors there.
public static class ConsoleOutput
{
    public static string Of(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
