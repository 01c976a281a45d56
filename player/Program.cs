// The player: starts the first scene (or the one named) and reads commands, one a line, from
// standard input until it ends or the game quits.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var session = new Session(Console.Out);
            session.Start(args.Length > 0 ? args[0] : Session.FirstScene);
            string line;
            while (!session.HasQuit && (line = Console.ReadLine()) != null)
                session.Run(line);
            return 0;
        }
    }
}
