/*
 * Plays whole games on the drawn page to check the end of a game, a restart from the page, an
 * exception thrown by a handler, and the second control's layout. Each test builds a Game, which
 * starts the plug-in, then paints the board through Fill and clicks ball (i, j) at drawn cell (12
 * + i, 5 + j). Results are read from named elements or from the drawn text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace BubbleBreakers.Tests
{
    public class EndTests
    {
        [Fact]
        public void AClearThatLeavesNoGroupShowsGameOverWithTheScore()
        {
            Game game = new Game();
            // Only the two blue balls at the bottom right touch one of their colour.
            game.Fill((i, j) => (i, j) == (19, 19) ? Game.Blue : (i + 2 * j) % 4);

            // The first click selects the pair (18, 19) and (19, 19) and the second clears it;
            // (18, 19) is blue too, since 18 + 2 * 19 = 56 is a multiple of 4.
            game.Click(19, 19);
            game.Click(19, 19);

            Assert.Equal(Visibility.Visible, ((UIElement)game.Page.FindName("GameOverPanel")).Visibility);
            Assert.Equal("2", game.Text("TxtTotPointsFin"));
            // With the ANSI colour codes stripped, each cell is one character, so an index in a
            // row is a cell column; the blank after 2 shows that the score is a single digit.
            string[] rows = Regex.Replace(game.Plugin.Draw(), "\x1b\\[[0-9;]*m", "").Split('\n');
            Assert.Equal("Game Over", rows[13].Substring(16, 9));
            Assert.Equal("2 ", rows[14].Substring(16, 2));
        }

        [Fact]
        public void TheGreyRectangleReloadsThePageForANewGame()
        {
            Game game = new Game();
            game.FillWithRedGroup((5, 5), (5, 6));
            game.Click(5, 5);
            game.Click(5, 5);
            // A red pair is worth 8 points, as in PlayTests.
            Assert.Equal("8", game.Text("TxtScore"));
            Application old = Application.Current;
            bool exited = false;
            old.Exit += (sender, e) => exited = true;

            // Cell column 1, row 17 lies left of the board. The plug-in restarts only when a click
            // asks the page to go to its own address, so Exit and a new Application.Current show
            // that this click did.
            game.Plugin.Click(1, 17);

            Assert.True(exited);
            Assert.NotSame(old, Application.Current);
            Assert.Equal("0", game.Text("TxtScore"));
            Assert.All(game.Balls, ball => Assert.Equal(Visibility.Visible, ball.Visibility));
        }

        [Fact]
        public void AnExceptionInAHandlerIsReportedToThePageAndTheGameGoesOn()
        {
            Game game = new Game();
            ((TextBlock)game.Page.FindName("TxtScore")).MouseLeftButtonUp += (sender, e) => throw new InvalidOperationException("broken handler");
            StringWriter console = new StringWriter();
            TextWriter error = Console.Error;
            Console.SetError(console);
            try
            {
                // Cell column 0, row 6 is drawn by TxtScore, and a TextBlock has no children, so
                // the click runs the throwing handler inside the plug-in's catch.
                game.Plugin.Click(0, 6);
            }
            finally
            {
                Console.SetError(error);
            }

            // The report reaches standard error as a script, which is where the stub's Eval writes
            // the code it is given.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application broken handler", console.ToString());
            game.FillWithRedGroup((5, 5), (5, 6));
            game.Click(5, 5);
            // The plug-in drops the app when its UnhandledException handler leaves Handled false,
            // and then ignores clicks, so a selection of 2 here shows that the game went on.
            Assert.Equal("2", game.Text("TxtTot"));
        }

        [Fact]
        public void SilverlightControl1LoadsAWhiteLayoutRoot()
        {
            SilverlightControl1 control = new SilverlightControl1();

            // LoadComponent makes the root element of the XAML the control's Content.
            Grid root = Assert.IsType<Grid>(control.Content);
            Assert.Equal("LayoutRoot", root.Name);
            Assert.Equal(Colors.White, ((SolidColorBrush)root.Background).Color);
        }
    }
}
