/*
 * Builds and runs a tower-defence page in Silverlight. The constructor opens a client connection
 * and calls restart, which runs three steps in turn: clear_all tears down any running game, init
 * recreates the canvases, player, status presenter and timer, and start_game lays out the board,
 * panels and buttons and then creates a game_board over those canvases. A single DispatcherTimer
 * drives play: each tick forwards to the board's game_loop and slides the instruction box until it
 * reaches instruction_stop. Mouse clicks on the board and tower panels go to the board, and in
 * networked modes board clicks are also sent through client_connection, whose received points and
 * level commands feed back into the board. The board's game_over and win events stop the timer and
 * open a score form, whose result is posted to the web service proxy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SilverlightApplication3
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// Right edge of the instruction box's slide and also the left edge of the tower and
        /// selection panels, so the sliding text comes to rest over those panels.
        /// </summary>
        const int instruction_stop = 670;
        /// <summary>
        /// The player handed to each game_board; init and exit_button replace it with a fresh solo
        /// player.
        /// </summary>
        private player player1;
        /// <summary>
        /// Draws the status line into player_canv; each replacement unsubscribes the previous
        /// instance first, so only the current one answers the static player.update_player_visual
        /// event.
        /// </summary>
        private player_presenter Player_presenter;
        /// <summary>
        /// Replaced by connect_to_host with one typed for the chosen role; the constructor's
        /// instance is wired only to connect_completed.
        /// </summary>
        private client_connection client;
        /// <summary>
        /// Tiles per board side, set in init; the board size and the openings drawn by add_frame
        /// are derived from it.
        /// </summary>
        private int number_of_tiles;

        /// <summary>
        /// The page is built here through restart and is built again when connected fires, so a
        /// connection that completes rebuilds the whole game.
        /// </summary>
        public Page()
        {

            InitializeComponent();
            
            client = new client_connection(player_type.player_solo);
            client.connect_completed +=new client_connection.connect_delegate(connected);
            client.Connect();
            restart(new object(), new RoutedEventArgs());
            // proxy is a field initializer, so it exists before this body runs; this subscription
            // receives the replies to addscoreAsync calls made from the score form.
            proxy.addscoreCompleted +=new EventHandler<ServiceReference1.addscoreCompletedEventArgs>(proxy_AddScore);
        
        }

        /// <summary>
        /// Forwards a submitted achievement to the web service; the reply arrives asynchronously in
        /// proxy_AddScore.
        /// </summary>
        private void sub_pres1_send_Score(ServiceReference1.achievement score_in)
        {
            proxy.addscoreAsync(score_in.score, score_in.level, score_in.name);
        }
        
        private void proxy_ReturnPathCompleted(object sender, ServiceReference1.return_pathCompletedEventArgs e)
        {
            
        }

        private void proxy_AddScore(object sender, ServiceReference1.addscoreCompletedEventArgs e)
        {
            // A failed call has no result to read.
            if (e.Error != null) return;
            ServiceReference1.highscore scores = e.Result;
        }

        /// <summary>
        /// Marks the link as live, which start_next_level and board_mouse_left_down check before
        /// using client, then rebuilds the page from scratch.
        /// </summary>
        private void connected()
        {
            is_connected = true;
            restart(new object(), new RoutedEventArgs());
        }

        /// <summary>
        /// Tears down the running game before init replaces the fields. The null checks cover the
        /// first call from the constructor, when no timer or board exists yet. Emptying Map also
        /// detaches the text boxes that are reused across games, which start_game adds again; an
        /// element can have only one parent.
        /// </summary>
        private void clear_all()
        {
            if (_timer != null) _timer.Stop();
            if (Game_board != null) Game_board.end();
            
            while (Map.Children.Count>0) Map.Children.RemoveAt(0);
        }

        /// <summary>
        /// Creates fresh canvases so no towers or monsters from the previous game survive, and
        /// resets the reused text boxes to their starting layout and text.
        /// </summary>
        private void init()
        {
            board_canv = new Canvas();
            tower_canv = new Canvas();
            monster_canv = new Canvas();
            player_canv = new Canvas();
            selection_canv = new Canvas();
            manu_canv = new Canvas();
            board_selection_canv = new Canvas();
            scen_canv = new Canvas();
            number_of_tiles = 15;
            player1 = new player(player_type.player_solo);

            scen_canv.Width = 200;
            scen_canv.Height = 30;
            scen_canv.SetValue(Canvas.LeftProperty, 100.0);
            scen_canv.SetValue(Canvas.TopProperty, 470.0);

            manu_canv.Width = 170; 
            manu_canv.Height = 180;
            manu_canv.SetValue(Canvas.LeftProperty, 450.0);
            manu_canv.SetValue(Canvas.TopProperty, 100.0);
            manu_canv.Background = new SolidColorBrush(Colors.Gray);

           
            debug_text.Width = 310;
            debug_text.Height = 35; debug_text.FontSize = 10;
            debug_text.Margin = new Thickness(1);
            debug_text.FontStretch = FontStretches.Expanded;
            debug_text.SetValue(Canvas.LeftProperty, 300.0);
            debug_text.SetValue(Canvas.TopProperty, 470.0);
            debug_text.IsEnabled = false;
            debug_text.BorderBrush = new SolidColorBrush(Colors.Transparent);
            debug_text.Background = new SolidColorBrush(Colors.Transparent);
          
            debug_text.Visibility = System.Windows.Visibility.Collapsed;

            instruction_text.Width = 120;
            instruction_text.Height = 150; instruction_text.FontSize = 10;
            instruction_text.Margin = new Thickness(1);
            instruction_text.FontStretch = FontStretches.Expanded;
            // A starting Left of 500 is where advance_instructions begins the slide; at 0.3 per
            // tick it reaches instruction_stop (670) after about 567 ticks.
            instruction_text.SetValue(Canvas.LeftProperty, 500.0);
            instruction_text.SetValue(Canvas.TopProperty, 140.0);
            // Not hit-testable, so once the text has slid over the tower and selection panels it
            // does not take their mouse clicks.
            instruction_text.IsHitTestVisible = false;
            instruction_text.IsTabStop = false;
            instruction_text.Text = "select towers from the selection area on the right and place them on the board to stop the monsters from passing." +
                "\npress start game to begin.  \nCan you stand 100 waves of monsters ?";
            instruction_text.TextWrapping = TextWrapping.Wrap;
            instruction_text.BorderBrush = new SolidColorBrush(Colors.Transparent);
            instruction_text.Foreground = new SolidColorBrush(Colors.Orange);
            instruction_text.Background = new SolidColorBrush(Colors.Black);
            instruction_text.Background.Opacity = 0.5;
            instruction_text.Visibility = System.Windows.Visibility.Visible;

            copy_right.Width = 310;
            copy_right.Height = 35; copy_right.FontSize = 10;
            copy_right.Margin = new Thickness(1);
            copy_right.FontStretch = FontStretches.Expanded;
            copy_right.SetValue(Canvas.LeftProperty, 300.0);
            copy_right.SetValue(Canvas.TopProperty, 480.0);
            copy_right.Text = "Copyright © 2009 by Sample Games. all rights reserved.";

            home_site.Width = 310;
            home_site.Height = 35; home_site.FontSize = 11;
            home_site.Margin = new Thickness(1);
            home_site.FontStretch = FontStretches.Expanded;
            home_site.Foreground = new SolidColorBrush(Colors.Green);
            home_site.SetValue(Canvas.LeftProperty, 246.0);
            home_site.SetValue(Canvas.TopProperty, 460.0);
            home_site.Text = "For the full game (including score-board) be sure to visit : ";

            monster_canv.Width = 65;
            monster_canv.Height = 120;
            monster_canv.Background = new SolidColorBrush(Colors.Gray);
           
            monster_canv.SetValue(Canvas.LeftProperty, 600.0);
            monster_canv.SetValue(Canvas.TopProperty, 100.0);
            add_regular_frame(monster_canv, new SolidColorBrush(Colors.DarkGray));

            // The event is static on player, so the old presenter is unhooked or it would keep
            // answering it; the null check skips the first call, when there is no presenter yet.
            if (Player_presenter != null) player.update_player_visual -= new player.player_status_changed(Player_presenter.update_player_visual);
            Player_presenter = new player_presenter(player_canv, player1);
            player.update_player_visual += new player.player_status_changed(Player_presenter.update_player_visual);
            // Handlers are attached again each time because init has just replaced these canvases.
            tower_canv.MouseLeftButtonDown += new MouseButtonEventHandler(tower_mouse_left_down);
            board_canv.MouseLeftButtonDown += new MouseButtonEventHandler(board_mouse_left_down);
            // A new timer is created per game; multicast handlers run in subscription order, so
            // each tick advances the board before moving the instructions.
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            _timer.Tick += new EventHandler(game_loop);
            _timer.Tick += new EventHandler(advance_instructions);

        }

        /// <summary>
        /// Null until start_game creates one, which is why clear_all checks it.
        /// </summary>
        private game_board Game_board = null;
        /// <summary>
        /// Placeholders that init replaces; start_game then sizes them and places them on Map.
        /// </summary>
        Canvas board_canv = new Canvas();
        Canvas tower_canv = new Canvas();
        Canvas monster_canv = new Canvas();
        Canvas player_canv = new Canvas();
        Canvas selection_canv = new Canvas();
        Canvas manu_canv = new Canvas();
        Canvas scen_canv = new Canvas();
        Canvas board_selection_canv = new Canvas();
        /// <summary>
        /// These four text elements, unlike the canvases, are kept across games and restyled in
        /// init.
        /// </summary>
        TextBox debug_text = new TextBox();
        TextBox instruction_text = new TextBox();
        TextBlock copy_right = new TextBlock();
        TextBlock home_site = new TextBlock();
        DispatcherTimer _timer = null;
        /// <summary>
        /// Set by connected and connect_to_host and never set back to false; it gates every use of
        /// client.
        /// </summary>
        bool is_connected = false;
        /// <summary>
        /// Replaced in start_game; next_level_button disables it and level_ended re-enables it, so
        /// a new level can start only after the last one has ended.
        /// </summary>
        Button B_level = new Button();
        HyperlinkButton home_link = new HyperlinkButton();

        /// <summary>
        /// Moves the instruction box right by 0.3 on each tick. Once Left reaches instruction_stop
        /// it detaches itself, which works because delegates for the same method and target compare
        /// equal. A restart re-runs init, which resets Left to 500 and attaches the handler to the
        /// new timer.
        /// </summary>
        void advance_instructions(object sender, EventArgs e)
        {
            Double x_Pos = (Double)instruction_text.GetValue(Canvas.LeftProperty);
            if (x_Pos >= instruction_stop) 
            {
                _timer.Tick -= new EventHandler(advance_instructions);
            }
            else
            {
                instruction_text.SetValue(Canvas.LeftProperty, x_Pos + 0.3);
            }
            
        }

        /// <summary>
        /// Full reset used by the constructor, connected and the Restart button. The order matters:
        /// init swaps in the new canvases and timer that start_game then places and starts.
        /// </summary>
        void restart(object sender, RoutedEventArgs e)
        {
            clear_all();
            init();
            start_game_solo(new object(), new RoutedEventArgs());
        }

        ServiceReference1.Service1SoapClient proxy = new ServiceReference1.Service1SoapClient();

        

        /// <summary>
        /// Forces solo mode before building, so start_game gives the Start button its click
        /// handler.
        /// </summary>
        private void start_game_solo(object sender, RoutedEventArgs e)
        {
            player1.Player_type = player_type.player_solo;
            start_game(sender, e);
        }

        /// <summary>
        /// Clears Map, adds the background first and the instruction box last, since later children
        /// of a Canvas are drawn on top, then creates a game_board over the panels and starts the
        /// timer. Clearing Map first matters when the same canvases come back from the menu.
        /// </summary>
        void start_game(object sender, RoutedEventArgs e)
        {
            while (Map.Children.Count > 0) Map.Children.RemoveAt(0);

            DateTime curr_date = DateTime.Now;

            home_link = new HyperlinkButton();
            home_link.Height = 30; home_link.Width = 50;
            home_link.Content = "Home";
            home_link.NavigateUri = new Uri("http://www.game-home.example");
            home_link.SetValue(Canvas.LeftProperty, 585.0);
            home_link.SetValue(Canvas.TopProperty, 457.0);
            home_link.Foreground = new SolidColorBrush(Colors.Blue);
            home_link.FontSize = 15;
           
            B_level = new Button();
            B_level.Height = 30; B_level.Width = 100; 
            B_level.Content = "Start game";
            B_level.SetValue(Canvas.LeftProperty, 680.0);
            B_level.SetValue(Canvas.TopProperty, 60.0);
            B_level.Opacity = 0.8;
            B_level.Background = new SolidColorBrush(Colors.Gray);
            // Only in solo games does this button start levels; networked modes start them through
            // start_next_level.
            if (player1.Player_type == player_type.player_solo) B_level.Click += new RoutedEventHandler(next_level_button);
                        B_level.Visibility = System.Windows.Visibility.Visible;
            if (curr_date.Year > 2012) B_level.Visibility = System.Windows.Visibility.Collapsed;

            Button restart_button = new Button();
            restart_button.Height = 30; restart_button.Width = 100;
            
            restart_button.Content = "Restart";
            restart_button.SetValue(Canvas.LeftProperty, 680.0);
            restart_button.SetValue(Canvas.TopProperty, 430.0);
            restart_button.Opacity = 0.8;
            restart_button.Background = new SolidColorBrush(Colors.Gray);
            restart_button.Click += new RoutedEventHandler(restart);

            Button exit = new Button();
            exit.Height = 30; exit.Width = 100;

            exit.Content = "Exit";
            exit.SetValue(Canvas.LeftProperty, 680.0);
            exit.SetValue(Canvas.TopProperty, 465.0);
            exit.Opacity = 0.8;
            exit.Background = new SolidColorBrush(Colors.Gray);
            exit.Click += new RoutedEventHandler(exit_button);

            add_background(Map,  390, 311, 650, 500, 150, 0);

            // Integer division rounds the side down to a whole number of tiles: 350 / 15 = 23, and
            // 23 × 15 = 345.
            board_canv.Width = 350 / number_of_tiles * number_of_tiles;
            board_canv.Height = 350 / number_of_tiles * number_of_tiles;
            add_frame(board_canv);
            add_canv_to_canv(Map, board_canv, board_canv.Width, board_canv.Height, 305, 100, 0.8, Color.FromArgb(255, 100, 200, 100));
            add_canv_to_canv(Map, tower_canv, 120, 190, instruction_stop, 100, 0.5, Colors.Black);
            add_canv_to_canv(Map, selection_canv, 120, 130, instruction_stop, 290, 0.5, Colors.Black);
            add_canv_to_canv(Map, board_selection_canv, 120, 300, 160, 100, 0.5, Colors.Black);
            add_canv_to_canv(Map, player_canv, 624, 40, 168, 35, 0.5, Colors.Black);
            Map.Children.Add(debug_text);

            Map.Children.Add(B_level);
            Map.Children.Add(restart_button);
            Map.Children.Add(exit);
            
            Map.Children.Add(copy_right);
            Map.Children.Add(scen_canv);
            Map.Children.Add(instruction_text);

            // The board takes over the panels and the reused debug and scenario elements; its
            // events hand game end, victory and level changes back to this page.
            Game_board = new game_board(20, player1, board_canv, tower_canv, selection_canv, number_of_tiles, board_selection_canv, debug_text, scen_canv);
            Game_board.game_over += new game_board.general_delegate(game_over);
            Game_board.win += new game_board.general_delegate(win);
            Game_board.level_ended += new game_board.scen_delegate_end_level(level_ended);
            Game_board.level_started += new game_board.scen_delegate_start_level(level_started);
   
            // The timer starts only once the board exists, since every tick calls into it.
            _timer.Start();
        }

        /// <summary>
        /// Stops play, disables further levels and overlays a read-only message, then opens a score
        /// form. The score is ten points per level reached, so level 7 gives 70.
        /// </summary>
        void game_over()
        {
            _timer.Stop();
              TextBox text = new TextBox();
              text.Text = "Game Over ";
              text.Width = 100;
              text.Height = 30; text.FontSize = 15; text.FontWeight = System.Windows.FontWeights.Bold;
              text.TextAlignment = TextAlignment.Center;
              text.IsEnabled = false;
              text.Margin = new Thickness(1);
              text.FontStretch = FontStretches.Expanded;
              text.SetValue(Canvas.LeftProperty, 420.0);
              text.SetValue(Canvas.TopProperty, 250.0);
              text.Background = new SolidColorBrush(Colors.LightGray);
              B_level.IsEnabled = false;
              Map.Children.Add(text);

              ServiceReference1.achievement ach = new ServiceReference1.achievement();
              ach.score = Player_presenter.Level*10;
              ach.level = Player_presenter.Level;
              //add highscore
              submit_presenter sub_pres1 = new submit_presenter(370, 200, 200, 200, ach);
              sub_pres1.send_Score += new submit_presenter.submit_delegate(sub_pres1_send_Score);
              Map.Children.Add(sub_pres1.Submit_score);
        }

        /// <summary>
        /// Same as game_over apart from the message, and this message box stays enabled.
        /// </summary>
        void win()
        {
            _timer.Stop();
            TextBox text = new TextBox();
            text.Text = "Victory!";
            text.Width = 100;
            text.Height = 30; text.FontSize = 15; text.FontWeight = System.Windows.FontWeights.Bold;
            text.TextAlignment = TextAlignment.Center;
            text.Margin = new Thickness(1);
            text.FontStretch = FontStretches.Expanded;
            text.SetValue(Canvas.LeftProperty, 420.0);
            text.SetValue(Canvas.TopProperty, 250.0);
            text.Background = new SolidColorBrush(Colors.LightGray);
            B_level.IsEnabled = false;
            Map.Children.Add(text);

            ServiceReference1.achievement ach = new ServiceReference1.achievement();
            ach.score = Player_presenter.Level*10;
            ach.level = Player_presenter.Level;
            //add highscore
            submit_presenter sub_pres1 = new submit_presenter(370, 200, 200, 200, ach);
            sub_pres1.send_Score += new submit_presenter.submit_delegate(sub_pres1_send_Score);
            Map.Children.Add(sub_pres1.Submit_score); 
        }


        //from here down are all the helper calculation methods, mainly to do with the graphical representation 
        //of the game.

        private void add_canv_to_canv(Canvas canv_in_host, Canvas canv_in_client, double width_in, double height_in, int x_in, int y_in, double opacity_in, Color color_in)
        {
            // Add the canvas to a host (parent) canvas

            canv_in_client.Width = width_in;
            canv_in_client.Height = height_in;
            canv_in_client.Background = new SolidColorBrush(color_in);
            // The opacity is set on the brush, so only the background fades while child elements
            // keep full opacity.
            canv_in_client.Background.Opacity = opacity_in;
            canv_in_client.SetValue(Canvas.LeftProperty, (Double)x_in);
            canv_in_client.SetValue(Canvas.TopProperty, (Double)y_in);
            // Adding an element that already has a parent fails, which is why callers empty Map
            // before re-adding canvases.
            canv_in_host.Children.Add(canv_in_client);

        } //Add a canvas to a panel with location, and color specification

        /// <summary>
        /// Draws the background image at its natural size (Stretch.None) and scales it with a
        /// render transform from width_in by height_in to the destination size: for the call in
        /// start_game that is 650/390 ≈ 1.67 across and 500/311 ≈ 1.61 down. The title is centred
        /// over the scaled width, at 150 + 325 − 110 = 365.
        /// </summary>
        private void add_background(Canvas canv_in, double width_in, double height_in, double dest_width, double dest_height, int x_in, int y_in)
        {
            Image background = new Image();
            Image title = new Image();
            ScaleTransform myScaleTransform = new ScaleTransform();
            myScaleTransform.ScaleX =  dest_width / width_in;
            myScaleTransform.ScaleY = dest_height / height_in;
            // Scaling from the image's own top-left corner keeps it anchored at (x_in, y_in).
            myScaleTransform.CenterX = 0;
            myScaleTransform.CenterY = 0;

            RectangleGeometry myRectangleGeometry = new RectangleGeometry();
            title.Source = new BitmapImage(new Uri(@"Res/title4.png", UriKind.Relative));
            title.Height = 22;
            title.Width = 220;
            title.SetValue(Canvas.LeftProperty, x_in + dest_width / 2 - title.Width / 2);
            title.SetValue(Canvas.TopProperty, (Double)(y_in + 8));
            background.Source = new BitmapImage(new Uri(@"Res/gold.jpg", UriKind.Relative));
            background.Width = width_in;
            background.Height = height_in;
            background.SetValue(Canvas.LeftProperty, (Double)x_in);
            background.SetValue(Canvas.TopProperty, (Double)y_in);
            background.Stretch = Stretch.None;
            background.RenderTransform = myScaleTransform;
            canv_in.Children.Add(background);
            canv_in.Children.Add(title);
        }
        //add background with location parameters

        private void main_manu()
        {
            // Builds the mode menu, whose buttons pick tower, monster or solo play; Map is then
            // emptied so only the menu shows.
            Button tower_builder_button = new Button();
            tower_builder_button.Height = 30; tower_builder_button.Width = 150;
            tower_builder_button.Content = "play as tower builder";
            tower_builder_button.SetValue(Canvas.LeftProperty, 10.0);
            tower_builder_button.SetValue(Canvas.TopProperty, 20.0);
            tower_builder_button.Click += new RoutedEventHandler(connect_tower_and_start);

            Button monster_maker_button = new Button();
            monster_maker_button.Height = 30;
            monster_maker_button.Width = 150;
            monster_maker_button.Content = "play as monster maker";
            monster_maker_button.SetValue(Canvas.LeftProperty, 10.0);
            monster_maker_button.SetValue(Canvas.TopProperty, 70.0);
            monster_maker_button.Click += new RoutedEventHandler(connect_monster_and_start);

            Button solo_button = new Button();
            solo_button.Height = 30; solo_button.Width = 150;
            solo_button.Content = "play solo";
            solo_button.SetValue(Canvas.LeftProperty, 10.0);
            solo_button.SetValue(Canvas.TopProperty, 120.0);
            solo_button.Click += new RoutedEventHandler(start_game_solo);

            manu_canv.Children.Add(monster_maker_button);
            manu_canv.Children.Add(tower_builder_button);
            manu_canv.Children.Add(solo_button);

            while (Map.Children.Count > 0) Map.Children.RemoveAt(0);
            Map.Children.Add(manu_canv);
        }

        /// <summary>
        /// Monster mode. The page is built before connecting, so the board exists when
        /// connect_to_host starts the first level.
        /// </summary>
        private void connect_monster_and_start(object sender, RoutedEventArgs e)
        {
            player1.Player_type = player_type.player_monster;
            start_game(sender, e);
            connect_to_host(sender, e);
        }

        /// <summary>
        /// Returns to the menu without rebuilding the page: the timer stops, the board pauses and
        /// its canvases are emptied. A fresh player, presenter and game_board are then set up on
        /// the same canvases.
        /// </summary>
        private void exit_button(object sender, RoutedEventArgs e)
        {
            _timer.Stop();
            Game_board.Pause();

            while (board_canv.Children.Count > 0) board_canv.Children.RemoveAt(0);
            while (tower_canv.Children.Count > 0) tower_canv.Children.RemoveAt(0);
            while (selection_canv.Children.Count > 0) selection_canv.Children.RemoveAt(0);

            main_manu();
            player1 = new player(player_type.player_solo);
            // The status line shows the new player, the one the next board holds, as init makes it
            // show the first.
            while (player_canv.Children.Count > 0) player_canv.Children.RemoveAt(0);
            // Unhooks the old presenter from the static event before replacing it, as init does.
            player.update_player_visual -= new player.player_status_changed(Player_presenter.update_player_visual);
            Player_presenter = new player_presenter(player_canv, player1);
            player.update_player_visual += new player.player_status_changed(Player_presenter.update_player_visual);
                Game_board = new game_board(20, player1, board_canv, tower_canv, selection_canv, number_of_tiles, board_selection_canv, debug_text, scen_canv);
        }

        /// <summary>
        /// Tower mode, with the same order as connect_monster_and_start.
        /// </summary>
        void connect_tower_and_start(object sender, RoutedEventArgs e)
        {
            player1.Player_type = player_type.player_tower;
            start_game(sender, e);
            connect_to_host(sender, e);
        }

        /// <summary>
        /// Re-enables the Start button so the next level can be launched.
        /// </summary>
        public void level_ended()
        {
            B_level.IsEnabled = true;
        }

        /// <summary>
        /// Keeps the status line's level count in step with the board; game_over and win compute
        /// the score from this count.
        /// </summary>
        public void level_started()
        {
            Player_presenter.inc_level();
            Player_presenter.update_player_visual();
        }

        /// <summary>
        /// Replaces the client with one typed for the chosen role and routes its incoming tower
        /// points and level commands into the board.
        /// </summary>
        private void connect_to_host(object sender, RoutedEventArgs e)
        {
            client = new client_connection(player1.Player_type);
            client.Connect();
            client.point_recieved +=new client_connection.Point_trans(player_tower_placed);
            client.start_level_command +=new client_connection.Start(start_next_level);
            // The level starts on the board that start_game has just built, once the handlers
            // above are attached.
            start_next_level();
            // Set only after the first start_next_level call, so that call notifies the client
            // only if connected had already set the flag.
            is_connected = true;
        }

        /// <summary>
        /// Hides the instructions and starts a level, then stays disabled until level_ended fires.
        /// </summary>
        void next_level_button(object sender, RoutedEventArgs e)
        {
            B_level.IsEnabled = false;
            Map.Children.Remove(instruction_text);
            Game_board.Start(1);
        }

        /// <summary>
        /// Both branches start the board. Networked modes also call client.start_level when the
        /// link is marked live, and the client's start_level_command runs this method as well.
        /// </summary>
        private void start_next_level()
        {
            if (player1.Player_type != player_type.player_solo)
            {
                Game_board.Start(1);
                if (is_connected) client.start_level();
            }
            else
            {
                Game_board.Start(1);
            }
        }

        #region none_essential_methods

        //next are the methods that add decorations, on the player side, that facilitate the flow of the game and 
        //help the game seem complete 
        
        public void add_regular_frame(Canvas canv, Brush B)
        {
            // Draws four 5-pixel lines at −2 and at size +2, so the frame sits mostly outside the
            // canvas edges and does not cover the content.
            Line top = new Line();
            top.X1 = -2;
            top.X2 = canv.Width + 2;
            top.Y1 = -2;
            top.Y2 = -2;
            top.Stroke = B;
            top.StrokeThickness = 5;

            Line right = new Line();
            right.X1 = canv.Width + 2;
            right.X2 = canv.Width + 2;
            right.Y1 = -2;
            right.Y2 = canv.Height + 2;
            right.Stroke = B;
            right.StrokeThickness = 5;

            Line bottom = new Line();
            bottom.X1 = -2;
            bottom.X2 = canv.Width + 2;
            bottom.Y1 = canv.Height + 2;
            bottom.Y2 = canv.Height + 2;
            bottom.Stroke = B;
            bottom.StrokeThickness = 5;

            Line left = new Line();
            left.X1 = -2;
            left.X2 = -2;
            left.Y1 = -2;
            left.Y2 = canv.Height + 2;
            left.Stroke = B;
            left.StrokeThickness = 5;

            canv.Children.Add(top);
            canv.Children.Add(right);
            canv.Children.Add(bottom);
            canv.Children.Add(left);
        } //Adds a frame around the edge

        /// <summary>
        /// Frames the board in green but leaves a gap in the left and right sides, one tile either
        /// side of the middle. For a 345-wide board with 15 tiles, Width/2 ∓ Width/15 gives 172.5 ∓
        /// 23, so each side breaks from 149.5 to 195.5. Short ticks from x 0 to −12 mark the ends
        /// of the left gap. The vertical positions are computed from Width, so this relies on the
        /// board being square.
        /// </summary>
        public void add_frame(Canvas canv)
        {
            Line top0 = new Line();
            top0.X1 = -2;
            top0.X2 = -2;
            top0.Y1 = -2;
            top0.Y2 = canv.Width / 2 - canv.Width / number_of_tiles;
            top0.Stroke = new SolidColorBrush(Colors.Green);
            top0.StrokeThickness = 5;
            top0.Opacity = 0.9;

            Line top1 = new Line();
            top1.X1 = 0;
            top1.X2 = -12;
            top1.Y1 = canv.Width / 2 - canv.Width / number_of_tiles;
            top1.Y2 = canv.Width / 2 - canv.Width / number_of_tiles;
            top1.Stroke = new SolidColorBrush(Colors.Green);
            top1.StrokeThickness = 5;
            top1.Opacity = 0.9;

            Line left0 = new Line();
            left0.X1 = -2;
            left0.X2 = -2;
            left0.Y1 = canv.Width / 2 + canv.Width / number_of_tiles;
            left0.Y2 = canv.Height + 2;
            left0.Stroke = new SolidColorBrush(Colors.Green);
            left0.StrokeThickness = 5;
            left0.Opacity = 0.9;

            Line left1 = new Line();
            left1.X1 = 0;
            left1.X2 = -12;
            left1.Y1 = canv.Width / 2 + canv.Width / number_of_tiles;
            left1.Y2 = canv.Width / 2 + canv.Width / number_of_tiles;
            left1.Stroke = new SolidColorBrush(Colors.Green);
            left1.StrokeThickness = 5;
            left1.Opacity = 0.9;

            Line top = new Line();
            top.X1 = -2;
            top.X2 = canv.Width + 2;
            top.Y1 = -2;
            top.Y2 = -2;
            top.Stroke = new SolidColorBrush(Colors.Green);
            top.StrokeThickness = 5;
            top.Opacity = 0.9;

            Line bottom = new Line();
            bottom.X1 = -2;
            bottom.X2 = canv.Width + 2;
            bottom.Y1 = canv.Height + 2;
            bottom.Y2 = canv.Height + 2;
            bottom.Stroke = new SolidColorBrush(Colors.Green);
            bottom.StrokeThickness = 5;
            bottom.Opacity = 0.9;

            Line right0 = new Line();
            right0.X1 = canv.Width + 2;
            right0.X2 = canv.Width + 2;
            right0.Y1 = -2;
            right0.Y2 = canv.Width / 2 - canv.Width / number_of_tiles;
            right0.Stroke = new SolidColorBrush(Colors.Green);
            right0.StrokeThickness = 5;
            right0.Opacity = 0.9;

            Line right1 = new Line();
            right1.X1 = canv.Width + 2;
            right1.X2 = canv.Width + 2;
            right1.Y1 = canv.Width / 2 + canv.Width / number_of_tiles;
            right1.Y2 = canv.Height + 2;
            right1.Stroke = new SolidColorBrush(Colors.Green);
            right1.StrokeThickness = 5;
            Line right = new Line();
            right.X1 = canv.Width + 2;
            right.X2 = canv.Width + 2;
            right.Y1 = canv.Width / 2 - canv.Width / number_of_tiles;
            right.Y2 = canv.Width / 2 + canv.Width / number_of_tiles;
            right.Stroke = new SolidColorBrush(Colors.Black);
            right.StrokeThickness = 5;

            canv.Children.Add(top0);
            canv.Children.Add(top1);
            canv.Children.Add(left0);
            canv.Children.Add(left1);
            canv.Children.Add(top);
            canv.Children.Add(bottom);
            canv.Children.Add(right0);
            canv.Children.Add(right1);
            right1.Opacity = 0.9;
        }


        #endregion

        #region input_and_communications

        /// <summary>
        /// Called by the client's point_recieved event; the point and image key go to the board's
        /// host_place_tower.
        /// </summary>
        public void player_tower_placed(Point P, image_key key)
        {
            Game_board.host_place_tower(P.RPoint, key);
        }

        public void game_started()
        {
            _timer.Start();
        }

        /// <summary>
        /// Monster players cannot click the board. Other players' clicks go to the board in canvas
        /// coordinates and, in networked modes, are also sent through the client when the link is
        /// live.
        /// </summary>
        void board_mouse_left_down(object sender, MouseButtonEventArgs e)
        {
            if (player1.Player_type != player_type.player_monster)
            {
                System.Windows.Point P = e.GetPosition(board_canv);
                Point P1 = new Point(P.X, P.Y);
                Game_board.board_mouse_left(P1.RPoint);
                if (player1.Player_type != player_type.player_solo) {
                    if (is_connected) client.UpdatePoints(P1);
                }
            }
            
        }

        /// <summary>
        /// Tower panel clicks go to the board for every player type, converted to canvas
        /// coordinates the same way.
        /// </summary>
        private void tower_mouse_left_down(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point P = e.GetPosition(tower_canv);
            Point P1 = new Point(P.X, P.Y);
            Game_board.tower_mouse_left(P1.RPoint);
        }

        private void Map_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape ends the board's run state, while P pauses the board: game_loop does nothing
            // until unPause. Neither key stops the dispatcher timer.
            if (e.Key == Key.Escape) { Game_board.end_threads(); }
            if (e.Key == Key.P) { Game_board.Pause(); }
        }

        /// <summary>
        /// Runs once per timer tick; stopping _timer, as game_over, win and exit_button do, halts
        /// the board's loop.
        /// </summary>
        private void game_loop(object sender, EventArgs e)
        {
            Game_board.game_loop();
        }

        #endregion
    }
}
