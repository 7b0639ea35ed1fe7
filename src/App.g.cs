// What Silverlight's build generates from App.xaml, written by hand.
namespace BubbleBreakers
{
    public partial class App : System.Windows.Application
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/BubbleBreakers;component/App.xaml", System.UriKind.Relative));
        }
    }
}
