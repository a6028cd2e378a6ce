using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: "dotnet run --project example [-- Scene]" loads Menu, or the named scene, then
    /// takes one command a line on standard input until quit.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Game.Boot(args.Length > 0 ? args[0] : "Menu");
            string line;
            while (!Host.quitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "")
                    continue;
                Console.WriteLine("> " + line.Trim());
                if (!Game.Execute(line))
                    break;
            }
        }
    }
}
