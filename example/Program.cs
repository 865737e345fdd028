using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: loads the main menu, then runs the typed commands from standard input until quit
    /// or the end of input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Start();
            var commands = new Commands(Console.Out);
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
                commands.Run(line);
        }
    }
}
