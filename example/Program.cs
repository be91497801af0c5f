using System;

namespace Example
{
    /// <summary>
    /// Starts the game and reads typed commands from standard input, one per line; at the end of input it quits the way
    /// Unity does.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Host.Boot();
            string line;
            while ((line = Console.ReadLine()) != null && Host.Execute(line.Trim(), Console.Out))
            {
            }

            Host.Quit();
            return 0;
        }
    }
}
