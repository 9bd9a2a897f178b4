/*
 * Laser tower with a fixed two-tile range and damage from 7 to 100. It tries to fire once every 81
 * calls of time_event, sending a shot4 beam.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class tower4 : tower
    {
        public tower4(Rectangle dim_in, Point location_in)
            : base("ll", "laser", image_key.tower4, dim_in, location_in)
        {
            num_of_upgrades = 4;
            double cell_size = dim_in.Width;
            range = new double[] { 2 * cell_size, 2 * cell_size, 2 * cell_size, 2 * cell_size,
                                                        2 * cell_size };
            cost = new int[] { 50, 100, 200, 300, 400 };
            ticks_to_update = new int[] { 80, 80, 80, 80, 80 };
            damage = new int[] { 7, 13, 30, 60, 100 };

        }
        protected override shot create_shot(double angle_in, int damage_in, double dist_in, Point location_in)
        {
            // The beam is one pixel high and as wide as the truncated distance to the target (57.8
            // gives 57), so shot4's collision point lands at the target's distance.
            shot4 return_shot = new shot4("lazer", "bb", angle_in, damage_in, dist_in, location_in, new Rectangle(0, 0, (int)dist_in, 1));
            return return_shot;
        }
    }
}
