/*
 * Provides 2D points and slow stepping movement. Point holds double coordinates with vector
 * arithmetic and unit-direction components, and Sys_Point holds integer coordinates.
 * movement_vector moves a point one unit along its direction once every max_ticks calls, for a
 * limited number of steps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication3
{
    public class Sys_Point
    {
        public int X = 0;
        public int Y = 0;
        public Sys_Point()
        {

        }
        public Sys_Point(int X_in, int Y_in)
        {
            X = X_in;
            Y = Y_in;
        }
    }
    public class Point
    {
        private double x = 0;
        private double y = 0;
        public Point(){}
        public Point(double xpos, double ypos)
        {
            x = xpos;
            y = ypos;
        }
        public Sys_Point RPoint
        {
            get
            {
                Sys_Point temp = new Sys_Point();
                // Rounds each coordinate up, so 2.1 becomes 3 and -2.7 becomes -2.
                temp.X = (int)(Math.Ceiling(x));
                temp.Y = (int)(Math.Ceiling(y));
                return temp;
            }
        }
        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        /// <summary>
        /// These are the components of the unit vector toward (x, y); for example, (3, 4) gives 0.6
        /// and 0.8. When one axis is 0, the other component is just its sign, and (0, 0) gives (0,
        /// 0) without dividing by zero.
        /// </summary>
        public double Xnorm { get { if (x == 0) return 0; else if (y == 0) return Math.Sign(x); else return x / Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2)); } } 
        public double Ynorm { get { if (y == 0) return 0; else if (x == 0) return Math.Sign(y); else return y / Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2)); } }
        public double get_length()
        {
            return Math.Sqrt(Math.Pow(x,2)+Math.Pow(y,2));
        }
        public static Point operator +(Point p1, Point p2)
        {
            return new Point(p1.x + p2.x, p1.y + p2.y);
        }
        public static Point operator *(Point p1, double d)
        {
            return new Point(p1.x * d, p1.y * d);
        }
        public static Point operator -(Point p1, Point p2)
        {
            return new Point(p1.x - p2.x, p1.y - p2.y);
        }
    }

    public class movement_vector
    {
        Point direction;
        double steps_left = 0;
        int max_ticks = 100;
        int ticks_left =100;

      public movement_vector(Point direction_in, double steps_left_in, int max_ticks_in)
        {
            direction = direction_in;
            steps_left = steps_left_in;
            max_ticks = max_ticks_in;
            ticks_left = max_ticks_in;
        }
      public Point Direction { get { return direction; } }
      public double Steps_left { get { return steps_left; } set { steps_left = value; } }
      /// <summary>
      /// Each call with steps left counts one tick down. At 0 it returns a new point shifted by the
      /// unit direction, uses up a step and restarts the count, so with max_ticks 100 a point moves
      /// one unit every 100 calls. Other calls return location_in unchanged.
      /// </summary>
      public Point move_forward(Point location_in, int steps)
      {
          // The countdown runs only while steps are left, so refilled steps move again.
          if (steps_left > 0)
          {
              ticks_left--;
              //move forward
              if (ticks_left == 0)
              {
                  steps_left--;
                  Point temp = new Point(location_in.X,location_in.Y);
                  temp.X = temp.X + direction.Xnorm;
                  temp.Y = temp.Y + direction.Ynorm;
                  ticks_left = max_ticks;
                  return temp;
              }
          }
        return location_in;
      }
    }
}
