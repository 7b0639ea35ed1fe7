// Stands in for Silverlight's runtime: colours, brushes and fonts, the dispatcher and the browser.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        internal static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return "#" + A.ToString("X2") + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
        }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
        public static Color Green { get { return Color.FromArgb(255, 0, 128, 0); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Yellow { get { return Color.FromArgb(255, 255, 255, 0); } }
        public static Color Cyan { get { return Color.FromArgb(255, 0, 255, 255); } }
    }

    // Brushes compare by reference.
    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    // The stand-in draws text in no font.
    public class FontFamily
    {
        public FontFamily(string familyName)
        {
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        // The plug-in runs the queue after the event in hand.
        internal readonly Queue<Action> Queue = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            Queue.Enqueue(a);
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();

        public static HtmlDocument Document { get; } = new HtmlDocument();
    }

    public class HtmlWindow
    {
        // The address that the page was asked to go to; the plug-in goes there after the event.
        internal Uri Requested;

        // No script runs here: the script goes to standard error, as a browser's console shows it.
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }

        public void Navigate(Uri navigateToUri)
        {
            Requested = navigateToUri;
        }
    }

    public class HtmlDocument
    {
        public Uri DocumentUri { get; internal set; }
    }
}
