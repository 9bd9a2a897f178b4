/*
 * Configures Silverlight Image elements and shapes that draw a tile-based game on a Canvas.
 * visual_controler copies the source and size from a list of images indexed by a key, then
 * positions, scales, rotates and clips each object's Image, using a horizontal strip of square
 * frames for animated objects. area_to_place owns a translucent black rectangle that is shown,
 * hidden and moved to its Location on each tick. player_presenter writes gold, lives and level
 * into three text blocks on a separate canvas. add_image must fill the list before any set_ method
 * runs, because every lookup indexes it directly.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class visual_controler
    {
        /// <summary>
        /// Edge length in pixels of one grid tile; backgrounds are scaled to it, wider objects are
        /// centred on it, and shots are offset by half of it.
        /// </summary>
        private int tile_size;
        public visual_controler(int tile_size_in)
        {
            tile_size = tile_size_in;
        }
        private int num_of_frames = 0; 
        private int active_frame = 0; 
        /// <summary>
        /// The list position of each image is its lookup index, so images must be added in the
        /// order that the key values count.
        /// </summary>
        public void add_image(Image img)
        {
            images.Add(img);
        }

        private void change_to_next_frame()
        {
            // Cycles through frames: with num_of_frames 4, repeated calls give 1, 2, 3, 0, 1.
            active_frame++;
            if (active_frame >= num_of_frames) active_frame = 0;
        }

        List<Image> images = new List<Image>();

        public void set_background(thing obj_in)
        {
            Rectangle rect_of_thing = obj_in.GetRect();
            // The background key's index must hold the tile background. images must have been
            // filled by add_image in the order that Key values index.
            obj_in.background.Source = images[(int)image_key.background].Source;
            obj_in.background.Width = images[(int)image_key.background].Width;
            obj_in.background.Height = images[(int)image_key.background].Height;
            obj_in.background.SetValue(Canvas.LeftProperty, (double)rect_of_thing.X);
            obj_in.background.SetValue(Canvas.TopProperty, (double)rect_of_thing.Y);
            // Both factors divide by Height, so a square source keeps its shape; a 64 pixel image
            // with tile_size 32 is scaled by 0.5 and anchored at its top left corner.
            ScaleTransform trans_s = new ScaleTransform()
            {
                ScaleX = tile_size / obj_in.background.Height,
                ScaleY = tile_size / obj_in.background.Height,
                CenterX = 0,
                CenterY = 0,
            };
            obj_in.background.RenderTransform = trans_s;
        }

        /// <summary>
        /// The source image is read as a row of square frames, each as wide as the image is tall,
        /// and Frame picks which one shows.
        /// </summary>
        public void set_visual(thing obj_in)
        {
            double overhang_x = 0;
            double overhang_y = 0;

            obj_in.visual.Source = images[(int)(obj_in.Key)].Source;
            obj_in.visual.Width = images[(int)(obj_in.Key)].Width;
            obj_in.visual.Height = images[(int)(obj_in.Key)].Height;
            Rectangle rect_of_thing = obj_in.GetRect();
            // ScaleX also divides by Height because one frame is Height wide; CenterX sits at the
            // left edge of the active frame so scaling keeps that frame in place.
            ScaleTransform trans_s = new ScaleTransform()
            {
                ScaleX = rect_of_thing.Width / obj_in.visual.Height,
                ScaleY = rect_of_thing.Height / obj_in.visual.Height,
                CenterX = obj_in.Frame * obj_in.visual.Height,
                CenterY = (0)
            };
            // Rotates about the centre of the object's rectangle, moved right by the same frame
            // offset as the scale centre.
            RotateTransform trans_r = new RotateTransform()
            {
                Angle = obj_in.Angel,
                CenterX = rect_of_thing.Width / 2.0 + obj_in.visual.Height * obj_in.Frame,
                CenterY = rect_of_thing.Height / 2.0
            };
            TransformGroup trans_g = new TransformGroup();
            trans_g.Children.Add(trans_s);
            trans_g.Children.Add(trans_r);

            // The clip is in unscaled image coordinates: with Height 40 and Frame 2 it keeps x 80
            // to 120 and hides the other frames.
            RectangleGeometry frame_clip = new RectangleGeometry();
            frame_clip.Rect = new Rect(obj_in.Frame * obj_in.visual.Height, 0, obj_in.visual.Height, obj_in.visual.Height);
            obj_in.visual.Clip = frame_clip;

            // Objects wider than a tile are moved left and up by half the excess, so width 48 on a
            // 32 tile moves 8 pixels each way; both offsets come from Width.
            if (rect_of_thing.Width > tile_size)
            {
                overhang_x = (rect_of_thing.Width - tile_size) / 2.0;
                overhang_y = (rect_of_thing.Width - tile_size) / 2.0;
            }
            // Subtracting the frame offset puts the visible clipped frame, not the start of the
            // strip, at the rectangle's X.
            obj_in.visual.SetValue(Canvas.LeftProperty, rect_of_thing.X - obj_in.Frame * obj_in.visual.Height - overhang_x);
            obj_in.visual.SetValue(Canvas.TopProperty, rect_of_thing.Y - overhang_y);
            // A selected object is drawn half transparent.
            if (obj_in.IsSelected) obj_in.visual.Opacity = 0.5;
            else obj_in.visual.Opacity = 1;

            // With Stretch.None the drawn size comes only from Width, Height and the transforms.
            obj_in.visual.Stretch = Stretch.None;

            obj_in.visual.RenderTransform = trans_g;
        }

        public void set_shot_visual(shot shot_in)
        {
            TransformGroup trans_g = set_transform(shot_in);
            shot_in.visual.Stretch = Stretch.None;
            shot_in.visual.RenderTransform = trans_g;
        }

        /// <summary>
        /// Changes the shot's Location by tile_size / 2 minus point_for_rotation and stores the
        /// result as Start_location, so each call moves it again. tile_size / 2 is integer
        /// division, so 33 gives 16.
        /// </summary>
        private TransformGroup set_transform(shot thing_in)
        {
            thing_in.visual.Source = images[(int)(thing_in.Key)].Source;
            thing_in.visual.Width = images[(int)thing_in.Key].Width;
            thing_in.visual.Height = images[(int)thing_in.Key].Height;
            thing_in.Location = thing_in.Location - thing_in.point_for_rotation;
            thing_in.Location = thing_in.Location + new Point(tile_size / 2, tile_size / 2);
            thing_in.Start_location = thing_in.Location;
            Rectangle rect_of_thing = thing_in.GetRect();
            // Unlike set_visual, width and height scale separately and no frame clip is set, so
            // the whole source image is shown.
            ScaleTransform trans_s = new ScaleTransform()
            {
                ScaleX = (rect_of_thing.Width / thing_in.visual.Width),
                ScaleY = (rect_of_thing.Height / thing_in.visual.Height),
                CenterX = (thing_in.point_for_scaling.X),
                CenterY = (thing_in.point_for_scaling.Y),
            };
            RotateTransform trans_r = new RotateTransform()
            {
                Angle = thing_in.Angel,
                CenterX = (thing_in.point_for_rotation.X) ,
                CenterY =(thing_in.point_for_rotation.Y)
            };
            TransformGroup trans_g = new TransformGroup();
            trans_g.Children.Add(trans_s);
            trans_g.Children.Add(trans_r);
            return trans_g;
           
        }

        /// <summary>
        /// With hit testing off, mouse input passes through the image to elements behind it.
        /// </summary>
        public void remove_hit(Image I)
        {
            I.IsHitTestVisible = false;
        }
    }
    /// <summary>
    /// A placement marker: a translucent rectangle that shows and follows Location only while
    /// enabled.
    /// </summary>
    class area_to_place
    {
        Point _location;
        public Point Location
        {
            get { return _location; }
            set { _location= value; }
        }
        System.Windows.Shapes.Rectangle _background;
        bool _enabled=false;
        public System.Windows.Shapes.Rectangle Background
        {
            get { return _background; }
        }
        public bool Enabled
        {
            get { return _enabled; }
        }
        public void disable()
        {
            _enabled = false;
            _background.Visibility = Visibility.Collapsed;
        }
        public void enable()
        {
            _enabled = true;
            _background.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Moves the rectangle only while enabled, so a Location set while disabled takes effect on
        /// the first tick after enable.
        /// </summary>
        public  void tick()
        {
            if (_enabled)
            {
                _background.SetValue(Canvas.LeftProperty, (double)_location.X);
                _background.SetValue(Canvas.TopProperty, (double)_location.Y);
            }
        }
        /// <summary>
        /// The rectangle takes the given size, 30% opacity and a black fill, and starts collapsed
        /// to match _enabled being false.
        /// </summary>
        public area_to_place(Size dim_in)
        {
            _background = new System.Windows.Shapes.Rectangle();
            _background.Visibility = Visibility.Collapsed;
            _background.Width = dim_in.Width;
            _background.Height = dim_in.Height;
            _background.Opacity = 0.3;
            _background.Fill = new SolidColorBrush(Colors.Black);
        }

    }
    public class player_presenter
    {
        private player Player;
        private Canvas player_canv;
        TextBlock text_gold = new TextBlock();
        TextBlock text_lifes = new TextBlock();
        TextBlock text_level = new TextBlock();
        /// <summary>
        /// Level 0 means no game has started; inc_level raises it by one and reset sets it back to
        /// 0.
        /// </summary>
        private int level =0;
        public int Level
        {
            get { return level; }
        }
        /// <summary>
        /// Adds three orange text blocks at x 5, 155 and 305, y 5. They stay empty until
        /// update_player_visual first runs.
        /// </summary>
        public player_presenter(Canvas player_canv_in, player player_in)
        {
            player_canv = player_canv_in;
            Player = player_in;
            
            text_gold.SetValue(Canvas.LeftProperty, 5.0);
            text_gold.SetValue(Canvas.TopProperty, 5.0);
            text_gold.Foreground = new SolidColorBrush(Colors.Orange);
            text_lifes.SetValue(Canvas.LeftProperty, 155.0);
            text_lifes.SetValue(Canvas.TopProperty, 5.0);
            text_lifes.Foreground = new SolidColorBrush(Colors.Orange);

            text_level.SetValue(Canvas.LeftProperty, 305.0);
            text_level.SetValue(Canvas.TopProperty, 5.0);
            text_level.Foreground = new SolidColorBrush(Colors.Orange);

            player_canv.Children.Add(text_gold);
            player_canv.Children.Add(text_lifes);
            player_canv.Children.Add(text_level);
        }
        
        public void inc_level()
        {
            level++;
        }
        public void reset()
        {
            level = 0;
        }

        /// <summary>
        /// Reads the current gold and lives from the player on each call, so the display changes
        /// only when this is called.
        /// </summary>
        public void update_player_visual()
        {
            text_gold.Text = "gold left : " + Player.Gold.ToString();
            text_lifes.Text = "lives : " + Player.Lifes.ToString();
            if (level == 0)
                text_level.Text = "game yet to start";
            else text_level.Text = "level " +level.ToString();
        }
    }
}
