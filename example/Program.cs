using System;

namespace WarGroupsHost
{
    /// <summary>Starts the game at its boot scene and plays the commands typed on standard input.</summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var session = new Session();
            Console.Write(session.Do(string.Empty));
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(session.Do(line));
            }
        }
    }
}
