/*
 * A shot that carries a slowed condition with the given power and is flagged for area damage;
 * tower5 passes the power of its current upgrade level.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class shot5 : shot
    {
        public shot5(string name_in, string desc_in, double angle_in , int damage_in, double dist_in, Point location_in, Rectangle dim_in,double power)
            : base(name_in, desc_in, image_key.shot5, dim_in, 1, angle_in, damage_in, dist_in, location_in, 12, 2)
        {
            condition = new object_condition(enum_condition.slowed, 100, power);
            area_damage = true;
        }
    }
}
