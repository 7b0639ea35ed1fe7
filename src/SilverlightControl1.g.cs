// What Silverlight's build generates from SilverlightControl1.xaml, written by hand.
namespace BubbleBreakers
{
    public partial class SilverlightControl1 : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/BubbleBreakers;component/SilverlightControl1.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
