/*
 * Long-range tower whose range grows by one tile per level, from 2 to 6 tiles, at a steady 30-tick
 * interval. Damage goes from 20 to 200, and it fires shot3 shots.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class tower3 : tower
    {

        public tower3(Rectangle dim_in, Point location_in)
            : base("ll", "Range", image_key.tower3, dim_in, location_in)
        {
            num_of_upgrades = 4;
            double cell_size = dim_in.Width;
            range = new double[] { 2 * cell_size, 3 * cell_size, 4 * cell_size, 5 * cell_size,
                                                        6 * cell_size };
            cost = new int[] { 30, 100, 150, 250, 400 };
            ticks_to_update = new int[] { 30, 30, 30, 30, 30 };
            damage = new int[] { 20, 40, 80, 120, 200 };

        }
        protected override shot create_shot(double angle_in, int damage_in, double dist_in, Point location_in)
        {
            // The shot is a third of the tower's width and height plus one pixel, the largest of
            // the sized shots here.
            shot3 return_shot = new shot3("aa", "bb", angle_in, damage_in, dist_in, location_in, new Rectangle(0, 0, dim.Width / 3 + 1, dim.Height / 3 + 1));
            return return_shot;
        }
    }
}
