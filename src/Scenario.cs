/*
 * Drives monster waves through a counter of rounds and levels that tick moves forward. Each level
 * spawns a fixed number of one monster type, spaced by a tick delay, then waits out a level delay.
 * After ten levels the round goes up, and each spawned monster is upgraded once per finished round
 * before it is handed out through add_monster. add_next_monster is a second spawning path, fired
 * by a one-second DispatcherTimer, and it shares next_monster, level and round with tick. tick
 * does nothing until start_game sets round to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SilverlightApplication3
{
    class Scenario
    {

        DispatcherTimer level_timer = new DispatcherTimer();
        DispatcherTimer monster_timer = new DispatcherTimer();
        DispatcherTimer timer = null;
        Point start_pos;
        Rectangle monster_size;
        bool monster_added = false;
        /// <summary>
        /// Counts the monsters spawned in the current level and is reset to 0 whenever a level
        /// begins.
        /// </summary>
        int next_monster = 0;
        int level = 0;
        int round = 0;
        int[] monsters_per_level;
        int max_delay = 0;
        /// <summary>
        /// Ticks still to wait before tick spawns the next monster; it is refilled from max_delay
        /// after each spawn.
        /// </summary>
        int delay = 0;
        /// <summary>
        /// Ticks still to wait, once a level's last monster is out, before tick moves to the next
        /// level.
        /// </summary>
        int level_delay = 0;
        int max_level_delay = 0;
        Canvas scen_canv;
        visual_controler _visual_controler;
        level_status scen_level_status = level_status.end;
        /// <summary>
        /// Counts levels across rounds as round * 10 + level. Round 2, level 3 gives 23, and before
        /// start_game both are -1, giving -11.
        /// </summary>
        public int Stage { get {return round * max_level + level;}}
        public level_status Level_Status { get { return scen_level_status; } }
        public bool Monster_added { get { return monster_added; } set { monster_added = value; } }

        public Scenario(Point start_pos_in, 
            Rectangle monster_size_in, 
            List<thing> game_monsters_in,
            int max_delay_in,
            int max_level_delay_in,
            Canvas scen_canv_in,
            visual_controler visual_controler_in)
        {
               scen_canv = scen_canv_in;
            _visual_controler = visual_controler_in;

            RectangleGeometry canv_clip_geo = new RectangleGeometry();

            // The canvas is set to 200 by 20 whatever its size was, and the clip hides children
            // that update_canv pushes past the right edge.
            scen_canv.Width = 200;
            scen_canv.Height = 20;


            // The clip matches the canvas size set above.
            canv_clip_geo.Rect = new Rect(0, 0, scen_canv.Width, scen_canv.Height);
            scen_canv.Clip = canv_clip_geo;
            
            max_level_delay = max_level_delay_in;
            level_delay = max_level_delay_in;
            max_delay = max_delay_in;
            delay = max_delay_in;
            if (timer != null)
                timer.Stop();
            start_pos = start_pos_in;
            monster_size = monster_size_in;
            monster_timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            level_timer.Interval = new TimeSpan(0, 0, 0, 12, 0);
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            // Each one-second tick of this timer spawns through add_next_monster, not through
            // tick.
            timer.Tick += (s, e) =>
            {
                add_next_monster();

            };
            // Monsters spawned per level, indexed by level 0 to 9: levels 0 to 3 get 10, level 4
            // gets 2, levels 5 to 8 get 20 and level 9 gets 4.
            monsters_per_level = new int[max_level];
            monsters_per_level[0] = max_level;
            monsters_per_level[1] = max_level;
            monsters_per_level[2] = max_level;
            monsters_per_level[3] = max_level;
            monsters_per_level[4] = 2;
            monsters_per_level[5] = max_round;
            monsters_per_level[6] = max_round;
            monsters_per_level[7] = max_round;
            monsters_per_level[8] = max_round;
            monsters_per_level[9] = 4;
           
            // Level -1 with level_delay 0 lets the first tick after start_game go straight to
            // level 0 and raise level_started.
            level = -1;
            round = -1;
            level_delay = 0;
            next_monster = 100;
        }
        private void create_upcoming_monsters()
        {
            monster temp;
            for (int i = 0; i < max_level; i++)
            {
                for (int j = 0; j < max_round; j++)
                {
                    temp = int_to_monster(i);
                }
            }
        }
        /// <summary>
        /// Moves every child of the scenario canvas one unit right; tick calls this once per call
        /// while a level delay runs, so the strip scrolls during the pause.
        /// </summary>
        private void update_canv()
        {

            double curr_left;
            for (int i = 0; i < scen_canv.Children.Count; i++)
            {
                UIElement temp = scen_canv.Children.ElementAt(i);
                curr_left = (double)temp.GetValue(Canvas.LeftProperty);
                temp.SetValue(Canvas.LeftProperty,curr_left + 1);
                     
            }
        }
        private const int max_level = 10;
        private const int max_round = 20;

        /// <summary>
        /// Spawns a monster every max_delay + 1 calls until monsters_per_level[level] are out. For
        /// example, with delay starting at 2, spawns fall on calls 3, 6 and 9. It acts only while
        /// round is 0 to 19.
        /// </summary>
        public void tick()
        {
            if(round >=0 && round < max_round)
            {
                if (level >= 0)
            {
                
                if (next_monster < monsters_per_level[level])
                {
                    if (delay <= 0)
                    {
                        next_monster++;
                        do_action();
                        delay = max_delay;
                    }
                    else
                    {
                        delay--;
                    }
                }
                else
                {
                    level_delay--;
                    update_canv();
                }
            }
            else 
                level_delay = 0;

            // This check runs on every call, even while monsters remain, so a max_level_delay of 0
            // or less starts a new level on each call.
            if (level_delay <= 0)
            {
                next_level();                
                level_delay = max_level_delay;
                next_monster = 0;
                // level_started is raised without a null check, so it needs a handler. At the end
                // of a round it fires with level 10, just before the reset below.
                level_started();
            }
            // Level 10 is past the table, so the round goes up and the level returns to 0; once
            // round reaches 20, tick stops acting.
            if (level >= max_level)
            {
                next_round();
                level = 0;
            }
            }


        }
        public void next_level()
        {
            level++;
        }
        private void next_round()
        {
            round++;
        }
        /// <summary>
        /// Maps level 0 to 9 onto monster1 through monster10; any other value gives monster1.
        /// </summary>
        private monster int_to_monster(int n)
        {

            switch (n)
            {
                case 0:
                    return new monster1(monster_size, start_pos);
                case 1:
                    return new monster2(monster_size, start_pos);
                case 2:
                    return new monster3(monster_size, start_pos);
                case 3:
                    return new monster4(monster_size, start_pos);
                case 4:
                    return new monster5(monster_size, start_pos);
                case 5:
                    return new monster6(monster_size, start_pos);
                case 6:
                    return new monster7(monster_size, start_pos);
                case 7:
                    return new monster8(monster_size, start_pos);
                case 8:
                    return new monster9(monster_size, start_pos);
                case 9:
                    return new monster10(monster_size, start_pos);
                default:
                    return new monster1(monster_size, start_pos);
            }
        }
        /// <summary>
        /// Builds the current level's monster and upgrades it once per completed round, so round 3
        /// means three upgrade_thing calls. It then raises add_monster, which needs a subscriber.
        /// </summary>
        private void do_action()
        {
            monster temp = int_to_monster(level);
            for (int i = 0; i < round; i++)
            {
                temp.upgrade_thing();
            }
            add_monster(temp);
        }
        /// <summary>
        /// Only round is set, which opens tick's guard; level stays at -1 from construction.
        /// </summary>
        public void start_game()
        {
            round = 0;
        }
        public delegate void scen_delegate(monster m);
        public event scen_delegate add_monster;

        /// <summary>
        /// end and Pause stop only the one-second timer; calls to tick still run.
        /// </summary>
        public void end()
        {
            timer.Stop();
        }
        public void Pause()
        {
            timer.Stop();
        }
        public void unPause()
        {
            
        }
        public delegate void scen_delegate_end_level();
        public event scen_delegate_end_level level_ended;
        public delegate void scen_delegate_start_level();
        public event scen_delegate_start_level level_started;


        /// <summary>
        /// Levels are counted from 0, as tick counts them; the cases below count from 1, hence
        /// level + 1.
        /// </summary>
        public void add_next_monster()
        {
            monster temp;
            switch (level + 1)
            {
                case 1:
                    temp = new monster1(monster_size, start_pos);
                            break;
                case 2:
                    temp = new monster2(monster_size, start_pos);
                            break;
                case 3:
                    temp = new monster3(monster_size, start_pos);

                            break;
                case 4:
                    temp = new monster4(monster_size, start_pos);
                            break;
                case 5:
                    temp = new monster5(monster_size, start_pos);
                            break;
                case 6:
                    temp = new monster6(monster_size, start_pos);
                            break;
                case 7:
                    temp = new monster7(monster_size, start_pos);
                            break;
                case 8:
                    temp = new monster8(monster_size, start_pos);
                            break;
                case 9:
                    temp = new monster9(monster_size, start_pos);
                            break;
                case 10:
                    temp = new monster10(monster_size, start_pos);
                            break;
                default:
                    temp = new monster1(monster_size, start_pos);
                            break;
            }
            // level must be 0 to 9 here because it indexes monsters_per_level. Once the count is
            // reached, the monster built above goes unused: the level is marked ended, the timer
            // stops, and next_monster resets.
            if (next_monster < monsters_per_level[level])
            {
                for (int i = 0; i < round; i++)
                {
                    temp.upgrade_thing();
                }
                add_monster(temp);
                next_monster++;
            }
            else
            {
                scen_level_status = level_status.end;
                timer.Stop();
                if (level_ended != null) // if somabody is listening
                    level_ended(); // notify the event
                next_monster = 0;

            }

        }
    }
}
