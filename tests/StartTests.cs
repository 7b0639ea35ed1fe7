/*
 * Builds a Game and checks its opening state: the root visual is a Page, a 20 by 20 grid of
 * visible balls sits at 15-pixel steps, the balls use four colours, the score texts read "0", and
 * the game-over panel is collapsed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace BubbleBreakers.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsAFullBoardOfFourSharedBrushesAndZeroes()
        {
            Game game = new Game();

            Assert.IsType<Page>(Application.Current.RootVisual);
            HashSet<Brush> brushes = new HashSet<Brush>();
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    TextBlock ball = game.Ball(i, j);
                    Assert.Equal(Visibility.Visible, ball.Visibility);
                    // For example, ball (3, 5) must sit at left 225 and top 150.
                    Assert.Equal(180 + 15 * i, Canvas.GetLeft(ball));
                    Assert.Equal(75 + 15 * j, Canvas.GetTop(ball));
                    brushes.Add(ball.Foreground);
                }
            }
            Assert.Equal(new[] { Colors.Blue, Colors.Green, Colors.Red, Colors.Yellow }.Select(c => c.ToString()).OrderBy(c => c),
                brushes.Select(b => ((SolidColorBrush)b).Color.ToString()).OrderBy(c => c));
            Assert.Equal("0", game.Text("TxtScore"));
            Assert.Equal("0", game.Text("TxtTot"));
            Assert.Equal("0", game.Text("TxtProj"));
            Assert.Equal(Visibility.Collapsed, ((UIElement)game.Page.FindName("GameOverPanel")).Visibility);
        }
    }
}
