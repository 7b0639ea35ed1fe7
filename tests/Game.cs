using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Silverlight;
using Xunit;

// The plug-in, the application and the browser page are one per process, as in a browser.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BubbleBreakers.Tests
{
    /// <summary>
    /// The game started as the plug-in starts it, played with clicks on the drawn page's cells.
    /// </summary>
    class Game
    {
        public const int Blue = 0, Green = 1, Red = 2, Yellow = 3;

        public readonly Plugin Plugin = new Plugin(typeof(App));

        // The four brush instances that the board holds, by the indices above.
        public readonly SolidColorBrush[] Brushes;

        public Game()
        {
            Plugin.Start();
            SolidColorBrush[] brushes = Balls.Select(b => (SolidColorBrush)b.Foreground).ToArray();
            Brushes = new[] { Colors.Blue, Colors.Green, Colors.Red, Colors.Yellow }.Select(c => brushes.First(b => b.Color.Equals(c))).ToArray();
        }

        public Page Page
        {
            get { return (Page)Application.Current.RootVisual; }
        }

        // Every ball "i j" of the board.
        public IEnumerable<TextBlock> Balls
        {
            get { return Enumerable.Range(0, 400).Select(n => Ball(n / 20, n % 20)); }
        }

        public TextBlock Ball(int i, int j)
        {
            return (TextBlock)Page.FindName(i + " " + j);
        }

        public string Text(string name)
        {
            return ((TextBlock)Page.FindName(name)).Text;
        }

        // Repaints every ball "i j" with the brush of the colour index that colour gives.
        public void Fill(Func<int, int, int> colour)
        {
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    Ball(i, j).Foreground = Brushes[colour(i, j)];
                }
            }
        }

        // Blue and green alternate, with the given cells in red: one group with no other around it.
        public void FillWithRedGroup(params (int i, int j)[] cells)
        {
            Fill((i, j) => cells.Contains((i, j)) ? Red : (i + j) % 2);
        }

        public void Click(int i, int j)
        {
            Plugin.Click(12 + i, 5 + j);
        }

        public int Count(Color color)
        {
            return Balls.Count(b => ((SolidColorBrush)b.Foreground).Color.Equals(color));
        }
    }
}
