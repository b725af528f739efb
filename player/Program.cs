using System;

namespace Player
{
    /// <summary>
    /// Starts the game as the Unity player would, then runs the commands read from standard input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            GamePlayer.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                GamePlayer.Run(line);
            }
        }
    }
}
