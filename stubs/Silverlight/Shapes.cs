// Stands in for the Silverlight runtime: System.Windows.Shapes, shapes that only hold their values.
using System.Windows.Media;

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
    }

    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public class Rectangle : Shape
    {
    }
}

namespace System.Windows.Ink
{
    // Only imported by the game: the namespace needs one type.
    public sealed class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    // Only imported by the game: the namespace needs one type.
    public sealed class Run
    {
    }
}
