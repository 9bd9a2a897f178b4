// Stand-in for the Silverlight browser plug-in: it starts the application with the init params
// of a host page, pumps its dispatcher and hands the page the mouse and the keys, one command a
// line on standard input. It draws nothing: `show` lists what the page shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace host
{
    public class plug_in
    {
        UserControl page;
        UIElement last_clicked = null;
        List<UIElement> under_pointer = new List<UIElement>();

        public plug_in(UIElement page_in)
        {
            page = (UserControl)page_in;
        }

        public static int Main(string[] args)
        {
            Dictionary<string, string> init_params = args.Select(a => a.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
            string line;
            try
            {
                SilverlightApplication3.App app = new SilverlightApplication3.App();
                app.on_startup(init_params);
                plug_in plugin = new plug_in(app.RootVisual);
                Console.WriteLine("started; commands: run MS, click X Y, move X Y, key NAME, show, quit");
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                    Console.WriteLine(plugin.command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
            }
            catch (Exception e)
            {
                // As the plug-in stops an application whose error nothing handles.
                Console.WriteLine("the application stopped: " + e);
                return 1;
            }
            return 0;
        }

        string command(string[] words)
        {
            double x = 0, y = 0;
            Key key;
            if (words.Length == 2 && words[0] == "run" && int.TryParse(words[1], out int milliseconds))
            {
                Dispatcher.run(milliseconds);
                return "ran " + milliseconds + " ms";
            }
            if (words.Length == 3 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                if (words[0] == "click") return "clicked " + click(x, y);
                if (words[0] == "move") return "moved over " + move(x, y);
            }
            if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], true, out key))
            {
                this.key(key);
                return "key " + key;
            }
            if (words.Length == 1 && words[0] == "show") return string.Join("\n", show());
            return "commands: run MS, click X Y, move X Y, key NAME, show, quit";
        }

        // The left button at page coordinates: Click for a button, else MouseLeftButtonDown on the
        // topmost element there, bubbling to its ancestors.
        public string click(double x_in, double y_in)
        {
            UIElement target = element_at(x_in, y_in);
            if (target == null) return "nothing";
            last_clicked = target;
            ButtonBase button = target as ButtonBase;
            if (button != null) button.on_click();
            else target.on_mouse_left_button_down(new MouseButtonEventArgs(new Point(x_in, y_in)));
            return describe(target);
        }

        public string move(double x_in, double y_in)
        {
            UIElement target = element_at(x_in, y_in);
            List<UIElement> now_under = new List<UIElement>();
            for (UIElement element = target; element != null; element = element.Parent) now_under.Add(element);
            MouseEventArgs e = new MouseEventArgs(new Point(x_in, y_in));
            foreach (UIElement left in under_pointer.Except(now_under)) left.on_mouse_leave(e);
            foreach (UIElement entered in now_under.Except(under_pointer)) entered.on_mouse_enter(e);
            under_pointer = now_under;
            if (target == null) return "nothing";
            target.on_mouse_move(e);
            return describe(target);
        }

        // KeyDown on the element last clicked while it is still on the page, else on the page's content.
        public void key(Key key_in)
        {
            UIElement target = page.Content;
            for (UIElement element = last_clicked; element != null; element = element.Parent)
                if (element == page) target = last_clicked;
            target.on_key_down(new KeyEventArgs(key_in));
        }

        // One line for each shown element that shows something.
        public List<string> show()
        {
            return shown(page).Where(e => shows(e) != null).Select(e => describe(e)).ToList();
        }

        // Collapsed elements, and all inside them, are left out; parents come before their
        // children, so that later elements lie on top.
        static IEnumerable<UIElement> shown(UIElement element)
        {
            if (element.Visibility == Visibility.Collapsed) yield break;
            yield return element;
            IEnumerable<UIElement> children = new UIElement[0];
            if (element is Panel) children = ((Panel)element).Children;
            if (element is UserControl && ((UserControl)element).Content != null) children = new UIElement[] { ((UserControl)element).Content };
            foreach (UIElement child in children)
                foreach (UIElement inner in shown(child)) yield return inner;
        }

        UIElement element_at(double x_in, double y_in)
        {
            return shown(page).LastOrDefault(e => hit(e, x_in, y_in));
        }

        // Bounds are Canvas.Left/Top plus Width/Height, transforms aside; a canvas is hit only
        // where it has a background; disabled controls get nothing.
        static bool hit(UIElement element, double x_in, double y_in)
        {
            FrameworkElement framework = element as FrameworkElement;
            if (framework == null || (element is Panel && ((Panel)element).Background == null)) return false;
            if (element is Control && !((Control)element).IsEnabled) return false;
            for (UIElement e = element; e != null; e = e.Parent)
                if (!e.IsHitTestVisible) return false;
            Point at = element.position_on_page();
            return x_in >= at.X && y_in >= at.Y && x_in < at.X + framework.Width && y_in < at.Y + framework.Height;
        }

        // What an element shows: its text, content or image, a line's ends, "" for a filled
        // shape; null for nothing.
        static string shows(UIElement element)
        {
            Point at = element.position_on_page();
            Line line = element as Line;
            if (line != null) return string.Format(CultureInfo.InvariantCulture, "from {0:0.#},{1:0.#} to {2:0.#},{3:0.#}", at.X + line.X1, at.Y + line.Y1, at.X + line.X2, at.Y + line.Y2);
            if (element is TextBlock && ((TextBlock)element).Text != "") return "\"" + ((TextBlock)element).Text + "\"";
            if (element is TextBox) return "\"" + ((TextBox)element).Text.Replace("\n", "\\n") + "\"";
            if (element is ContentControl) return "\"" + ((ContentControl)element).Content + "\"";
            if (element is Image && ((Image)element).Source is BitmapImage) return ((BitmapImage)((Image)element).Source).UriSource.OriginalString;
            if (element is Shape || (element is Panel && ((Panel)element).Background != null)) return "";
            return null;
        }

        // Kind, place on the page, size where it is set, what it shows and its opacity.
        static string describe(UIElement element)
        {
            Point at = element.position_on_page();
            FrameworkElement framework = (FrameworkElement)element;
            string line = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#},{2:0.#}", element.GetType().Name, at.X, at.Y);
            if (!double.IsNaN(framework.Width)) line += string.Format(CultureInfo.InvariantCulture, " {0:0.#}x{1:0.#}", framework.Width, framework.Height);
            string what = shows(element);
            if (!string.IsNullOrEmpty(what)) line += " " + what;
            if (element.Opacity != 1) line += string.Format(CultureInfo.InvariantCulture, " opacity {0:0.##}", element.Opacity);
            return line;
        }
    }
}
