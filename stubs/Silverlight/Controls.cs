// Stands in for the Silverlight runtime: System.Windows.Controls. Panels keep their children and
// each child's Parent; controls only store what is set on them.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UIElementCollection : IEnumerable<UIElement>
    {
        UIElement owner;
        List<UIElement> items = new List<UIElement>();

        internal UIElementCollection(UIElement owner_in)
        {
            owner = owner_in;
        }

        public int Count { get { return items.Count; } }

        /// <summary>
        /// Get only here; Silverlight's collection also lets an item be replaced through the
        /// indexer.
        /// </summary>
        public UIElement this[int index] { get { return items[index]; } }

        public void Add(UIElement element)
        {
            // As in Silverlight, an element has one parent at a time.
            if (element.Parent != null) throw new InvalidOperationException("Element is already the child of another element.");
            element.Parent = owner;
            items.Add(element);
        }

        public bool Remove(UIElement element)
        {
            if (!items.Remove(element)) return false;
            element.Parent = null;
            return true;
        }

        public void RemoveAt(int index)
        {
            items[index].Parent = null;
            items.RemoveAt(index);
        }

        public IEnumerator<UIElement> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }

        public Panel()
        {
            Children = new UIElementCollection(this);
        }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(0.0);
        public static readonly DependencyProperty TopProperty = new DependencyProperty(0.0);
    }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public bool IsTabStop { get; set; } = true;
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Brush Foreground { get; set; }
        public double FontSize { get; set; } = 11;
        public FontStretch FontStretch { get; set; }
        public FontWeight FontWeight { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : Control
    {
        UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                if (content != null) content.Parent = null;
                content = value;
                if (content != null) content.Parent = this;
            }
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        /// <summary>
        /// Null unless set in this stub, whereas Silverlight's TextBlock starts with a black brush.
        /// </summary>
        public Brush Foreground { get; set; }
        public double FontSize { get; set; } = 11;
        public FontStretch FontStretch { get; set; }
        public FontWeight FontWeight { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }

    // Records its source and whether it plays; it decodes and sounds nothing.
    public class MediaElement : FrameworkElement
    {
        public Uri Source { get; set; }
        public bool AutoPlay { get; set; } = true;
        public MediaElementState CurrentState { get; private set; }

        public void Play()
        {
            // The state flips at once whatever Source holds; Silverlight opens the source
            // asynchronously first and can report other states, such as Opening or Buffering, on
            // the way.
            CurrentState = MediaElementState.Playing;
        }

        public void Stop()
        {
            CurrentState = MediaElementState.Stopped;
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        // Raised by the plug-in (the host, or a test) when the button is clicked.
        public void on_click()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }
}
