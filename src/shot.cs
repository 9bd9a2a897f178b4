/*
 * Moves one projectile per call of time_event and writes its spot straight into its visual's
 * Canvas Left and Top. A flying shot's place is worked out afresh each tick from Start_location,
 * its angle and the distance flown, so no error builds up step by step. shot1, shot2 and shot3
 * differ in image and in pixels per step, 3, 4 and 5, each stepping on every tick.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SilverlightApplication3
{
    /// <summary>
    /// Flies from Start_location along its angle, speed pixels every max_ticks ticks, and is
    /// disabled once it has flown its distance. A shot with a Shottime of 0 or more (the laser)
    /// stays where it was fired for that many ticks instead, and a hit does not end it.
    /// </summary>
    public class shot : thing
    {
        protected int damage;
        protected double dist;
        protected int speed;
        protected int max_ticks;
        protected int ticks_left;
        protected double flown = 0;
        /// <summary>
        /// -1 picks the flying branch of time_event; 0 or more makes the shot stand still and count
        /// down.
        /// </summary>
        protected int shot_time = -1;
        protected object_condition condition = null;
        protected bool area_damage = false;
        Point start_location;

        public shot(string name_in, string desc_in, image_key key_in, Rectangle dim_in, int frames_in, double angle_in, int damage_in,
            double dist_in, Point location_in, int speed_in, int max_ticks_in)
            : base(name_in, desc_in, key_in, frames_in, dim_in, location_in)
        {
            angle = angle_in;
            damage = damage_in;
            dist = dist_in;
            speed = speed_in;
            max_ticks = max_ticks_in;
            // Starting full, the first step comes after max_ticks calls: with 1, on the very
            // first.
            ticks_left = max_ticks_in;
            start_location = location_in;
            rotate();
        }

        public int Damage { get { return damage; } }
        public object_condition Condition { get { return condition; } }
        public bool Area_damage { get { return area_damage; } }
        public int Shottime { get { return shot_time; } }
        public Point Start_location { get { return start_location; } set { start_location = value; } }

        public virtual Point point_for_rotation
        {
            get { return new Point(dim.Width / 2.0, dim.Height / 2.0); }
        }

        public virtual Point point_for_scaling
        {
            get { return new Point(0, 0); }
        }

        public void time_event()
        {
            if (shot_time >= 0)
            {
                shot_time--;
                // A Shottime of 2 is used up on the third call (2, 1, 0, then -1), so the shot
                // lasts one tick more than its value.
                if (shot_time < 0) enabled = false;
            }
            else
            {
                ticks_left--;
                if (ticks_left <= 0)
                {
                    ticks_left = max_ticks;
                    // Clamped so the last step lands exactly at the range: speed 3 and dist 10
                    // give 3, 6, 9, then 10, disabling the shot on that fourth step.
                    flown = Math.Min(flown + speed, dist);
                    if (flown >= dist) enabled = false;
                }
                location = start_location + geometry.angle_to_point(angle) * flown;
            }
            // Written directly, without place_visual's frame clip or overhang shift, and also on
            // the tick the shot is disabled.
            visual.SetValue(Canvas.LeftProperty, location.X);
            visual.SetValue(Canvas.TopProperty, location.Y);
        }
    }

    class shot1 : shot
    {
        public shot1(string name_in, double angle_in, int damage_in, double dist_in, Point location_in, Rectangle dim_in)
            : base(name_in, "none", image_key.shot1, dim_in, 1, angle_in, damage_in, dist_in, location_in, 3, 1) { }
    }

    class shot2 : shot
    {
        public shot2(string name_in, string desc_in, double angle_in, int damage_in, double dist_in, Point location_in, Rectangle dim_in)
            : base(name_in, desc_in, image_key.shot2, dim_in, 1, angle_in, damage_in, dist_in, location_in, 4, 1) { }
    }

    class shot3 : shot
    {
        public shot3(string name_in, string desc_in, double angle_in, int damage_in, double dist_in, Point location_in, Rectangle dim_in)
            : base(name_in, desc_in, image_key.shot3, dim_in, 1, angle_in, damage_in, dist_in, location_in, 5, 1) { }
    }
}
