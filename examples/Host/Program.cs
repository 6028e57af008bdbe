using System;

namespace Host
{
    /// <summary>
    /// Starts the game in its first scene and runs the commands typed on standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var host = new GameHost(Console.WriteLine);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null && host.Command(line))
            {
            }
        }
    }
}
