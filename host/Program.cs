// The player: does the engine's part for the game's scripts. It builds the first scene (Common, or
// a debug scene beside it), runs frames on game time and reads one command a line from stdin.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var player = new Player();
            player.Start(args.Length > 0 ? args[0] : null);
            Console.WriteLine("ready. commands: wait S | tap X Y | hold X Y S | click NAME | toggle NAME | type NAME TEXT | pause | resume | state | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                string output = player.Run(line);
                if (!string.IsNullOrEmpty(output))
                {
                    Console.WriteLine(output);
                }
                if (player.Quit)
                {
                    return 0;
                }
            }
            player.Run("quit");
            return 0;
        }
    }
}
