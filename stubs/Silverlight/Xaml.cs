// Stands in for Silverlight's XAML parser: builds a component's tree from its XAML.
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        /// <summary>
        /// Sets the element's attributes on target, hooks the events that they name to the
        /// component's methods, and adds a stand-in of each child element to target.
        /// </summary>
        internal static void Apply(object component, object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.IsNamespaceDeclaration || (attribute.Name.Namespace != XNamespace.None && name != "Name"))
                {
                    continue;
                }
                EventInfo handler = target.GetType().GetEvent(name);
                PropertyInfo property = target.GetType().GetProperty(name);
                if (handler != null)
                {
                    MethodInfo method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, method));
                }
                else if (property != null)
                {
                    property.SetValue(target, Parse(attribute.Value, property.PropertyType));
                }
                else
                {
                    // An attached property such as Canvas.Left goes through its owner's setter.
                    string[] parts = name.Split('.');
                    MethodInfo setter = Find(parts[0]).GetMethod("Set" + parts[1]);
                    setter.Invoke(null, new[] { target, Parse(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
            }
            foreach (XElement child in element.Elements())
            {
                // A property element such as Application.Resources is passed over.
                if (child.Name.LocalName.Contains('.'))
                {
                    continue;
                }
                UIElement item = (UIElement)Activator.CreateInstance(Find(child.Name.LocalName));
                Apply(component, item, child);
                if (target is UserControl control)
                {
                    control.Content = item;
                }
                else
                {
                    ((Panel)target).Children.Add(item);
                }
            }
        }

        static Type Find(string name)
        {
            Assembly assembly = typeof(Xaml).Assembly;
            return assembly.GetType("System.Windows.Controls." + name) ?? assembly.GetType("System.Windows.Shapes." + name);
        }

        static object Parse(string text, Type type)
        {
            if (type == typeof(Brush))
            {
                // Only the eight names that this stub's Colors defines parse here: a hex value
                // such as #FF0000FF, or any other colour name, finds no property and throws a
                // NullReferenceException, where Silverlight's parser accepts both.
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            }
            if (type == typeof(Cursor))
            {
                return typeof(Cursors).GetProperty(text).GetValue(null);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            // Width="Auto" fails here, because Convert.ChangeType cannot make a double of it,
            // where Silverlight reads Auto as NaN.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
