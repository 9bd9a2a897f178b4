/*
 * Slowing tower: range grows from 1.3 to 2.1 tiles and the interval shortens from 60 to 20 ticks.
 * Each level also has a power, from 1.1 to 2.7, which is passed to the shot5 it fires as the
 * strength of its slow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class tower5 : tower
    {
        public tower5(Rectangle dim_in, Point location_in)
            : base("ll", "Freeze", image_key.tower5, dim_in, location_in)
        {
            num_of_upgrades = 4;
            double cell_size = dim_in.Width;
            range = new double[] { 1.3 * cell_size, 1.5 * cell_size, 1.7 * cell_size, 1.9 * cell_size,
                                                        2.1 * cell_size, };
            cost = new int[] { 20, 50, 100, 100, 100};
            ticks_to_update = new int[] { 60, 50, 40, 30, 20};
            damage = new int[] { 6, 8, 10, 12, 14 };
            power = new double[] { 1.1,1.5,1.9,2.3,2.7};

        }
        protected override shot create_shot(double angle_in, int damage_in, double dist_in, Point location_in)
        {
            shot5 return_shot = new shot5("lazer", "bb", angle_in, damage_in, dist_in, location_in, new Rectangle(0, 0, dim.Width / 3 + 1, dim.Height / 3 + 1),power[current_upgrade]);
            return return_shot;
        }
        /// <summary>
        /// The collision box is a 10-by-10 square centred on point_for_colision, using its integer
        /// coordinates.
        /// </summary>
        public override Rectangle Rect_for_colision()
        {
            return new Rectangle(point_for_colision.RPoint.X - 5, point_for_colision.RPoint.Y - 5, 10, 10);
        }

    }
}
