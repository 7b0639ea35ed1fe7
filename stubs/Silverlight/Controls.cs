// Stands in for Silverlight's runtime: the controls, shapes and input types that the game uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                content = value;
                // Setting null throws a NullReferenceException here, where Silverlight takes null
                // as empty content.
                value.Parent = this;
            }
        }

        internal override IEnumerable<UIElement> Items
        {
            get { return content == null ? new UIElement[0] : new[] { content }; }
        }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// An element that already has a parent just takes this owner, and the old collection keeps
        /// it too, where Silverlight throws an InvalidOperationException for an element that is
        /// already another element's child.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> Items
        {
            get { return Children; }
        }
    }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length)
        {
            element.Left = length;
        }

        public static double GetLeft(UIElement element)
        {
            return element.Left;
        }

        public static void SetTop(UIElement element, double length)
        {
            element.Top = length;
        }

        public static double GetTop(UIElement element)
        {
            return element.Top;
        }

        public static void SetZIndex(UIElement element, int value)
        {
            element.ZIndex = value;
        }
    }

    public class StackPanel : Panel
    {
    }

    public class Grid : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";

        public Brush Foreground { get; set; } = new SolidColorBrush(Colors.Black);

        public FontFamily FontFamily { get; set; }

        public double FontSize { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
        public Media.Brush Fill { get; set; }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public sealed class Cursor
    {
    }

    public static class Cursors
    {
        public static Cursor Hand { get; } = new Cursor();
    }
}

// Named by the game's using lines; it uses nothing from them.
namespace System.Windows.Ink
{
    internal static class Unused
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class Unused
    {
    }
}

namespace System.Windows.Documents
{
    internal static class Unused
    {
    }
}
