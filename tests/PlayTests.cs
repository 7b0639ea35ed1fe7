/*
 * Checks play through Game's clicks on balls. A click on a ball with a same-coloured neighbour
 * selects its whole group, turns it cyan, and shows its size in TxtTot and its projected points in
 * TxtProj; a second click on the selection clears it into TxtScore. Each board is painted so that
 * only the groups a test names exist, which makes every count exact. The theory pins the points
 * for each colour and for several group sizes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Xunit;

namespace BubbleBreakers.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// A red ball and its four neighbours, to show that a group spreads left, right, up and
        /// down.
        /// </summary>
        static readonly (int, int)[] Plus = { (5, 5), (4, 5), (6, 5), (5, 4), (5, 6) };

        [Fact]
        public void AClickSelectsTheWholeGroupThroughAllFourNeighbours()
        {
            Game game = new Game();
            // Around the plus, blue and green alternate by (i + j) % 2, so no other two neighbours
            // share a colour.
            game.FillWithRedGroup(Plus);

            game.Click(5, 5);

            foreach ((int i, int j) in Plus)
            {
                Assert.Equal(Colors.Cyan, ((SolidColorBrush)game.Ball(i, j).Foreground).Color);
            }
            // Five cyan balls in all: nothing beyond the plus joins the group.
            Assert.Equal(5, game.Count(Colors.Cyan));
            Assert.Equal("5", game.Text("TxtTot"));
            // Five red balls project 20 points, where a red pair projects 8.
            Assert.Equal("20", game.Text("TxtProj"));
        }

        [Fact]
        public void ALoneBallSelectsNothingAndASecondClickOnItDoesNothing()
        {
            Game game = new Game();
            game.FillWithRedGroup(Plus);
            game.Click(5, 5);

            // (10, 10) is blue because 20 is even, and it has no blue neighbour. The first click
            // drops the selected plus and selects nothing; the second finds nothing to clear.
            game.Click(10, 10);
            game.Click(10, 10);

            // No cyan left shows that the plus got its colours back.
            Assert.Equal(0, game.Count(Colors.Cyan));
            Assert.Equal("0", game.Text("TxtTot"));
            Assert.Equal("0", game.Text("TxtProj"));
            Assert.Equal("0", game.Text("TxtScore"));
            Assert.Equal(Visibility.Visible, game.Ball(10, 10).Visibility);
            // The same brush instance: the lone ball was never repainted.
            Assert.Same(game.Brushes[Game.Blue], game.Ball(10, 10).Foreground);
        }

        [Fact]
        public void AClickOutsideTheSelectionGivesItsColourBackAndSelectsTheNewGroup()
        {
            Game game = new Game();
            // A yellow pair at (10, 10) and (10, 11) stands apart from the red plus, and the rest
            // of the board alternates blue and green.
            game.Fill((i, j) => (i, j) == (10, 10) || (i, j) == (10, 11) ? Game.Yellow : Plus.Contains((i, j)) ? Game.Red : (i + j) % 2);
            game.Click(5, 5);

            game.Click(10, 11);

            foreach ((int i, int j) in Plus)
            {
                // The plus gets back the very brush instance it had, not just an equal colour.
                Assert.Same(game.Brushes[Game.Red], game.Ball(i, j).Foreground);
            }
            Assert.Equal(2, game.Count(Colors.Cyan));
            Assert.Equal(Colors.Cyan, ((SolidColorBrush)game.Ball(10, 10).Foreground).Color);
            Assert.Equal("2", game.Text("TxtTot"));
            // A yellow pair projects 6.
            Assert.Equal("6", game.Text("TxtProj"));
        }

        [Fact]
        public void ASecondClickClearsTheGroupForPointsAndTheBoardSettles()
        {
            Game game = new Game();
            // Blue fills column 10 and the bottom ball of column 11; columns 8 and 9 are alike ball for
            // ball, side by side in pairs; no other two neighbours match.
            game.Fill((i, j) => i == 10 || (i, j) == (11, 19) ? Game.Blue : ((i == 8 ? 9 : i) + 2 * j) % 4);
            // The brush instances before play, so that Assert.Same can follow each ball's colour
            // as the board moves.
            Brush[,] before = new Brush[20, 20];
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    before[i, j] = game.Ball(i, j).Foreground;
                }
            }

            // This selects 21 blue balls: the 20 of column 10 and (11, 19), which touches (10,
            // 19). Column 9's colours (9 + 2j) % 4 are odd, so none is blue, and column 11's are
            // odd too except its bottom ball.
            game.Click(10, 0);
            Assert.Equal("84", game.Text("TxtProj"));
            // A click on any ball of the selection clears it, not only on the ball clicked first.
            game.Click(10, 5);

            Assert.Equal("84", game.Text("TxtScore"));
            Assert.Equal("0", game.Text("TxtTot"));
            Assert.Equal("0", game.Text("TxtProj"));
            for (int j = 0; j < 20; j++)
            {
                // Column 11 fell by one; columns 0..9 closed up to the right over the empty column 10.
                Assert.Equal(j == 0 ? Visibility.Collapsed : Visibility.Visible, game.Ball(11, j).Visibility);
                if (j > 0)
                {
                    Assert.Same(before[11, j - 1], game.Ball(11, j).Foreground);
                }
                for (int i = 1; i <= 10; i++)
                {
                    Assert.Equal(Visibility.Visible, game.Ball(i, j).Visibility);
                    Assert.Same(before[i - 1, j], game.Ball(i, j).Foreground);
                }
                for (int i = 12; i < 20; i++)
                {
                    Assert.Same(before[i, j], game.Ball(i, j).Foreground);
                }
                // The emptied column 0 gets one new ball in its bottom cell.
                Assert.Equal(j == 19 ? Visibility.Visible : Visibility.Collapsed, game.Ball(0, j).Visibility);
            }
            Assert.Contains(game.Ball(0, 19).Foreground, game.Brushes);
            // Columns 8 and 9, now 9 and 10, still hold same-coloured pairs, so the game goes on.
            Assert.Equal(Visibility.Collapsed, ((UIElement)game.Page.FindName("GameOverPanel")).Visibility);
        }

        [Theory]
        [InlineData(Game.Blue, 2, 2)]
        [InlineData(Game.Green, 2, 4)]
        [InlineData(Game.Yellow, 2, 6)]
        [InlineData(Game.Red, 2, 8)]
        [InlineData(Game.Blue, 5, 5)]
        [InlineData(Game.Blue, 6, 6)]
        [InlineData(Game.Blue, 10, 20)]
        public void PointsAreColourWeightTimesSizeTimesSizeOverFiveAboveFive(int colour, int size, int points)
        {
            Game game = new Game();
            // Column 0 holds the group in its top size cells. Every other ball takes (colour + 1)
            // or (colour + 2) % 4, alternating by (i + j) % 2, so it never matches the group or
            // its own neighbours.
            game.Fill((i, j) => i == 0 && j < size ? colour : (colour + 1 + (i + j) % 2) % 4);

            // (0, 0) is the top ball of the group.
            game.Click(0, 0);

            Assert.Equal(size.ToString(), game.Text("TxtTot"));
            Assert.Equal(points.ToString(), game.Text("TxtProj"));
        }
    }
}
