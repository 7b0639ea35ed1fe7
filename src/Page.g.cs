// What Silverlight's build generates from Page.xaml, written by hand.
namespace BubbleBreakers
{
    public partial class Page : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Canvas c1;
        internal System.Windows.Controls.TextBlock TxtScore;
        internal System.Windows.Controls.TextBlock TxtTot;
        internal System.Windows.Controls.TextBlock TxtProj;
        internal System.Windows.Controls.StackPanel GameOverPanel;
        internal System.Windows.Controls.TextBlock TxtTotPointsFin;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/BubbleBreakers;component/Page.xaml", System.UriKind.Relative));
            this.c1 = ((System.Windows.Controls.Canvas)(this.FindName("c1")));
            this.TxtScore = ((System.Windows.Controls.TextBlock)(this.FindName("TxtScore")));
            this.TxtTot = ((System.Windows.Controls.TextBlock)(this.FindName("TxtTot")));
            this.TxtProj = ((System.Windows.Controls.TextBlock)(this.FindName("TxtProj")));
            this.GameOverPanel = ((System.Windows.Controls.StackPanel)(this.FindName("GameOverPanel")));
            this.TxtTotPointsFin = ((System.Windows.Controls.TextBlock)(this.FindName("TxtTotPointsFin")));
        }
    }
}
