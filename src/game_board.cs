/*
 * Runs one tower-defense board in Silverlight: the constructor loads the images, builds the map,
 * tower picker, selection presenters and Scenario, then wires their events back into this class.
 * An outside caller drives game_loop. Each call that is not paused moves monsters, lets towers
 * fire through creat_shot and hit-tests shots. Every few calls it also animates, then sweeps the
 * shot, tower, monster and effect lists and checks for a loss or a win. Placing a tower takes two
 * steps: CreatTower only queues TowerToAdd, and the next UpdateTowerList keeps it or rolls it
 * back. Monster_list is the one list shared with the Scenario and handed to towers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Ink;
using System.Windows.Shapes;
using System.Windows.Media.Animation;



namespace SilverlightApplication3
{
    /// <summary>
    /// Game objects are added by event handlers (Add_monster, creat_shot, CreatTower) but are
    /// removed only in the Update* sweeps, which walk their lists backwards.
    /// </summary>
    public class game_board
    {
        public delegate void general_delegate();
        private game_state Game_state;
        private map Map;
        private area_to_place _area_to_place;
        /// <summary>
        /// The instance made in the constructor is passed to the Scenario and to every tower's
        /// time_event, so it has to stay the same object for the whole game.
        /// </summary>
        private List<thing> Monster_list = new List<thing>();
        private List<thing> Tower_list = new List<thing>();
        private List<thing> Shot_list = new List<thing>();
        private List<thing> Temp_Shot_list = new List<thing>();
        private List<thing> Temp_Monster_list = new List<thing>();
        /// <summary>
        /// Holds upgrade, monster-death and laser effects; UpdateVisualEffects casts every entry to
        /// game_visual_effects, so only that type may be added.
        /// </summary>
        private List<object> visual_effects = new List<object>();
        private time_control Time_control = new time_control(100, 5);
        private bool pause = false;
        /// <summary>
        /// Pending tower set by CreatTower and used up by the next UpdateTowerList, which clears it
        /// whether or not it was placed; a second CreatTower before that overwrites it.
        /// </summary>
        private tower TowerToAdd = null;
        private debug_time Debug_time = new debug_time(20, 20);
        private Scenario scenario1 = null;
        private visual_controler visual_control;
        private Canvas game_board_canv = null;
        private Canvas tower_select_canv;
        private Canvas board_select_canv;
        private Canvas _scen_canv;
        private TextBox debug_text;
        private tower_select tower_select_area;
        private selection_presenter selection_present;
        private selection_presenter board_selection_present;
        private player player1;

        /// <summary>
        /// With the value 2, the counter below reaches 3 on every third game_loop call, so
        /// Tick_animation runs once per max_ticks_to_animate + 1 ticks.
        /// </summary>
        private int max_ticks_to_animate = 2;
        private int ticks_to_animate = 0;
        // algo
        private Point start_point;

        /// <summary>
        /// These two events re-raise the Scenario's level events to whoever holds the board.
        /// </summary>
        public delegate void scen_delegate_end_level();
        public event scen_delegate_end_level level_ended;
       public delegate void scen_delegate_start_level();
        public event scen_delegate_start_level level_started;

        /// <summary>
        /// Created in the constructor; their media elements are attached to the board canvas in
        /// Start.
        /// </summary>
        private sound_control sound_die=null;
        private sound_control sound_flee=null;
        

        /// <summary>
        /// The steps must run in this order: the map has to exist before its tile size feeds thing,
        /// area_to_place, visual_control and the monster rectangle, and visual_control needs its
        /// images before the picker's towers get visuals. number_of_tiles_in goes to map and also
        /// picks the entrance row.
        /// </summary>
        public game_board(int ticks_to_animate_in,player player_in, Canvas board_canv_in , Canvas tower_select_canv_in,Canvas thing_selected,int number_of_tiles_in,Canvas board_select_canv_in,TextBox debug_text_in,Canvas scen_canv_in)
        {
            if (scenario1 != null) scenario1.Pause();
         
            _scen_canv = scen_canv_in;
            debug_text = debug_text_in;
            board_select_canv = board_select_canv_in;
            
           
           
            



         
            // The animation tick runs once every ticks_to_animate_in + 1 game_loop calls.
            max_ticks_to_animate = ticks_to_animate_in;
         
              game_board_canv = board_canv_in;
              tower_select_canv = tower_select_canv_in;
              player1 = player_in;
              pause = true;
              Game_state = game_state.start;
              sound_die = new sound_control("Res/bye1.mp3");
              sound_flee = new sound_control("Res/papai.mp3");
              Monster_list = new List<thing>();
              Tower_list = new List<thing>();
              Shot_list = new List<thing>();
              Temp_Shot_list = new List<thing>();
              Temp_Monster_list = new List<thing>();
              visual_effects = new List<object>();
              Time_control = new time_control(100, 5);

              // Leaves the board unpaused, so game_loop does work as soon as it is called.
              pause = false;

              // Ten monster, five tower and five shot images plus one background tile are created,
              // sized and given a source here, then registered with visual_control in this same
              // order.
              Image monster_image1 = new Image();
                    Image monster_image2 = new Image();
                    Image monster_image3 = new Image();
                    Image monster_image4 = new Image();
                    Image monster_image5 = new Image();
                    Image monster_image6 = new Image();
                    Image monster_image7 = new Image();
                    Image monster_image8 = new Image();
                    Image monster_image9 = new Image();
                    Image monster_image10 = new Image();
        

                    Image tower_image1 = new Image();
                    Image tower_image2 = new Image();
                    Image tower_image3 = new Image();
                    Image tower_image4 = new Image();
                    Image tower_image5 = new Image();
                  
                    Image shot_image1 = new Image();
                    Image shot_image2 = new Image();
                    Image shot_image3 = new Image();
                    Image shot_image4 = new Image();
                    Image shot_image5 = new Image();

                Image background_image = new Image();
                   

                    // The first three monster images are wider than tall (75x25 and 90x30); the
                    // rest are 30x30.
                    monster_image1.Width = 75;
                    monster_image1.Height = 25;

                    monster_image2.Width = 90;
                    monster_image2.Height = 30;

                    monster_image3.Width = 90;
                    monster_image3.Height = 30;

                    monster_image4.Width = 30;
                    monster_image4.Height = 30;

                    monster_image5.Width = 30;
                    monster_image5.Height = 30;

                    monster_image6.Width = 30;
                    monster_image6.Height = 30;

                    monster_image7.Width = 30;
                    monster_image7.Height = 30;

                    monster_image8.Width = 30;
                    monster_image8.Height = 30;

                    monster_image9.Width = 30;
                    monster_image9.Height = 30;

                    monster_image10.Width = 30;
                    monster_image10.Height = 30;

                    tower_image1.Width = 30;
                    tower_image1.Height = 30;

                    tower_image2.Width = 30;
                    tower_image2.Height = 30;

                    tower_image3.Width = 30;
                    tower_image3.Height = 30;

                    tower_image4.Width = 30;
                    tower_image4.Height = 30;

                    tower_image5.Width = 30;
                    tower_image5.Height = 30;

                    shot_image1.Width = 10;
                    shot_image1.Height = 10;

                    shot_image2.Width = 10;
                    shot_image2.Height = 10;

                    shot_image3.Width = 15;
                    shot_image3.Height = 15;

                    shot_image4.Width = 10;
                    shot_image4.Height = 10;

                    shot_image5.Width = 15;
                    shot_image5.Height = 15;

                    background_image.Width = 30;
                    background_image.Height = 30;

                    monster_image1.Source = new BitmapImage(new Uri("Res/monster_sil1.png", UriKind.Relative));
                    monster_image2.Source = new BitmapImage(new Uri("Res/monster2.png", UriKind.Relative));
                    monster_image3.Source = new BitmapImage(new Uri("Res/monster3.png", UriKind.Relative));
                    monster_image4.Source = new BitmapImage(new Uri("Res/monster4.png", UriKind.Relative));
                    monster_image5.Source = new BitmapImage(new Uri("Res/monster5.png", UriKind.Relative));
                    monster_image6.Source = new BitmapImage(new Uri("Res/monster6.png", UriKind.Relative));
                    monster_image7.Source = new BitmapImage(new Uri("Res/monster7.png", UriKind.Relative));
                    monster_image8.Source = new BitmapImage(new Uri("Res/monster8.png", UriKind.Relative));
                    monster_image9.Source = new BitmapImage(new Uri("Res/monster9.png", UriKind.Relative));
                    monster_image10.Source = new BitmapImage(new Uri("Res/monster10.png", UriKind.Relative));

                    tower_image1.Source = new BitmapImage(new Uri("Res/tower1.png", UriKind.Relative));
                    tower_image2.Source = new BitmapImage(new Uri("Res/tower2.png", UriKind.Relative));
                    tower_image3.Source = new BitmapImage(new Uri("Res/tower3.png", UriKind.Relative));
                    tower_image4.Source = new BitmapImage(new Uri("Res/tower4.png", UriKind.Relative));
                    tower_image5.Source = new BitmapImage(new Uri("Res/tower5.png", UriKind.Relative));

                    shot_image1.Source = new BitmapImage(new Uri("Res/shot1.png", UriKind.Relative));
                    shot_image2.Source = new BitmapImage(new Uri("Res/shot2.png", UriKind.Relative));
                    shot_image3.Source = new BitmapImage(new Uri("Res/shot3.png", UriKind.Relative));
                    shot_image4.Source = new BitmapImage(new Uri("Res/shot4.png", UriKind.Relative));
                    shot_image5.Source = new BitmapImage(new Uri("Res/shot5.png", UriKind.Relative));

                    background_image.Source = new BitmapImage(new Uri("Res/background2.png", UriKind.Relative));
                   

                    
                    
                    // Initialize Map board
                    


          Map = new map(new Rectangle(0, 0,
                         (int)Math.Floor(board_canv_in.Width),
                         (int)Math.Floor(board_canv_in.Height)),
                         number_of_tiles_in);


          // These are static, so they apply to every thing, and building a second game_board would
          // change them for the first one too.
          thing.map_dim = Map.Map_board;
          thing.tile_size = Map.tile_size;
          
 
          // Draws the tile grid onto the board canvas once; nothing later redraws it.
          Map.Draw_squares(board_canv_in);


          // Highlight of one tile that follows the cursor to show where a tower would go.
          _area_to_place = new area_to_place(new Size((int)Map.tile_size,(int)Map.tile_size));
            // Initialize Tower Select area
          tower_select_area = new tower_select(new Rectangle(5, 5,
                         (int)Math.Floor(tower_select_canv_in.Width) - 5,
                         (int)Math.Floor(tower_select_canv_in.Height) - 5), 5,20);
          // When the picker changes a tower's look, game_update_visual_tower gives it its image
          // again.
          tower_select_area.update_visual_tower +=new tower_select.update_visual(game_update_visual_tower);
          // Two presenters: selection_present shows the tower type being bought, and
          // board_selection_present shows towers and monsters on the board and reports upgrades.
          selection_present = new selection_presenter(thing_selected,player_in);
          board_selection_present = new selection_presenter(board_select_canv_in, player_in);
          board_selection_present.tower_upgraded +=new selection_presenter.visual_delegate(tower_upgraded);
         
          
          // Hovering or choosing in the picker shows the tower's attributes through
          // selection_present.
          tower_select_area.present_tower_attrib += new tower_select.update_visual(selection_present.show_tower_to_buy);
          // The tile size is cast to int, so any fractional part is dropped before visual_control
          // gets it.
          visual_control = new visual_controler((int)Map.tile_size);  
         
            visual_control.add_image(monster_image1);
            visual_control.add_image(monster_image2);
            visual_control.add_image(monster_image3);
            visual_control.add_image(monster_image4);
            visual_control.add_image(monster_image5);
            visual_control.add_image(monster_image6);
            visual_control.add_image(monster_image7);
            visual_control.add_image(monster_image8);
            visual_control.add_image(monster_image9);
            visual_control.add_image(monster_image10);
            visual_control.add_image(tower_image1);
            visual_control.add_image(tower_image2);
            visual_control.add_image(tower_image3);
            visual_control.add_image(tower_image4);
            visual_control.add_image(tower_image5);
            visual_control.add_image(shot_image1);
            visual_control.add_image(shot_image2);
            visual_control.add_image(shot_image3);
            visual_control.add_image(shot_image4);
            visual_control.add_image(shot_image5);
            visual_control.add_image(background_image);

          // Fills the picker with the five buyable tower types at 15x15.
          tower_select_area.add_tower(image_key.tower, new Size(15, 15));
          tower_select_area.add_tower(image_key.tower2, new Size(15, 15));
          tower_select_area.add_tower(image_key.tower3, new Size(15, 15));
          tower_select_area.add_tower(image_key.tower4, new Size(15, 15));
          tower_select_area.add_tower(image_key.tower5, new Size(15, 15));

          // Each picker tower is drawn on the tower select canvas, not on the board.
          foreach (tower t in tower_select_area.tower_list) {
              tower_select_canv.Children.Add(t.visual);
              visual_control.set_visual(t);

          
                 
          }

            // Initialize Scenario

          Rectangle monster_rect = new Rectangle(0, 0, (int)Map.tile_size - 3, (int)Map.tile_size - 3);
          // The entrance is column 0 and the middle row: with 11 tiles, the integer division 11/2
          // gives 5 before the cast, so Floor changes nothing and the tile is (0,5).
          start_point = Map.loc_to_pos(new Point(0,Math.Floor((double)(number_of_tiles_in/2))));
          // Monsters are 3 px smaller than a tile on each side (27x27 with a 30 px tile), and the
          // Scenario adds them to the shared Monster_list.
          scenario1 = new Scenario(start_point,monster_rect,Monster_list,40,400,_scen_canv,visual_control);   
          // The Scenario spawns through Add_monster, which also recomputes paths.
          scenario1.add_monster +=new Scenario.scen_delegate(Add_monster);
          scenario1.level_ended += new Scenario.scen_delegate_end_level(board_interface_level_ended);
          scenario1.level_started += new Scenario.scen_delegate_start_level(board_interface_level_started);


            // Show Visuals
          game_board_canv.Children.Add(_area_to_place.Background);


        // add mouse event listeners
          game_board_canv.MouseLeave += new MouseEventHandler(game_board_canv_MouseLeave);
          game_board_canv.MouseEnter += new MouseEventHandler(game_board_canv_MouseEnter);
          game_board_canv.MouseMove += new MouseEventHandler(game_board_canv_MouseMove);

          // With no monsters yet, update_paths only checks that the start tile is free, and its
          // result is ignored.
          player1.update_visual();
          update_paths();
         
        }



        

        /// <summary>
        /// Hides the placement highlight while the cursor is off the board.
        /// </summary>
        void game_board_canv_MouseLeave(object sender, MouseEventArgs m)
        {
            _area_to_place.disable();
        }

        /// <summary>
        /// Runs MouseMove at once so the highlight jumps to the tile under the cursor, or stays
        /// hidden, instead of showing at its old spot.
        /// </summary>
        void game_board_canv_MouseEnter(object sender, MouseEventArgs m)
        {
           _area_to_place.enable();
           game_board_canv_MouseMove(sender, m);
        }

        /// <summary>
        /// The highlight shows only while a tower type is chosen and the tile under the cursor is
        /// free. Turning the cursor into a tile location and back gives that tile's own pixel
        /// position.
        /// </summary>
        void game_board_canv_MouseMove(object sender, MouseEventArgs m)
        {
            if (tower_select_area.Is_selected)
            {
                Point  temp_p =  Map.pos_to_loc(new Point(m.GetPosition(game_board_canv).X, m.GetPosition(game_board_canv).Y));
                if (temp_p != null) {
                    if (Map.tile_not_taken(temp_p))
                    {
                        _area_to_place.Location = Map.loc_to_pos(temp_p);
                        _area_to_place.enable();
                        _area_to_place.tick();
                    }
                    else
                    {
                        _area_to_place.disable();
                    }
            
                    
                }
            }
            else
            {
                _area_to_place.disable();
            }
        }

        /// <summary>
        /// Puts a 10x20 upgrade image centred over the tower's tile: a tower at x = 60 on 30 px
        /// tiles gives a left of 60 + 15 - 5 = 70. UpdateVisualEffects ticks it until it turns
        /// itself off.
        /// </summary>
        public void  tower_upgraded(tower t)
        {
            Image temp = new Image();
            temp.Width = 10;
            temp.Height = 20;
            temp.Source = new BitmapImage(new Uri("Res/upgrade_effect.png", UriKind.Relative));
            temp.SetValue(Canvas.LeftProperty, t.Location.RPoint.X + Map.tile_size / 2 -temp.Width/2);
            temp.SetValue(Canvas.TopProperty, (double)(t.Location.RPoint.Y));

            upgrade_effect p = new upgrade_effect(temp, game_board_canv, 100);
            visual_effects.Add(p);

            p.start();
        }

        /// <summary>
        /// Called only for killed monsters: plays the death sound and floats a yellow "+gold" label
        /// where the monster was, e.g. "+5" for a Gold_price of 5.
        /// </summary>
        public void monster_died(monster m)
        {
            sound_die.play();

            TextBlock temp_tb = new TextBlock();
            temp_tb.SetValue(Canvas.LeftProperty, (double)(m.Location.RPoint.X));
            temp_tb.SetValue(Canvas.TopProperty, (double)(m.Location.RPoint.Y));
            temp_tb.Width = 3;
            temp_tb.Height = 3;
            temp_tb.FontSize = 9;
            temp_tb.Text = "+" + m.Gold_price.ToString();
            temp_tb.Foreground = new SolidColorBrush(Colors.Yellow);

            monster_die_effect p = new monster_die_effect(temp_tb, game_board_canv, 100);
            visual_effects.Add(p);

            p.start();

        }

        /// <summary>
        /// Re-raises the Scenario's level-end event to this board's subscribers.
        /// </summary>
        public void board_interface_level_ended()
        {
            level_ended();
            
        }
        public void board_interface_level_started()
        {
             level_started();
        }
        // gets the tower, updates its visual
        public void game_update_visual_tower(tower t) {

            visual_control.set_visual(t);
        
        }
        /// <summary>
        /// Media elements are added only if they have no parent yet, so calling Start again does
        /// not add them twice. Only a player_solo board starts the scenario here; scenario_delay is
        /// not read.
        /// </summary>
        public void Start(int scenario_delay)
        {
            if (sound_die.M.Parent == null)
            {
                game_board_canv.Children.Add(sound_die.M);
            }
            if (sound_flee.M.Parent == null)
            {
                game_board_canv.Children.Add(sound_flee.M);
            }
            if (player1.Player_type == player_type.player_solo)
                scenario1.start_game();
            pause = false;
            
        }
        /// <summary>
        /// Called through the Scenario's add_monster event. After the new monster is listed, every
        /// monster's path is recomputed, the new one included.
        /// </summary>
        public void Add_monster(monster m)
        {
                    visual_control.set_visual(m);
                    
        game_board_canv.Children.Add(m.visual);
        Monster_list.Add(m);

        update_paths();
        

        }

        /// <summary>
        /// Queues a tower of the given type at a point without using the picker's selection; it is
        /// placed on the next game_loop, like a click.
        /// </summary>
        public void host_place_tower(Sys_Point P, image_key key)
        {
            CreatTower(new Point(P.X, P.Y), key);
        }

        /// <summary>
        /// CreatTower returns non-null only when the clicked tile already holds a tower, and that
        /// tower is then offered for upgrade. A free tile queues a purchase and returns null.
        /// </summary>
        public void board_mouse_left(Sys_Point P)
        {
            if (tower_select_area.Is_selected)
            {
                tower temp = CreatTower(new Point(P.X, P.Y),tower_select_area.Image_Key);
                if (temp != null)
                 board_selection_present.show_tower_to_upgrade(temp);
            }
        }

        // sends the point to the tower select area to update selected
        public void tower_mouse_left(Sys_Point P)
        {
            tower_select_area.mouse_left(P);
        
        }
        /// <summary>
        /// Clears the picker's selection, which also hides the placement highlight on the next
        /// mouse move.
        /// </summary>
        public void DeSelect()
        {
            tower_select_area.mouse_right();
            
        }
        public void end()
        {
            scenario1.end();
        }
       
        /// <summary>
        /// Setting pause makes game_loop do nothing, and the Scenario is paused as well so spawning
        /// stops too.
        /// </summary>
        public void Pause()
        {
            pause = true;
            scenario1.Pause();
        }
       
        public void unPause()
        {
            pause = false;
            scenario1.unPause();
        }
        /// <summary>
        /// Only records the end state; game_loop does not check Game_state.
        /// </summary>
        public void end_threads()
        {
            Game_state = game_state.end;
        }
       
        /// <summary>
        /// Passed to towers as their fire callback during Tick_action. The new shot is drawn, given
        /// its image and added to Shot_list, where the same tick's shot loop still reaches it.
        /// </summary>
        public void creat_shot(shot Newshot)
        {
            game_board_canv.Children.Add(Newshot.visual);
            visual_control.set_shot_visual(Newshot);
            Shot_list.Add(Newshot);

            
           
        }
        /// <summary>
        /// Builds a tower of the matching subclass with a size x size rectangle at st and location
        /// P; any key not listed falls back to tower1.
        /// </summary>
        public static tower key_to_tower(image_key image_key_in,Point P,int size,Point st)
        {
            tower temp;
            switch (image_key_in)
            {
                case image_key.tower:
                    temp = new tower1(new Rectangle(st.RPoint.X,
                        st.RPoint.Y,size,size),P);
                    break;
                case image_key.tower2:
                    temp = new tower2(new Rectangle(st.RPoint.X,
                        st.RPoint.Y, size, size), P);
                    break;
                case image_key.tower3:
                    temp = new tower3(new Rectangle(st.RPoint.X,
                        st.RPoint.Y, size, size), P);
                    break;
                case image_key.tower4:
                    temp = new tower4(new Rectangle(st.RPoint.X,
                        st.RPoint.Y, size, size), P);
                    break;
                case image_key.tower5:
                    temp = new tower5(new Rectangle(st.RPoint.X,
                        st.RPoint.Y, size, size), P);
                    break;
                default:
                    temp = new tower1(new Rectangle(st.RPoint.X,
                        st.RPoint.Y, size, size), P);
                    break;
            }
            return temp;
        }
        /// <summary>
        /// Only queues a tower on a free tile inside the board and returns null; gold, map
        /// occupancy and path checks wait for UpdateTowerList. On a taken tile it returns the tower
        /// already there. A point outside the board also returns null.
        /// </summary>
        public tower CreatTower(Point location_in, image_key image_key_in)
        {
            

            if (Map.Map_board.Contains(location_in.RPoint))
            {
                Point temp = Map.pos_to_loc(location_in);
                if (Map.tile_not_taken(temp)){

                    temp = Map.loc_to_pos(temp);
                    // The tower is made 5 px larger than a tile, and its rectangle starts at
                    // (0,0).
                    TowerToAdd=key_to_tower(image_key_in, temp, (int)Map.tile_size + 5,new Point(0,0));
                    visual_control.set_background(TowerToAdd);
                    return null;

                }
                else
                {
                    return Map.loc_to_tower(temp);
                }
              
            } return null;
            
        }
        // METHODS THAT SERVE THE MAP

        public List<Rectangle> find_shortest_path(double x, double y)
        {
            // Asks the map for a tile path from the given pixel position; update_paths passes each
            // monster's current location.
            return Map.find_path(new Point(x, y));

        }

        // Updates list of shots- remove those that are disabled
        public void UpdateShotList(List<thing> list)
        {
            // Walks backwards so RemoveAt never shifts an item that has not been checked yet; with
            // 3 shots, indexes 2, 1, 0 are visited.
            int i = list.Count;
            while (i > 0)
            {
                i -= 1;
                if (!list.ElementAt(i).Enabled)
                {
                    game_board_canv.Children.Remove(list.ElementAt(i).visual);
                    list.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// A disabled monster is either killed, giving gold and the floating label, or it escaped,
        /// costing one life unless the player is already dead. Either way the player display is
        /// refreshed and the monster is removed.
        /// </summary>
        public void UpdateMonstersList(List<thing> list)
        {
            int i = list.Count;
            while (i > 0)
            {
                i -= 1;
                monster m = (monster)list.ElementAt(i);
                if (!m.Enabled)
                {
                    // before we say good bye to the monster, we have to check 
                    //a few things. if the monster was killed, we give the player
                    // gold, and show him an effect screen of gold earned.
                    //also, lets play a sound
                    // if the monster escaped, lets take a life aaaaaand play
                    // sound :)
                    
                    if (m.Killed)
                    {
                        player1.Gold += m.Gold_price;
                        monster_died(m);
                    }
                      else
                      {
                          if (player1.is_dead())
                          {
                          }
                          else
                          {
                              player1.Lifes -= 1;
                              
                              sound_flee.play();
                           }
                      }
                    
                    player1.update_visual();
                    game_board_canv.Children.Remove(m.visual);
                    list.RemoveAt(i);

                }
            }
            // A pending spawn flag from the Scenario makes every path get recomputed once, and the
            // flag is then cleared.
            if (scenario1.Monster_added)
            {
                update_paths();
                scenario1.Monster_added = false;
            }
            

        }
        /// <summary>
        /// First commits or rejects the pending tower, then removes disabled towers. A tower is
        /// rejected if it overlaps a monster (that monster is shown instead), if it costs more than
        /// the gold held (equal cost is allowed), or if it would block a path.
        /// </summary>
        public void UpdateTowerList(List<thing> list)
        {
            int price_of_tower = 0;
            // check if tower_to add not inside monster
            monster m=tower_on_monster(TowerToAdd);

            if (m==null)
            {
                if (TowerToAdd != null && TowerToAdd.Cost <= player1.Gold)
                {
                    price_of_tower = TowerToAdd.Cost;

                    list.Add(TowerToAdd);
                    game_board_canv.Children.Add(TowerToAdd.background);
                    game_board_canv.Children.Add( TowerToAdd.visual);
                    visual_control.set_visual(TowerToAdd);
                    // The tower goes on the map before update_paths so the path search treats its
                    // tile as blocked.
                    Map.Place_Tower(new Point(TowerToAdd.GetRect().X,
                        TowerToAdd.GetRect().Y), TowerToAdd);
                    // If the entrance is blocked or any monster loses its route, every addition is
                    // undone and the price drops to 0, so the player pays nothing.
                    if (!update_paths())
                    {
                        list.Remove(TowerToAdd);
                        game_board_canv.Children.Remove(TowerToAdd.background);
                        game_board_canv.Children.Remove(TowerToAdd.visual);
                        Map.Remove_Tower(new Point(TowerToAdd.GetRect().X, TowerToAdd.GetRect().Y));
                        price_of_tower = 0;
                    }
                    player1.Gold -= price_of_tower;
                    player1.update_visual();
                }
            }
            else
            {
                board_selection_present.show_monster_onboard(m);
            }
                
            // Cleared in every case, so a rejected placement is not tried again on the next tick.
            TowerToAdd = null;
            // Disabled towers leave the canvas and free their map tile; paths are recomputed once
            // after the whole sweep, not once per tower.
            int i = list.Count;
            bool has_deleted_tower = false;
            while (i > 0)
            {
                i -= 1;
                tower temp_tower = (tower)list.ElementAt(i);
                if (!temp_tower.Enabled)
                {
                    has_deleted_tower = true;
                    game_board_canv.Children.Remove(temp_tower.visual);
                    game_board_canv.Children.Remove(temp_tower.background);
                    list.RemoveAt(i);
                    Map.Remove_Tower(temp_tower.Location);


                }
            }
            if (has_deleted_tower)
                update_paths();

        }

        /// <summary>
        /// Ticks live effects and removes those that have turned themselves off; it also handles a
        /// pending Scenario spawn flag, the same as UpdateMonstersList.
        /// </summary>
        public void UpdateVisualEffects(List<object> list)
        {
            int i = list.Count;
            while (i > 0)
            {
                i -= 1;
                game_visual_effects effect = (game_visual_effects)(list.ElementAt(i));
                if (!effect.Enabled)
                {
                    list.RemoveAt(i);
                }
                else
                {
                    effect.tick();
                }


            }

            if (scenario1.Monster_added)
            {
                update_paths();
                scenario1.Monster_added = false;
            }

        }

       
        /// <summary>
        /// Removes disabled monsters under a lock on the list and gives one gold per enabled
        /// monster per call: three live monsters give +3 each time.
        /// </summary>
        public void UpdateMonstersList_player_monster(List<thing> list)
        {
            lock (list)
            {
                int i = list.Count;
                while (i > 0)
                {
                    i -= 1;
                    monster temp_monster = (monster)list.ElementAt(i);
                    if (!temp_monster.Enabled)
                    {
                        player1.update_visual();
                        game_board_canv.Children.Remove(temp_monster.visual);
                        list.RemoveAt(i);
                    }
                    else
                    {
                        player1.Gold += 1;
                    }
                }
            }
        }





        /// <summary>
        /// Returns false if no path exists from the entrance. Otherwise it gives every monster a
        /// new path from where it stands, stopping at the first monster whose new_path reports
        /// failure.
        /// </summary>
        private bool update_paths()
        {
            if (!Map.path_free(start_point)) return false; 
            int i = 0;
            bool answer = true;
            while (i < Monster_list.Count && answer)
            {
                monster temp = (monster)(Monster_list.ElementAt(i));
                if (!temp.new_path(find_shortest_path(temp.Location.X, temp.Location.Y)))
                    answer = false;
                i++;
            }
            return answer;
        } 
       

        /// <summary>
        /// Returns the first monster whose rectangle meets the tower's, or null when the tower is
        /// null or nothing overlaps.
        /// </summary>
        private monster  tower_on_monster(tower t)
        {
            

            int i = 0;
            if (t == null) return null;
            monster answer = null;
            while (i < Monster_list.Count && answer==null)
            {
                if (geometry.rect1_intersect_rect2(Monster_list.ElementAt(i).GetRect(),t.GetRect()))
                    answer= (monster)(Monster_list.ElementAt(i));

                i++;
            }
            return answer;
        }

     



        // gets a tick (here called mesage) from gameloop. 
        // action if for things affected by time, like monster legs move
        //probably the most important part
        // each monster gets a time event, and updates itself
        public void Tick_action()
        {
            // Monsters move before towers aim, so towers fire at this tick's positions. Towers get
            // Monster_list itself, and neither list may gain or lose items inside these foreach
            // loops.
            foreach (monster m in Monster_list)
            {
                m.time_event();

            }
            foreach (tower tower_in in Tower_list)
            {
                tower_in.time_event(Monster_list, new tower.Tdelegate(creat_shot));
            }

          
            int i = 0;
            // The count is read after the towers have fired, so shots created this tick also move
            // and are hit-tested.
            int size = Shot_list.Count;
            shot temp_shot;
            for (i = 0; i < size; i++)
            {
                temp_shot = (shot)(Shot_list.ElementAt(i));
                    temp_shot.time_event();
                    check_shot_hit(temp_shot);
            }

           
        }

        // Action for things that do not have effect on game logic, 
        // but only on visuals. 
        


      public void Tick_animation()
        {
            // Only visual frame changes, run every max_ticks_to_animate + 1 game_loop calls.
            foreach (monster m in Monster_list)
            {

                m.visual_time_event();

            }
            
        }


        // gets a shot, runs it and all monsters through intersect, and if there is one, it
        // just sends the monster the damage info

        private void check_shot_hit(shot s)
        {
            // Scans monsters from the last one back. A normal shot stops after its first hit, the
            // most recently added overlapping monster, while an Area_damage shot hits every
            // monster it overlaps. Each hit monster gets its own copy of the shot's condition.
            int reverse_i = Monster_list.Count;
            bool not_finished = false;

            while (reverse_i > 0 && !not_finished)
            {

                reverse_i -= 1;
                monster temp_monster = (monster)Monster_list.ElementAt(reverse_i);
                if (temp_monster.GetRect().IntersectsWith(s.Rect_for_colision()))
                {
                    // Shots named "shot4" also start a short laser effect at the collision point
                    // for every monster they hit.
                    if (s.Name == "shot4")
                    {
                        laser_effect p = new laser_effect(s.point_for_colision,
                        game_board_canv, 6);
                        visual_effects.Add(p);

                        p.start();
                    }
                    if (s.Condition != null)
                    {
                        
                        temp_monster.hit(s.Damage, new object_condition(s.Condition.Condition,s.Condition.Time_left,s.Condition.Power));
                    }
                    else
                        temp_monster.hit(s.Damage, null);
                    // A shot disables itself only once its Shottime is below zero; UpdateShotList
                    // removes it later in the same game_loop.
                    if (s.Shottime < 0)
                        s.Enabled = false;
                    if (!s.Area_damage)
                        not_finished = true;



                }
                
            }
        }




        /// <summary>
        /// game_loop raises these: game_over when the player is dead, and win once the scenario
        /// stage reaches 200 and no monsters remain.
        /// </summary>
        public event general_delegate game_over;
        public event general_delegate win;
        /// <summary>
        /// The order matters. Actions come first, then the sweeps, so a queued tower is committed
        /// after this tick's movement. Monsters are settled for gold and lives before the presenter
        /// refreshes, and the Scenario ticks before the end checks. A loss is checked before a win.
        /// </summary>
        public void game_loop()
        {
            if (!pause)
            {
                Game_state = game_state.running;
                Tick_action();
                // The counter goes 1, 2, 3; at 3 it passes the default maximum of 2, resets and
                // animates.
                ticks_to_animate++;
                if (ticks_to_animate > max_ticks_to_animate)
                {
                    ticks_to_animate = 0;
                    Tick_animation();
                }

                UpdateShotList(Shot_list);
                UpdateTowerList(Tower_list);
                UpdateMonstersList(Monster_list);
                board_selection_present.update_visual();
                UpdateVisualEffects(visual_effects);
                scenario1.tick();
                if (player1.is_dead())
                {
                    game_over();
                    end();

                }
                else
                {
                    // Both conditions are needed: the stage alone does not win while any monster
                    // is still on the board.
                    if (scenario1.Stage >= 200 && Monster_list.Count == 0)
                    {
                        win();
                        end();
                    }

                }
            }
        }

        
            



        
    }
}
