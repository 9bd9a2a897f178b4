/*
 * Basic tower with five levels (0 to num_of_upgrades) and a fixed range of 1.3 tiles. The fire
 * interval falls from 18 to 10 ticks and damage rises from 10 to 40. It fires small shot1 pellets.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class tower1 : tower
    {
        public tower1(Rectangle dim_in, Point location_in)
            : base("ll", "none", image_key.tower, dim_in, location_in)
        {
            num_of_upgrades = 4;
            double cell_size=dim_in.Width;
            // Range scales with the tile width: 40-pixel tiles give 52 pixels at every level.
            range = new double[]{1.3*cell_size,1.3*cell_size,1.3*cell_size,1.3*cell_size,
                                                        1.3*cell_size};
            cost = new int[] { 5, 15, 15, 60,130 };
            ticks_to_update = new int[] { 18,16, 14, 12, 10 };
            damage = new int[] { 10, 12, 15, 20, 40 };
        }
        protected override shot create_shot(double angle_in, int damage_in, double dist_in, Point location_in)
        {
            shot1 return_shot = new shot1("bb", angle_in, damage_in, dist_in, location_in, new Rectangle(0, 0, dim.Width / 10+1, dim.Height  / 10 + 1));
            return return_shot;
        }
    }
}
