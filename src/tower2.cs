/*
 * Tower with a fixed two-tile range and a constant 22-tick interval, so it fires at most once
 * every 23 calls of time_event. Damage climbs from 15 to 140 across its five levels, and it fires
 * shot2 shots.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class tower2 : tower
    {
        public tower2(Rectangle dim_in, Point location_in)
            : base("ll", "none", image_key.tower2, dim_in, location_in)
        {
            num_of_upgrades = 4;
            double cell_size = dim_in.Width;
            range = new double[] { 2 * cell_size, 2 * cell_size, 2 * cell_size, 2 * cell_size,
                                                        2 * cell_size };
            cost = new int[] { 15, 60, 80, 200, 300 };
            ticks_to_update = new int[] { 22, 22, 22, 22, 22 };
            damage = new int[] { 15, 30, 60, 100, 140 };
        }
        protected override shot create_shot(double angle_in, int damage_in, double dist_in, Point location_in)
        {
            // The shot is a fifth of the tower's size plus one pixel, so a 40-pixel tower gives 9.
            shot2 return_shot = new shot2("aa", "bb", angle_in, damage_in, dist_in, location_in, new Rectangle(0, 0, dim.Width / 5 + 1, dim.Height / 5 + 1));
            return return_shot;
        }
    }

}
