/*
 * Runs a game on a 20 by 20 grid of text glyphs placed on canvas c1, where groups of same-colour
 * cells are removed. Each cell is found by its name "column row", and its brush and visibility are
 * its only game state. A first click flood-fills the clicked cell's same-brush neighbours into
 * TbArr, paints them cyan and shows a projected score. A second click on that group adds the
 * score, collapses the group and settles the board. Settling drops cells down, packs columns to
 * the right, seeds empty columns and checks whether any group of two or more remains.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BubbleBreakers
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// Current group of same-brush cells: null means nothing is selected, and a one-entry list
        /// means the last click hit a lone cell.
        /// </summary>
        List<TextBlock> TbArr = null;
        /// <summary>
        /// Shared brushes, one per colour; cells hold these same instances, so reference equality
        /// of Foreground tells whether two cells share a colour.
        /// </summary>
        SolidColorBrush[] colors = new SolidColorBrush[4];
        /// <summary>
        /// Original brush of the selected group, kept so resetColors can repaint the group after it
        /// was turned cyan, and read by CalculateProj for the colour points.
        /// </summary>
        SolidColorBrush selectedColor = new SolidColorBrush();
        Random rand = new Random();
        int TotalScore = 0;
        /// <summary>
        /// Counts each column shift that shiftRight performs, across the whole game.
        /// </summary>
        int noofcols = 0;
        public Page()
        {            
            InitializeComponent();           
           

        }

       

        /// <summary>
        /// Fills colors, then places 400 cells, each holding one of those shared brush instances,
        /// so that brush-reference matching works from the start.
        /// </summary>
        private void createBubbles()
        {
          colors[0]= new SolidColorBrush(Colors.Blue);
            colors[1] = new SolidColorBrush(Colors.Green);
            colors[2] = new SolidColorBrush(Colors.Red);
            colors[3] = new SolidColorBrush(Colors.Yellow);
            // i is the column and j the row; a cell sits at 180 + 15i, 75 + 15j, so row 19 is the
            // bottom line of the board.
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    TextBlock b1 = new TextBlock();
                    b1.Text = "g";
                    b1.FontFamily = new FontFamily("bubble.ttf#bubble");
                    b1.FontSize = 18;
                    b1.Cursor = Cursors.Hand;
                    // NextDouble()*3 lies in [0,3), so rounding gives 0 to 3; indices 0 and 3 each
                    // cover half as wide a range as 1 and 2.
                    int rn = Convert.ToInt32(Math.Round(rand.NextDouble() * 3));
                    b1.Foreground = colors[rn];
                    b1.Width = 15;
                    b1.Height = 15;
                    b1.MouseLeftButtonUp += new MouseButtonEventHandler(b1_MouseLeftButtonUp);
                    Canvas.SetLeft(b1, 180 + (i * 15));
                    Canvas.SetTop(b1, 75 + (j * 15));
                    // The name "i j" is how every other method finds a cell through FindName and
                    // gets back its column and row with Split(' ').
                    b1.Name = i.ToString() + " " + j.ToString();

                    b1.Loaded += new RoutedEventHandler(b1_Loaded);

                    c1.Children.Add(b1);
                    
                    
                }
            }
            

        }

        void b1_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        // check neighbour bolls are available in same colours or not
        void b1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = (TextBlock)sender;
            // Three states: nothing selected; a click outside the current group starts a new
            // selection; a click inside a group of two or more commits it.
            if (TbArr == null)
            {
               // Always a new list, because CheckNeighbours skips any cell already in TbArr, and
               // the result always holds at least the clicked cell.
               TbArr=new List<TextBlock>(); 
                   CheckNeighbours(tb);
                
                    if (TbArr.Count > 1)
                    {
                        TxtTot.Text = TbArr.Count.ToString();
                        
                        // The brush is saved before highlightBubbles paints the group cyan,
                        // because CalculateProj reads its colour and resetColors restores it.
                        selectedColor = (SolidColorBrush)tb.Foreground;
                          
                         
                        highlightBubbles();

                        CalculateProj();                                             
                    }
                    else
                    {
                        // A lone cell still records its brush, so the next resetColors repaints
                        // this one-entry group with its own colour.
                        selectedColor = (SolidColorBrush)tb.Foreground;
                        TxtTot.Text = "0";
                        TxtProj.Text = "0"; 
                    }

                
            }

                // click bubble other than selected one
            else if (TbArr.Contains(tb) == false)
            {
                // Repaints the old group from selectedColor before TbArr is replaced; after the
                // replacement the old cells would be out of reach.
                resetColors();
                TbArr = new List<TextBlock>(); 
                CheckNeighbours(tb);

                if (TbArr.Count > 1)
                {
                    TxtTot.Text = TbArr.Count.ToString();
                    selectedColor = (SolidColorBrush)tb.Foreground;
                    highlightBubbles();
                    CalculateProj();
                
                }
                else
                {
                    selectedColor = (SolidColorBrush)tb.Foreground;
                    TxtTot.Text = "0";
                    TxtProj.Text = "0"; 
                }

            }
            else if (TbArr.Contains(tb) == true && TbArr.Count > 1)
            {
                // remove booles 
                // convert no of boll claculate bubble points
                // check column empty
                // shift bubbles
                CalculateTotalScore();
                
                // The points come from TxtProj, which CalculateProj filled when this group was
                // selected, so they are added before the group is removed.
                deleteBubbles();
                
            }
            else
            {
                // Do nothing as click bubble is OK, but number of bubbles is 1
            }
        }

        private void CalculateTotalScore()
        {
            // Parses the displayed projection, so the score added is the one shown, not one
            // recomputed from TbArr.
            TotalScore += Convert.ToInt32(this.TxtProj.Text);
            this.TxtScore.Text = TotalScore.ToString();
            TxtProj.Text = "0";
            TxtTot.Text = "0";
        }

        private void CalculateProj()
        {
            int score = 0;
            int color = 0;

            Color cc1 = this.selectedColor.Color;
            // ARGB strings map to points: blue 1, green 2, yellow 3, red 4; any other colour
            // leaves color at 0, so the score is 0.
            switch (cc1.ToString())
		{
		case "#FF0000FF":
                color=1;
                		 break;
		case "#FF008000":
                color=2;
                		 break;
		case "#FFFFFF00":
                color=3;
                		 break;
		case "#FFFF0000":
                color=4;
                		 break;
		}

            // Groups over 5 get a multiplier of Count/5 by integer division: 7 cells give 1, 10
            // give 2, 14 give 2, 15 give 3.
            int multiple=1;
            if(TbArr.Count>5)
            {
                multiple=(TbArr.Count/5);
            }
            
            // Example: 12 red cells give multiple 2 and score 4 * 12 * 2 = 96; 5 blue cells give 1
            // * 5 * 1 = 5.
            score = color * TbArr.Count*(multiple);
            this.TxtProj.Text = score.ToString(); 
            
        }

        private void resetColors()
        {
            // Every cell gets back the shared brush saved at selection, which restores the brush
            // identity that later matching depends on.
            foreach (TextBlock item in TbArr)
            {
                item.Foreground = selectedColor;
            }
        }

        private void highlightBubbles()
        {
            foreach (TextBlock item in TbArr)
            {
                // Each cell gets its own new cyan brush; since CheckNeighbours compares brush
                // references, highlighted cells match nothing until resetColors restores them.
                item.Foreground = new SolidColorBrush(Colors.Cyan);
            }
        }

        /// <summary>
        /// Clears the group and then settles the board in order: drop down, close empty columns,
        /// refill the bottom cell of each column, and test for game over.
        /// </summary>
        private void deleteBubbles()
        {            
            foreach (TextBlock item in TbArr)
            {
                // Collapsing is the removal: cells stay on the canvas, hidden, and are later
                // reused by copying brush and visibility into them.
                item.Visibility = Visibility.Collapsed;

                string[] data = item.Name.Split(' ');
                int column = Convert.ToInt32(data[0]);
                int row = Convert.ToInt32(data[1]);
            }

            TbArr = null;
            selectedColor = new SolidColorBrush();

            // Order matters: shiftRight and InsertNewBubbles treat a collapsed bottom cell as an
            // empty column, which holds only after formatBoard has packed cells down.
            formatBoard();
            shiftRight();
            InsertNewBubbles();
            bool endgame=ChkIsGameOver();
            if (endgame == true)
            {
                this.GameOverPanel.Visibility = Visibility.Visible;
                TxtTotPointsFin.Text = this.TxtScore.Text;
            }
            // ChkIsGameOver leaves its last scanned group in TbArr, so it is cleared again;
            // otherwise the next click could be taken as a click on that group and commit it.
            TbArr = null;
            selectedColor = new SolidColorBrush();
        }

        /// <summary>
        /// After formatBoard and shiftRight, a collapsed bottom cell means the whole column is
        /// empty, so each such column gets one visible cell of random colour at row 19.
        /// </summary>
        private void InsertNewBubbles()
        {
            for (int i = 0; i < 20; i++)
            {               
                    TextBlock t1 = (TextBlock)c1.FindName(i.ToString() + " " + "19");

                    if (t1.Visibility == Visibility.Collapsed)
                    {
                        int rn = Convert.ToInt32(Math.Round(rand.NextDouble() * 3));
                        t1.Foreground = colors[rn];
                        t1.Visibility = Visibility.Visible;
                    }
                
            }
        }

        /// <summary>
        /// Flood-fills from each visible cell in column order and returns false at the first group
        /// of two or more; it returns true only after every visible cell formed a group of one.
        /// Each start overwrites TbArr.
        /// </summary>
        private bool ChkIsGameOver()
        {
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    TextBlock t1 = (TextBlock)c1.FindName(i.ToString() + " " + j.ToString());
                    if (t1.Visibility == Visibility.Visible)
                    {
                      // A new list per start cell, because with a reused list CheckNeighbours
                      // would skip cells found from an earlier start.
                      TbArr = new List<TextBlock>();
                                           
                    CheckNeighbours(t1);
                
                    if (TbArr.Count > 1)
                    {
                        // if found one return that game not ended 
                        return false;
                    }
                    
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Closes empty columns by moving everything to their left one step right, so filled
        /// columns end packed against the right edge; it recurses until no empty column has a
        /// filled one directly to its left.
        /// </summary>
        private void shiftRight()
        {           
            // columns from 19 to 1
            for (int i = 19; i > 0; i--)
            {
                // get textblock in current column, last row
                TextBlock t1 = (TextBlock)c1.FindName(i.ToString() + " " + "19");

                // if collapsed need shifting start
                if (t1.Visibility == Visibility.Collapsed)
                {
                    noofcols++;
                    // shift each column right

                    // x-> zero based; column position 
                    for (int x = i; x > 0; x--)
                    {
                        // y -> zero based; row position
                        for (int y = 19; y >= 0; y--)
                        {
                            // shifting one by one
                            //  every row
                            TextBlock t2 = (TextBlock)c1.FindName(x.ToString() + " " + y.ToString());
                            // x runs from the empty column i down to 1, each cell taking
                            // visibility and brush from the cell on its left, so column 1 ends as
                            // a copy of column 0.
                            TextBlock t22 = (TextBlock)c1.FindName((x-1).ToString() + " " + y.ToString());
                            
                            if (t22 != null && t2 !=null)
                            {
                                // copy visibility
                                t2.Visibility = t22.Visibility;
                                t2.Foreground = t22.Foreground;
                            }
                        }
                    }

                    // all rows shift 1 step

                    // check 1st column empty
                    for(int k=1;k<=1;k++)
                    {
                        // This loop runs only for k = 1, comparing column 1 with column 0 row by
                        // row.
                        bool boolempty=false;
                        for (int j = 0; j <= 19; j++)
                        {                                      
                            // check from row 1 to row 19                       
                                TextBlock t2 = (TextBlock)c1.FindName(k.ToString() + " " + j.ToString());
                                TextBlock t22 = (TextBlock)c1.FindName((k - 1).ToString() + " " + j.ToString());

                                // Brush identity and visibility must both match for every cell
                                // before index 0, the copy that the shift leaves behind, is
                                // collapsed; other alike neighbours are real balls.
                                if (t2.Foreground == t22.Foreground && t2.Visibility == t22.Visibility)
                                {
                                    boolempty = true;
                                }
                                else
                                {
                                    boolempty = false;
                                    break;
                                }
                            
                            
                        }
                        // When all 20 rows matched, column 0 is collapsed, so the shifted content
                        // is not shown in both columns.
                        if (boolempty == true)
                        {
                             for (int j = 0; j <= 19; j++)
                             {
                                 TextBlock t2 = (TextBlock)c1.FindName((k - 1).ToString() + " " + j.ToString());
                                 t2.Visibility = Visibility.Collapsed;
                             }
                        }
                    }
                }
            }

            // recall shift right while an empty column has a filled one on its left
            bool boolrecall = false;
            // One pass can leave gaps: with columns 5 and 6 empty and 4 filled, the shift at i = 6
            // moves empty column 5 into 6, so column 6 stays empty next to a now-filled column 5
            // and this scan triggers another pass.
            for (int i = 19; i > 0; i--)
            {
                // get textblock in current column, last row
                TextBlock t1 = (TextBlock)c1.FindName(i.ToString() + " " + "19");
                TextBlock t2 = (TextBlock)c1.FindName((i-1).ToString() + " " + "19");

                // t2 is the bottom cell of the column to the left; an empty column beside a filled
                // one means packing is not finished.
                if(t1.Visibility == Visibility.Collapsed  && t2.Visibility == Visibility.Visible)
                {
                    boolrecall = true;
                    break;
                }
            }
            
            if(boolrecall == true)
            {
                shiftRight();
            }
                

        }

        /// <summary>
        /// Gravity for each column: rows are scanned from bottom 19 to top 0, and each collapsed
        /// cell takes the brush of the nearest visible cell above it, which is then collapsed.
        /// Example: visible cells only at rows 10 and 12 end at rows 18 and 19, in the same order.
        /// </summary>
        private void formatBoard()
        {
            
            for (int i = 0; i <= 19; i++)
            {
                for (int j = 19; j >= 0; j--)
                {
                    TextBlock t1 = (TextBlock)c1.FindName(i.ToString() + " " + j.ToString());                    
                    if (t1.Visibility == Visibility.Collapsed)
                    {
                        string[] tempsplit = t1.Name.Split(' ');
                        int row = Convert.ToInt32(tempsplit[1]);
                        int column = Convert.ToInt32(tempsplit[0]);

                        // k starts at row, the collapsed cell itself, which the collapsed test
                        // skips, and then walks upward toward row 0.
                        for (int k = row; k >= 0; k--)
                        {
                            TextBlock t2 = (TextBlock)c1.FindName(column.ToString() + " " + k.ToString());
                            if (t2.Visibility == Visibility.Collapsed)
                            {
                                 
                            }
                            else
                            {
                                // move visible to this one
                                t1.Foreground = t2.Foreground;
                                t1.Visibility = Visibility.Visible;
                                t2.Visibility = Visibility.Collapsed;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies brushes down column txx: from row txy up to row 1, each cell takes the brush of
        /// the cell above it, and visibility is left unchanged; at row 0 the name with row -1 finds
        /// no element, so nothing changes there.
        /// </summary>
        private void deleteById(int txx, int txy)
        {
            TextBlock tl = null;
            TextBlock tl2 = null;

            for (int i = txy; i >= 0; i--)
            {
                tl = (TextBlock)c1.FindName(txx.ToString() + " "+i.ToString());
                tl2 = (TextBlock)c1.FindName(txx.ToString() +" "+ (i - 1).ToString());

                if (tl != null && tl2 != null)
                {
                    tl.Foreground = tl2.Foreground;
                }
            }
        }

        /// <summary>
        /// Recursive flood fill over the four adjacent cells. A neighbour joins TbArr when it is on
        /// the canvas, is visible and holds the very same brush instance as t. It is added before
        /// recursing, so the Contains check stops revisits. t itself is added last if it is
        /// missing, and recursion depth can reach the group size, up to 400.
        /// </summary>
        private void CheckNeighbours(TextBlock t)
        {
            //find below
            string[] data = t.Name.Split(' ');
            int column = Convert.ToInt32(data[0]);
            int row = Convert.ToInt32(data[1]);            
            TextBlock neighbour = (TextBlock)c1.FindName(column.ToString() + " " + (row + 1).ToString());
            // Names past the grid edge, such as row 20 or column -1, find no canvas child, so edge
            // cells only look inward.
            if (c1.Children.Contains(neighbour))
            {
                if (t.Foreground == neighbour.Foreground)
                {                    
                    // For 4 directions of a bubble
                    if (TbArr.Contains(neighbour) == false)
                    {
                        if (neighbour.Visibility != Visibility.Collapsed)
                        {
                            TbArr.Add(neighbour);
                            CheckNeighbours(neighbour);
                        }
                    }
                }
                
            }
            neighbour = (TextBlock)c1.FindName(column.ToString() + " " + (row - 1).ToString());
            if (c1.Children.Contains(neighbour))
            {
                if (t.Foreground == neighbour.Foreground)
                {
                    // For 4 directions of a bubble
                    if (TbArr.Contains(neighbour) == false)
                    {
                        if (neighbour.Visibility != Visibility.Collapsed)
                        {
                            TbArr.Add(neighbour);
                            CheckNeighbours(neighbour);
                        }
                    }
                }

            }
            neighbour = (TextBlock)c1.FindName((column + 1).ToString() + " " + row.ToString());
            if (c1.Children.Contains(neighbour))
            {
                if (t.Foreground == neighbour.Foreground)
                {
                    // For 4 directions of a bubble
                    if (TbArr.Contains(neighbour) == false)
                    {
                        if (neighbour.Visibility != Visibility.Collapsed)
                        {
                            TbArr.Add(neighbour);
                            CheckNeighbours(neighbour);
                        }
                    }
                }

            }
            neighbour = (TextBlock)c1.FindName((column - 1).ToString() + " " + row.ToString());
            if (c1.Children.Contains(neighbour))
            {
                if (t.Foreground == neighbour.Foreground)
                {
                    // For 4 directions of a bubble
                    if (TbArr.Contains(neighbour) == false)
                    {
                        if (neighbour.Visibility != Visibility.Collapsed)
                        {
                            TbArr.Add(neighbour);
                            CheckNeighbours(neighbour);
                        }
                    }
                }

            }
            if (TbArr.Contains(t) == false)
            {
                TbArr.Add(t);
            }

        }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // The board is built when the control loads; colors gets its brushes only here, and
        // InsertNewBubbles reuses them later.
        createBubbles();
    }

    private void Canvas_Loaded(object sender, RoutedEventArgs e)
    {

    }

    /// <summary>
    /// Navigating to the current page's own address reloads it, so the board and score start over.
    /// </summary>
    private void Rectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        // demo refresh
        HtmlPage.Window.Navigate(HtmlPage.Document.DocumentUri);
    }

    }
}
