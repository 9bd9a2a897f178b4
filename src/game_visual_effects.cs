/*
 * Short-lived visual effects driven by a frame counter. A caller constructs one, calls start() to
 * put its elements on the canvas, then calls tick() once per frame. tick() counts _time_left down
 * from _max_time; when it is already zero, it disables the effect and calls finish() to take the
 * elements off. do_action() redraws on every enabled tick. The subclasses either fade an image or
 * text block while lifting it, or send four short red lines outward along the diagonals, all
 * fading with the ratio of time left to total time.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
namespace SilverlightApplication3
{
    /// <summary>
    /// Base class that holds the countdown and calls the three virtual hooks; on its own it draws
    /// nothing.
    /// </summary>
    public class game_visual_effects
    {
        protected int _max_time;        
        /// <summary>
        /// Pixels an element rises over the whole effect; the subclasses lift it by this amount
        /// times the elapsed fraction.
        /// </summary>
        protected int _max_move=20;
        protected int _time_left;
        protected bool _enabled = false;
        double _y;
        Canvas _parent_canv;

        public bool Enabled
        {
            get { return _enabled;}
        }
        
        /// <summary>
        /// The countdown starts full, so the first enabled tick moves _time_left from _max_time to
        /// _max_time - 1.
        /// </summary>
        public game_visual_effects(Canvas parent_canv_in, int max_time_in)
        {
            _parent_canv = parent_canv_in;
            _max_time = max_time_in;
            _time_left = max_time_in;
        }

        protected virtual void do_action()
        {                      
        }

        protected virtual void finish()
        {        }

        /// <summary>
        /// With max_time 3, enabled ticks see _time_left go 2, 1, 0, and the fourth tick disables
        /// the effect and calls finish(). do_action() still runs on that fourth tick with
        /// _time_left at zero, drawing at opacity 0. Ticks before start() or after the finish do
        /// nothing.
        /// </summary>
        public void  tick()
        {
            if (_enabled)
            {
                if (_time_left > 0)
                    _time_left--;
                else
                {
                    _enabled = false;
                    finish();
                }
                do_action();
            }
        }

        protected virtual void do_start()
        {
        }

        /// <summary>
        /// _time_left is not reset here, so calling start() again after a finish ends the effect on
        /// its first tick.
        /// </summary>
        public void start()
        {
            _enabled = true;
            do_start();
        }
        
    }

    public class upgrade_effect : game_visual_effects
    {
        Image _image;
        double _y;
        Canvas _parent_canv;

        protected override void finish()
        {
            _parent_canv.Children.Remove(_image);
        }
        
        /// <summary>
        /// Example with _max_time 20 and _time_left 5: opacity is 0.25 and the top is _y - 20 *
        /// 0.75 = _y - 15, so the image rises as it fades.
        /// </summary>
        protected override void do_action()
        {
            _image.Opacity = (double)_time_left / (double)_max_time;
            _image.SetValue(Canvas.TopProperty, _y - _max_move * (1 -(double)_time_left / (double)_max_time));
            
        }

        /// <summary>
        /// _y records the top the image already had when it was added; every frame is placed
        /// relative to this fixed baseline, not to the previous frame's position.
        /// </summary>
        protected override void do_start()
        {
            _parent_canv.Children.Add(_image);
            _y = (double)_image.GetValue(Canvas.TopProperty);
        }
        public upgrade_effect(Image image_in,Canvas parent_canv_in , int max_time_in):
            base (parent_canv_in,max_time_in)
        {
            _image = image_in;
            _parent_canv = parent_canv_in;
            _max_time = max_time_in;
            _time_left = max_time_in;
        }
        
    }

    public class monster_die_effect : game_visual_effects
    {
        TextBlock _textblock;
        double _y;
        Canvas _parent_canv;

        protected override void finish()
        {
            _parent_canv.Children.Remove(_textblock);
        }

        /// <summary>
        /// Same fade-and-rise as upgrade_effect, applied to a text block instead of an image.
        /// </summary>
        protected override void do_action()
        {
            _textblock.Opacity = (double)_time_left / (double)_max_time;
            _textblock.SetValue(Canvas.TopProperty, _y - _max_move * (1 - (double)_time_left / (double)_max_time));

        }

        protected override void do_start()
        {
            _parent_canv.Children.Add(_textblock);
            _y = (double)_textblock.GetValue(Canvas.TopProperty);
        }
        public monster_die_effect(TextBlock textblock_in, Canvas parent_canv_in, int max_time_in) :
            base(parent_canv_in, max_time_in)
        {
            _textblock = textblock_in;
            _parent_canv = parent_canv_in;
            _max_time = max_time_in;
            _time_left = max_time_in;
        }

    }

    public class laser_effect : game_visual_effects
    {
        /// <summary>
        /// Pixels each line moves along both axes on every tick.
        /// </summary>
        protected const double step = 1.8;
        Line lu1=new Line();
        Line lu2=new Line();
        Line lu3=new Line();
        Line lu4=new Line();

        Canvas _parent_canv;

        protected override void finish()
        {
            _parent_canv.Children.Remove(lu1);
            _parent_canv.Children.Remove(lu2);
            _parent_canv.Children.Remove(lu3);
            _parent_canv.Children.Remove(lu4);
        }

        /// <summary>
        /// Each line moves outward along its own diagonal: lu1 toward +X +Y, lu2 toward +X -Y, lu3
        /// toward -X +Y, lu4 toward -X -Y. After 10 ticks each has shifted 18 pixels on each axis,
        /// while all four fade together.
        /// </summary>
        protected override void do_action()
        {

            lu1.Opacity= (double)_time_left / (double)_max_time;
            lu1.X1 += step;
            lu1.X2 += step;
            lu1.Y1 += step;
            lu1.Y2 +=step;

            lu2.Opacity = (double)_time_left / (double)_max_time;
            lu2.X1 += step;
            lu2.X2 += step;
            lu2.Y1 -= step;
            lu2.Y2 -= step;


            lu3.Opacity = (double)_time_left / (double)_max_time;
            lu3.X1 -= step;
            lu3.X2 -= step;
            lu3.Y1 += step;
            lu3.Y2 += step;


            lu4.Opacity = (double)_time_left / (double)_max_time;
            lu4.X1 -= step;
            lu4.X2 -= step;
            lu4.Y1 -= step;
            lu4.Y2 -= step;
        }

        protected override void do_start()
        {
            _parent_canv.Children.Add(lu1);
            _parent_canv.Children.Add(lu2);
            _parent_canv.Children.Add(lu3);
            _parent_canv.Children.Add(lu4);
            
        }
        /// <summary>
        /// Lays the four lines as a diagonal cross around point_in. Each starts one pixel off the
        /// centre in its own quadrant and runs length_in further out, so the lines never meet at
        /// the centre.
        /// </summary>
        protected void set_lines(Point point_in, Color color_in,int length_in)
        {
            lu1.X1 = point_in.X + 1;
            lu1.X2 = point_in.X + length_in+1;
            lu1.Y1 = point_in.Y + 1;
            lu1.Y2 = point_in.Y + length_in + 1;
            lu1.Stroke = new SolidColorBrush(color_in);
            lu1.StrokeThickness = 2;

            lu2.X1 = point_in.X + 1;
            lu2.X2 = point_in.X + length_in + 1;
            lu2.Y1 = point_in.Y - 1;
            lu2.Y2 = point_in.Y - length_in - 1;
            lu2.Stroke = new SolidColorBrush(color_in);
            lu2.StrokeThickness = 2;



            lu3.X1 = point_in.X - 1;
            lu3.X2 = point_in.X - length_in - 1;
            lu3.Y1 = point_in.Y + 1;
            lu3.Y2 = point_in.Y + length_in + 1;
            lu3.Stroke = new SolidColorBrush(color_in);
            lu3.StrokeThickness = 2;


            lu4.X1 = point_in.X - 1;
            lu4.X2 = point_in.X - length_in - 1;
            lu4.Y1 = point_in.Y - 1;
            lu4.Y2 = point_in.Y - length_in - 1;
            lu4.Stroke = new SolidColorBrush(color_in);
            lu4.StrokeThickness = 2;
        }

        /// <summary>
        /// The lines are one pixel long and red. They are configured here but join the canvas only
        /// when start() is called.
        /// </summary>
        public laser_effect(Point point_in, Canvas parent_canv_in, int max_time_in) :
            base(parent_canv_in, max_time_in)
        {
            set_lines(point_in, Colors.Red, 1);
            _parent_canv = parent_canv_in;
            _max_time = max_time_in;
            _time_left = max_time_in;
        }

    }
}
