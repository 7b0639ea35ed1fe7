// Stands in for Silverlight's runtime: the System.Windows types that the game uses.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        /// <summary>
        /// Builds the component's tree from its XAML, "/Assembly;component/File.xaml", which the
        /// assembly embeds under its file name.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                Xaml.Apply(component, component, XElement.Load(stream));
            }
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class UIElement
    {
        // Canvas.Left, Canvas.Top and Canvas.ZIndex.
        internal double Left, Top;
        internal int ZIndex;

        public Visibility Visibility { get; set; }

        public UIElement Parent { get; internal set; }

        public event MouseButtonEventHandler MouseLeftButtonUp;

        internal virtual IEnumerable<UIElement> Items
        {
            get { return new UIElement[0]; }
        }

        internal void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            MouseLeftButtonUp?.Invoke(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public Cursor Cursor { get; set; }

        public event RoutedEventHandler Loaded;

        internal void OnLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Finds the named element anywhere in the tree that this element stands in.
        /// </summary>
        public object FindName(string name)
        {
            UIElement root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            // Names given twice are not rejected here: the first match in depth-first order from
            // the root wins, where Silverlight's XAML loading rejects a name that repeats in one
            // namescope.
            return Find(root, name);
        }

        static object Find(UIElement element, string name)
        {
            if (element is FrameworkElement named && named.Name == name)
            {
                return element;
            }
            foreach (UIElement item in element.Items)
            {
                object found = Find(item, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
