/*
 * Integer Size and Rectangle types with overlap and containment tests, plus static helpers that
 * wrap those tests and turn an angle in degrees into a unit direction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    public class Size
    {
        public int Width;
        public int Height;

        public Size(int Width_in, int Height_in)
        {
            Width = Width_in;
            Height = Height_in;
        }
    }

    public class Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int X_in, int Y_in, int Width_in, int Height_in)
        {
            X = X_in;
            Y = Y_in;
            Width = Width_in;
            Height = Height_in;
        }

        public Rectangle()
        {
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
        }

        public bool IntersectsWith(Rectangle rect_in)
        {
            // Edges that only touch do not count: (0,0,10,10) and (10,0,5,5) give 10 < 10, which
            // is false.
            return (rect_in.X < X + Width && rect_in.Y < Y + Height && rect_in.X + rect_in.Width > X && rect_in.Y + rect_in.Height > Y);
        }

        public bool Contains(Rectangle rect_in)
        {
            // The right and bottom edges must lie strictly inside, so a rectangle does not contain
            // an identical one.
            return (rect_in.X >= X && rect_in.Y >= Y && rect_in.X + rect_in.Width < X + Width && rect_in.Y + rect_in.Height < Y + Height);
        }

        public bool Contains(Sys_Point P)
        {
            // The test is half-open: a point at X + Width or Y + Height is outside.
            return (P.X >= X && P.Y >= Y && P.X < X + Width && P.Y < Y + Height);
        }
    }
    public class geometry
    {
        public static bool rect1_intersect_rect2(Rectangle rect1, Rectangle rect2)
        {
            return (rect1.IntersectsWith(rect2));
        }

        public static bool rect1_contains_rect2(Rectangle rect1, Rectangle rect2)
        {
            return (rect1.Contains(rect2));
        }

        public static Point angle_to_point(double angle_in)
        {
            // Converts degrees to a unit vector (cos, sin); 90 gives about (0, 1).
            Point P = new Point(Math.Cos(angle_in * Math.PI / 180.0), Math.Sin(angle_in * Math.PI / 180.0));
            return (P);
        }
    }

   
}
