// Stands in for the Silverlight runtime: System.Windows.Input, the mouse and key event arguments
// that the plug-in (here the host, or a test) hands to elements.
namespace System.Windows.Input
{
    public enum Key
    {
        None, Enter, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; private set; }

        public KeyEventArgs(Key key)
        {
            Key = key;
        }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        Point pointer;

        // pointer: the mouse on the page.
        public MouseEventArgs(Point pointer_in)
        {
            pointer = pointer_in;
        }

        // The pointer relative to an element; relative to the page when relativeTo is null.
        public Point GetPosition(UIElement relativeTo)
        {
            if (relativeTo == null) return pointer;
            Point origin = relativeTo.position_on_page();
            return new Point(pointer.X - origin.X, pointer.Y - origin.Y);
        }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(Point pointer_in)
            : base(pointer_in)
        {
        }
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
