// Stands in for the Silverlight runtime: System.Windows (property store, element tree, input
// routing, Application). It stores values and raises events; it draws nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal object default_value;

        internal DependencyProperty(object default_value_in)
        {
            default_value = default_value_in;
        }
    }

    public class DependencyObject
    {
        Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher { get { return Dispatcher.ui; } }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            if (values.TryGetValue(dp, out value)) return value;
            return dp.default_value;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            // The value is stored as given, with no type check and no change callback, unlike
            // Silverlight, which throws for a value of the wrong type and notifies on change.
            values[dp] = value;
        }
    }

    public enum Visibility { Visible, Collapsed }

    public class UIElement : DependencyObject
    {
        public double Opacity { get; set; } = 1;
        public Visibility Visibility { get; set; }
        public bool IsHitTestVisible { get; set; } = true;
        public Geometry Clip { get; set; }
        public Transform RenderTransform { get; set; }
        public UIElement Parent { get; internal set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event KeyEventHandler KeyDown;

        // The input that the plug-in raises (here the host, or a test): MouseLeftButtonDown,
        // MouseMove and KeyDown bubble from this element to its ancestors.
        public void on_mouse_left_button_down(MouseButtonEventArgs e)
        {
            // Every ancestor's handler runs, whatever the handlers do to the arguments, unlike
            // Silverlight, where setting Handled stops the bubbling.
            for (UIElement element = this; element != null; element = element.Parent)
                if (element.MouseLeftButtonDown != null) element.MouseLeftButtonDown(element, e);
        }

        public void on_mouse_move(MouseEventArgs e)
        {
            for (UIElement element = this; element != null; element = element.Parent)
                if (element.MouseMove != null) element.MouseMove(element, e);
        }

        public void on_key_down(KeyEventArgs e)
        {
            for (UIElement element = this; element != null; element = element.Parent)
                if (element.KeyDown != null) element.KeyDown(element, e);
        }

        public void on_mouse_enter(MouseEventArgs e)
        {
            if (MouseEnter != null) MouseEnter(this, e);
        }

        public void on_mouse_leave(MouseEventArgs e)
        {
            if (MouseLeave != null) MouseLeave(this, e);
        }

        // The element's place on the page: its own and its ancestors' Canvas.Left/Top added up.
        public Point position_on_page()
        {
            Point position = new Point();
            for (UIElement element = this; element != null; element = element.Parent)
            {
                // Canvas.Left/Top are added for every ancestor, whatever its parent, and margins
                // and transforms are ignored; in Silverlight these values place only the children
                // of a Canvas.
                position.X += (double)element.GetValue(Canvas.LeftProperty);
                position.Y += (double)element.GetValue(Canvas.TopProperty);
            }
            return position;
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> names = new Dictionary<string, object>();

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public Thickness Margin { get; set; }

        public object FindName(string name)
        {
            object found;
            names.TryGetValue(name, out found);
            return found;
        }
    }

    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Rect
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;

        public Thickness(double uniformLength)
        {
            Left = Top = Right = Bottom = uniformLength;
        }
    }

    public struct FontStretch
    {
        internal int stretch;
    }

    public static class FontStretches
    {
        public static FontStretch Expanded { get { return new FontStretch { stretch = 6 }; } }
    }

    public struct FontWeight
    {
        internal int weight;
    }

    public static class FontWeights
    {
        public static FontWeight Thin { get { return new FontWeight { weight = 100 }; } }
        public static FontWeight Bold { get { return new FontWeight { weight = 700 }; } }
    }

    public enum TextAlignment { Center, Left, Right }

    public enum TextWrapping { NoWrap, Wrap }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class Application
    {
        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;

        public Application()
        {
            Current = this;
        }

        // The plug-in starts the application with the init params of its host page.
        public void on_startup(IDictionary<string, string> init_params)
        {
            if (Startup != null) Startup(this, new StartupEventArgs { InitParams = init_params });
        }

        // Reads "/Assembly;component/Path" from that assembly's embedded resources: creates the
        // elements its tags name, registers x:Name for FindName, hooks event attributes to the
        // component's methods and makes the root's content the component's Content.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new string[] { ";component/" }, StringSplitOptions.None);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == parts[0]);
            XElement root;
            using (Stream stream = assembly.GetManifestResourceStream(parts[1]))
                root = XElement.Load(stream);
            UserControl control = (UserControl)component;
            // Only the root's single child is built, so attributes on the root tag itself are
            // ignored, unlike Silverlight, which applies them to the component.
            control.Content = create_element(root.Elements().Single(), control);
        }

        static UIElement create_element(XElement tag, UserControl component)
        {
            Type type = typeof(UIElement).Assembly.GetTypes().First(t => t.Name == tag.Name.LocalName && typeof(UIElement).IsAssignableFrom(t));
            UIElement element = (UIElement)Activator.CreateInstance(type);
            foreach (XAttribute attribute in tag.Attributes())
            {
                // Attributes other than Name and event names are skipped, so sizes, text and other
                // properties set in XAML keep their defaults, unlike Silverlight, which sets them.
                EventInfo handler = type.GetEvent(attribute.Name.LocalName);
                if (attribute.Name.LocalName == "Name") component.names[attribute.Value] = element;
                else if (handler != null) handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
            }
            foreach (XElement child in tag.Elements())
                ((Panel)element).Children.Add(create_element(child, component));
            return element;
        }
    }
}
