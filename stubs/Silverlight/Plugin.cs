// Stands in for the Silverlight plug-in and the browser page that hosts it: starts the app,
// draws the 640x480 page as text, one character cell per 15x15 px, and takes clicks on its cells.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Silverlight
{
    public class Plugin
    {
        public const int Cell = 15, PageWidth = 640, PageHeight = 480;
        public const int Columns = (PageWidth + Cell - 1) / Cell, Rows = (PageHeight + Cell - 1) / Cell;

        readonly Type entryPoint;
        Application app;
        UIElement[,] hits;
        char[,] text;
        Color?[,] fore, back;

        /// <summary>
        /// entryPoint is the application class that the plug-in creates, as its manifest names it.
        /// </summary>
        public Plugin(Type entryPoint)
        {
            this.entryPoint = entryPoint;
        }

        public Uri DocumentUri { get; } = new Uri("http://localhost/BubbleBreakers.html");

        /// <summary>
        /// Creates the application, raises Startup, then Loaded over the root visual's tree.
        /// </summary>
        public void Start()
        {
            HtmlPage.Document.DocumentUri = DocumentUri;
            app = (Application)Activator.CreateInstance(entryPoint);
            Run(app.OnStartup);
            Run(() => Load(app.RootVisual));
            Dispatch();
        }

        /// <summary>
        /// Closes the page: Exit on the application, which then takes no more clicks.
        /// </summary>
        public void Close()
        {
            app?.OnExit();
            app = null;
        }

        /// <summary>
        /// A left click on a character cell: MouseLeftButtonUp on the topmost element drawn there,
        /// routed up through its parents, then the dispatcher's queue, then any navigation asked for.
        /// </summary>
        public void Click(int column, int row)
        {
            Render();
            if (app == null || column < 0 || row < 0 || column >= Columns || row >= Rows)
            {
                return;
            }
            UIElement target = hits[column, row];
            MouseButtonEventArgs args = new MouseButtonEventArgs();
            Run(() =>
            {
                for (UIElement element = target; element != null; element = element.Parent)
                {
                    element.OnMouseLeftButtonUp(args);
                }
            });
            Dispatch();
            Uri requested = HtmlPage.Window.Requested;
            HtmlPage.Window.Requested = null;
            if (requested != null && requested == DocumentUri)
            {
                Close();
                Start();
            }
        }

        /// <summary>
        /// The page as text, each cell in its colours as 24-bit ANSI codes.
        /// </summary>
        public string Draw()
        {
            Render();
            StringBuilder page = new StringBuilder();
            for (int row = 0; row < Rows; row++)
            {
                string last = null;
                for (int column = 0; column < Columns; column++)
                {
                    string code = "\x1b[" + Code(38, fore[column, row]) + ";" + Code(48, back[column, row]) + "m";
                    if (code != last)
                    {
                        page.Append(code);
                        last = code;
                    }
                    page.Append(text[column, row] == '\0' ? ' ' : text[column, row]);
                }
                page.Append("\x1b[0m\n");
            }
            return page.ToString();
        }

        static string Code(int layer, Color? color)
        {
            return color is Color c ? layer + ";2;" + c.R + ";" + c.G + ";" + c.B : (layer + 1).ToString();
        }

        // An exception that escapes the app goes to UnhandledException; left unhandled, it stops the app.
        void Run(Action action)
        {
            if (app == null)
            {
                return;
            }
            try
            {
                action();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(exception, false);
                app.OnUnhandledException(args);
                if (!args.Handled)
                {
                    app = null;
                }
            }
        }

        void Dispatch()
        {
            Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
            while (queue.Count > 0)
            {
                Run(queue.Dequeue());
            }
        }

        static void Load(UIElement element)
        {
            (element as FrameworkElement)?.OnLoaded();
            foreach (UIElement item in element.Items.ToArray())
            {
                Load(item);
            }
        }

        void Render()
        {
            hits = new UIElement[Columns, Rows];
            text = new char[Columns, Rows];
            fore = new Color?[Columns, Rows];
            back = new Color?[Columns, Rows];
            if (app?.RootVisual != null)
            {
                Paint(app.RootVisual, 0, 0, PageWidth, PageHeight);
            }
        }

        // Paints the element at (x, y) px in tree order, a canvas's children by their ZIndex, so
        // that what comes later lies on top; gives back the height painted.
        double Paint(UIElement element, double x, double y, double width, double height)
        {
            if (element.Visibility == Visibility.Collapsed)
            {
                return 0;
            }
            Measure(element, ref width, ref height);
            Brush fill = element is Panel panel ? panel.Background : (element as Rectangle)?.Fill;
            int left = (int)(x / Cell), top = (int)(y / Cell);
            if (fill is SolidColorBrush brush)
            {
                for (int column = left; column < Math.Ceiling((x + width) / Cell); column++)
                {
                    for (int row = top; row < Math.Ceiling((y + height) / Cell); row++)
                    {
                        Put(column, row, '\0', null, brush.Color, element);
                    }
                }
            }
            if (element is TextBlock block)
            {
                for (int k = 0; k < block.Text.Length && k * Cell < width; k++)
                {
                    Put(left + k, top, block.Text[k], (block.Foreground as SolidColorBrush)?.Color, null, element);
                }
            }
            double offset = 0;
            bool onCanvas = element is Canvas;
            foreach (UIElement item in onCanvas ? element.Items.OrderBy(item => item.ZIndex) : element.Items)
            {
                double painted = Paint(item, x + (onCanvas ? item.Left : 0), y + (onCanvas ? item.Top : offset), width, height);
                offset += element is StackPanel ? painted : 0;
            }
            return height;
        }

        void Put(int column, int row, char letter, Color? letterColor, Color? background, UIElement element)
        {
            if (column < 0 || row < 0 || column >= Columns || row >= Rows)
            {
                return;
            }
            text[column, row] = letter;
            fore[column, row] = letterColor;
            back[column, row] = background ?? back[column, row];
            hits[column, row] = element;
        }

        // An element's size: its Width and Height where set, else a line of its text, else the
        // stack of its children, else all the room that its parent gives it.
        static void Measure(UIElement element, ref double width, ref double height)
        {
            if (element is TextBlock block)
            {
                width = block.Text.Length * Cell;
                height = Cell;
            }
            else if (element is StackPanel)
            {
                double stackWidth = 0, stackHeight = 0;
                foreach (UIElement item in element.Items.Where(item => item.Visibility == Visibility.Visible))
                {
                    double itemWidth = width, itemHeight = height;
                    Measure(item, ref itemWidth, ref itemHeight);
                    stackWidth = Math.Max(stackWidth, itemWidth);
                    stackHeight += itemHeight;
                }
                width = stackWidth;
                height = stackHeight;
            }
            FrameworkElement sized = element as FrameworkElement;
            width = double.IsNaN(sized.Width) ? width : sized.Width;
            height = double.IsNaN(sized.Height) ? height : sized.Height;
        }
    }
}
