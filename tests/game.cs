using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SilverlightApplication3;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// A page started as the plug-in starts it (App, its init params pointing both servers at this
    /// machine), driven through the plug-in stand-in, with the servers stand-in up. The page is
    /// handed over once its connection has completed and it has rebuilt itself.
    /// </summary>
    class game
    {
        public const string score_address = "http://127.0.0.1:8732/Service1.asmx";
        static bool servers_up = false;
        public Page page;
        public host.plug_in plugin;

        public game(bool new_plug_in = true)
        {
            if (!servers_up) servers.game_servers.start(score_address);
            servers_up = true;
            if (new_plug_in) Dispatcher.reset();
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
            App app = new App();
            app.on_startup(new Dictionary<string, string> { { "server", "127.0.0.1" }, { "score_service", score_address } });
            page = (Page)app.RootVisual;
            plugin = new host.plug_in(page);
            UIElement board = board_canvas;
            run_until(() => board_canvas != board);
        }

        public Canvas map { get { return (Canvas)page.Content; } }
        public Canvas board_canvas { get { return (Canvas)map.Children[2]; } }
        public player player1 { get { return (player)private_field(page, "player1"); } }
        public game_board board { get { return (game_board)private_field(page, "Game_board"); } }

        public static object private_field(object owner_in, string name_in)
        {
            return owner_in.GetType().GetField(name_in, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner_in);
        }

        public List<string> show()
        {
            return plugin.show();
        }

        public bool shows(string text_in)
        {
            return show().Any(line => line.Contains(text_in));
        }

        public int count(string text_in)
        {
            return show().Count(line => line.Contains(text_in));
        }

        public void run(int milliseconds_in)
        {
            Dispatcher.run(milliseconds_in);
        }

        // Pumps the dispatcher, one millisecond at a time, until done or ten seconds have passed:
        // for what comes from the network.
        public void run_until(Func<bool> done_in)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done_in())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 10, "timed out");
                Dispatcher.run(1);
                Thread.Sleep(1);
            }
        }

        // The collapsed Start game button's handler: behind the expiry check, as a test may call it.
        public void start_waves()
        {
            map.Children.OfType<Button>().Single(b => (string)b.Content == "Start game").on_click();
        }

        public void click(double x_in, double y_in)
        {
            plugin.click(x_in, y_in);
        }

        // Picks the palette tower n (1 to 5) and clicks the board tile (column, row); the tower
        // stands after the next tick.
        public void place(int tower_in, int column_in, int row_in)
        {
            click(680 + 20 * (tower_in - 1), 110);
            click(board_x(column_in) + 10, board_y(row_in) + 10);
        }

        public static double board_x(int column_in)
        {
            return 305 + 23 * column_in;
        }

        public static double board_y(int row_in)
        {
            return 100 + 23 * row_in;
        }

        // x and y of a line that show gives.
        public static double[] place_of(string line_in)
        {
            string[] words = line_in.Split(' ', ',');
            return new double[] { double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture) };
        }

        // The images on the board (between the side panel and the palette) whose source names the text.
        public List<string> on_board(string text_in)
        {
            return show().Where(line => line.StartsWith("Image") && line.Contains(text_in) && place_of(line)[0] is > 290 and < 660).ToList();
        }
    }
}
