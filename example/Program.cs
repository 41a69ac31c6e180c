using System;
using System.Linq;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Starts the named scene, then runs one frame for each line of standard input and prints
        /// the scene's state after it.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !Game.Scenes.Any(s => s.name == args[0]))
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <Menu|Lobby|FlappyBird>");
                return 1;
            }
            Game.Start(args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine(Game.Step(line));
            }
            return 0;
        }
    }
}
