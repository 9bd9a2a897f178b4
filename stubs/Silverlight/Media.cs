// Stands in for the Silverlight runtime: System.Windows.Media and Media.Imaging. Brushes,
// transforms, geometry and image sources only hold their values; nothing is drawn or decoded.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
        public static Color DarkGray { get { return Color.FromArgb(255, 169, 169, 169); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Green { get { return Color.FromArgb(255, 0, 128, 0); } }
        public static Color LightGray { get { return Color.FromArgb(255, 211, 211, 211); } }
        public static Color Orange { get { return Color.FromArgb(255, 255, 165, 0); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
        public static Color Yellow { get { return Color.FromArgb(255, 255, 255, 0); } }
    }

    public class Brush
    {
        public double Opacity { get; set; } = 1;
    }

    public class SolidColorBrush : Brush
    {
        public Color Color { get; set; }

        /// <summary>
        /// Silverlight also has a parameterless constructor; this stub requires the colour.
        /// </summary>
        public SolidColorBrush(Color color)
        {
            Color = color;
        }
    }

    public class Transform
    {
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class TransformGroup : Transform
    {
        /// <summary>
        /// A plain list here, where Silverlight uses a TransformCollection.
        /// </summary>
        public List<Transform> Children { get; private set; } = new List<Transform>();
    }

    public class Geometry
    {
    }

    public class RectangleGeometry : Geometry
    {
        public Rect Rect { get; set; }
    }

    public enum Stretch { None, Fill, Uniform, UniformToFill }

    /// <summary>
    /// Only two of Silverlight's states; Closed, Opening, Buffering and Paused, among others, never
    /// occur here.
    /// </summary>
    public enum MediaElementState { Stopped, Playing }

    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public Uri UriSource { get; set; }

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }
    }
}

namespace System.Windows.Media.Animation
{
    // Only imported by the game: the namespace needs one type.
    public sealed class Storyboard
    {
    }
}
