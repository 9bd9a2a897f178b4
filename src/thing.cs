using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SilverlightApplication3
{
    /// <summary>
    /// Image keys in the order game_board hands its images to visual_controler: the ten monsters,
    /// the five towers, the five shots, then the tile background at index 20.
    /// </summary>
    public enum image_key
    {
        spider, beetle, worm, bat, snake, scorpion, ghost, troll, dragon, boulder_monster_monster,
        tower, tower2, tower3, tower4, tower5,
        shot1, shot2, shot3, shot4, shot5,
        background
    }

    /// <summary>
    /// Base of towers, monsters and shots: where it stands (Location, with dim's size), how it
    /// shows (visual, turned by Angel), and what its upgrades cost. cost and ticks_to_update are
    /// indexed by current_upgrade, from 0 to num_of_upgrades.
    /// </summary>
    public class thing
    {
        public static Rectangle map_dim;
        public static double tile_size;

        protected string name;
        protected string description;
        protected image_key key;
        protected int num_of_frames;
        protected int frame = 0;
        protected Rectangle dim;
        protected Point location;
        protected double angle = 0;
        protected double angel = 0;
        protected bool enabled = true;
        protected bool is_selected = false;

        protected int current_upgrade = 0;
        protected int num_of_upgrades = 0;
        protected int[] cost;
        protected int[] ticks_to_update;
        protected int ticks = 0;

        public Image visual = new Image();
        public Image background = new Image();

        public thing(string name_in, string description_in, image_key key_in, int frames_in, Rectangle dim_in, Point location_in)
        {
            name = name_in;
            description = description_in;
            key = key_in;
            num_of_frames = frames_in;
            dim = dim_in;
            location = location_in;
        }

        public string Name { get { return name; } }
        public string Describe { get { return description; } }
        public image_key Key { get { return key; } }
        public Point Location { get { return location; } set { location = value; } }
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        public bool IsSelected { get { return is_selected; } set { is_selected = value; } }
        public int Frame { get { return frame; } }
        public double Angel { get { return angel; } }

        public int Cost { get { return cost[current_upgrade]; } }
        // At the last upgrade the next values equal the current ones, as Range_next does it.
        public int Cost_next { get { return cost[upgradeable ? current_upgrade + 1 : current_upgrade]; } }
        public int Ticks_to_update { get { return ticks_to_update[current_upgrade]; } }
        public int Ticks_to_update_next { get { return ticks_to_update[upgradeable ? current_upgrade + 1 : current_upgrade]; } }
        public bool upgradeable { get { return current_upgrade < num_of_upgrades; } }
        // Selling gives back the worth less a quarter of it.
        public int Sell_fine { get { return get_worth() / 4; } }

        public Rectangle GetRect()
        {
            return new Rectangle(location.RPoint.X, location.RPoint.Y, dim.Width, dim.Height);
        }

        // The visual is turned to the angle the thing last aimed at.
        public void rotate()
        {
            angel = angle;
        }

        public virtual void upgrade_thing()
        {
            if (upgradeable) current_upgrade++;
        }

        // The gold paid for the thing so far: its price and every upgrade bought.
        public int get_worth()
        {
            int worth = 0;
            for (int i = 0; i <= current_upgrade; i++) worth += cost[i];
            return worth;
        }

        public virtual Point point_for_colision
        {
            get { return location + new Point(dim.Width / 2.0, dim.Height / 2.0); }
        }

        // A square as high as the thing, centred on the collision point: the thing itself for a
        // square thing, the far end for a laser bar.
        public virtual Rectangle Rect_for_colision()
        {
            Sys_Point P = point_for_colision.RPoint;
            return new Rectangle(P.X - dim.Height / 2, P.Y - dim.Height / 2, dim.Height, dim.Height);
        }

        public void visual_time_event()
        {
            frame++;
            if (frame >= num_of_frames) frame = 0;
            place_visual();
        }

        /// <summary>
        /// Places the visual as visual_controler.set_visual does: the active frame's cell of the
        /// sprite strip at the thing's place, things bigger than a tile moved up and left by half
        /// the overhang.
        /// </summary>
        protected void place_visual()
        {
            double cell = visual.Height;
            double overhang = 0;
            if (dim.Width > tile_size) overhang = (dim.Width - tile_size) / 2.0;
            Rectangle rect = GetRect();
            visual.SetValue(Canvas.LeftProperty, rect.X - frame * cell - overhang);
            visual.SetValue(Canvas.TopProperty, rect.Y - overhang);
            visual.Clip = new RectangleGeometry() { Rect = new Rect(frame * cell, 0, cell, cell) };
        }
    }
}
