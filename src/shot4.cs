/*
 * A straight beam shot that rotates and scales about the middle of its left edge. Its collision
 * point sits at the far end of the beam, one pixel short of its full width along the firing angle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class shot4 : shot
    {
        public shot4(string name_in, string desc_in, double angle_in, int damage_in, double dist_in, Point location_in, Rectangle dim_in)
            : base("shot4", desc_in, image_key.shot4, dim_in, 1, angle_in, damage_in, dist_in, location_in, 5, 2)
        {
            shot_time = 17;
        }

        public override Point point_for_rotation
        {
            get
            {
                double cell_size = visual.Height;
                return new Point(0, cell_size / 2);
            }
        }
        public override Point point_for_colision
        {
            get
            {
                // The angle is in degrees. With width 41 and angle 0, the end lies 40 pixels to
                // the right of the pivot; tower4 sets the width to the distance to its target.
                return location + point_for_rotation + new Point((dim.Width - 1) * Math.Cos(angle * Math.PI / 180.0), (dim.Width - 1) * Math.Sin(angle * Math.PI / 180.0));

            }
        }
        public override Point point_for_scaling
        {
            get
            {
                double cell_size = visual.Height;
                return new Point(0, cell_size / 2);
            }
        }
    }
}
