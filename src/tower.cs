/*
 * Base tower with per-level range, damage and power arrays indexed by current_upgrade, plus a
 * firing loop. time_event is called once per tick. When its countdown runs out, it looks for the
 * nearest monster within range, aims at it, and hands a new shot to the caller's delegate.
 * Subclasses fill the arrays and override create_shot to choose the shot type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
namespace SilverlightApplication3
{
    public class tower : thing
    {
        protected double[] range;
        protected int[] damage;
        protected double[] power;

        public double Range
        {
            get
            {
                return range[current_upgrade];
            }
        }
        /// <summary>
        /// Returns the next level's value, or the current one when already at the top: with
        /// num_of_upgrades 4 and current_upgrade 4 it returns range[4].
        /// </summary>
        public double Range_next
        {
            get
            {
                if (current_upgrade + 1 > num_of_upgrades)
                {
                    return range[current_upgrade];
                }
                else
                    return range[current_upgrade + 1];
            }
        }
        public int Damage
        {
            get
            {
                return damage[current_upgrade];
            }
        }

        public int Damage_next
        {
            get
            {
                if (current_upgrade + 1 > num_of_upgrades)
                {
                    return damage[current_upgrade];
                }
                else
                    return damage[current_upgrade + 1];
            }
        }


        /// <summary>
        /// The foreach casts every item in monsters to monster, so the list must hold only
        /// monsters. An empty list, or no monster within range, gives null.
        /// </summary>
        shot IsMonster_InRange(List<thing> monsters)
        {
            int index_return = 0;
            int index = 0;
            // Starting one beyond range lets the loop settle on the nearest monster up to range +
            // 1 away; the check below then rejects anything past range.
            double min = range[current_upgrade] + 1;
            double distance;
            foreach (monster i in monsters)
            {
                Point temp = location - i.Location;
                distance = Math.Sqrt(Math.Pow(temp.X, 2) + Math.Pow(temp.Y, 2));
                if (distance < min)
                {
                    index = index_return;
                    min = distance;
                }
                index_return++;
            }
            
            if (min <= range[current_upgrade])
            {
                Point headed_to = new Point(0, 0);
                
                Rectangle temp = monsters.ElementAt(index).GetRect();
                headed_to.X = temp.X + temp.Width / 2;
                headed_to.Y = temp.Y + temp.Height / 2;
                // The vector runs from the tower's location, offset by half of tile_size on each
                // axis, to the centre of the target's rectangle. The angle in degrees comes from
                // Atan2 of its normalized components.
                headed_to.X = headed_to.X - location.X-tile_size/2;
                headed_to.Y = headed_to.Y - location.Y-tile_size/2;
                angle = Math.Atan2(headed_to.Ynorm, headed_to.Xnorm) * 180 / Math.PI;
                shot return_shot = create_shot(angle, damage[current_upgrade], min, location);
                // shot_dist keeps the distance to the chosen target, measured between the two
                // Location values.
                shot_dist = min;
                return return_shot;
            }
            return null;
        }
        protected virtual shot create_shot(double angle_in, int damage_in, double dist_in, Point location_in)
        {
            shot1 return_shot = new shot1("bb", angle_in, damage_in, dist_in, location_in, new Rectangle(0, 0, dim.Width / 10+1, dim.Height / 10 + 1));
            return return_shot;
        }

        List<movement_vector> Movement_vector_list = new List<movement_vector>();
        protected double shot_dist = 0;

        public tower(string name_in, string description_in, image_key key_in, Rectangle dim_in, Point location_in)
            : base(name_in, description_in, key_in, 1, dim_in, location_in)
        {
            num_of_frames = 1;
        }

        public delegate void Tdelegate(shot s);
        /// <summary>
        /// ticks drops by one per call and a shot is tried when it goes below zero, so a rate of 18
        /// gives at most one shot every 19 calls. The countdown resets even when no monster is in
        /// range. rotate() runs before proc receives the shot.
        /// </summary>
        public void time_event(List<thing> monsters, Tdelegate proc)
        {
            ticks--;
            if (ticks < 0)
            {
                ticks = ticks_to_update[current_upgrade];
                shot new_shot = IsMonster_InRange(monsters);
                if (new_shot != null)
                {
                    rotate();
                    proc(new_shot);
                    
                }
                
                ticks = ticks_to_update[current_upgrade];
            }
        }
        
    }
}
