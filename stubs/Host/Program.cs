// Stands in for the browser window that shows the game's page: draws the page, reads clicks
// "column row" from standard input, clicks each and draws the page again.
using System;
using BubbleBreakers;
using Silverlight;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Plugin plugin = new Plugin(typeof(App));
            plugin.Start();
            Console.Write(plugin.Draw());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 2 || !int.TryParse(words[0], out int column) || !int.TryParse(words[1], out int row))
                {
                    Console.Error.WriteLine("skipped \"" + line + "\": a click is two numbers, column row");
                    continue;
                }
                plugin.Click(column, row);
                Console.Write(plugin.Draw());
            }
            plugin.Close();
        }
    }
}
