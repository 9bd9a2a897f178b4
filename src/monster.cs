using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SilverlightApplication3
{
    public enum enum_condition { slowed }

    /// <summary>
    /// What a shot leaves on a monster: the condition, the ticks it lasts and its power.
    /// </summary>
    public class object_condition
    {
        enum_condition condition;
        int time_left;
        double power;

        public object_condition(enum_condition condition_in, int time_left_in, double power_in)
        {
            condition = condition_in;
            time_left = time_left_in;
            power = power_in;
        }

        public enum_condition Condition { get { return condition; } }
        public int Time_left { get { return time_left; } set { time_left = value; } }
        public double Power { get { return power; } }
    }

    /// <summary>
    /// Walks the path the board hands it, tile by tile, one pixel every speed ticks. Reaching the
    /// last tile of the path, the exit, disables it without Killed: an escape.
    /// </summary>
    public class monster : thing
    {
        protected int life;
        protected int armor;
        protected int speed;
        protected int gold_price;
        bool killed = false;
        List<Rectangle> path = null;
        int next_tile = 0;
        movement_vector vector = null;
        object_condition condition = null;
        double walked = 0;

        public monster(string name_in, string description_in, image_key key_in, int frames_in, Rectangle size_in, Point start_in,
            int life_in, int armor_in, int speed_in, int gold_price_in, int cost_in)
            : base(name_in, description_in, key_in, frames_in, size_in, start_in)
        {
            life = life_in;
            armor = armor_in;
            speed = speed_in;
            gold_price = gold_price_in;
            cost = new int[] { cost_in };
        }

        public int Life { get { return life; } }
        public int Armor { get { return armor; } }
        public int Gold_price { get { return gold_price; } }
        public bool Killed { get { return killed; } }

        // One round stronger: half its life again, one more armour and one more gold as reward.
        public override void upgrade_thing()
        {
            life += life / 2;
            armor += 1;
            gold_price += 1;
        }

        /// <summary>
        /// Takes a path from map.find_path, starting at the tile after the one it stands on; false,
        /// keeping the old path, when there is none.
        /// </summary>
        public bool new_path(List<Rectangle> path_in)
        {
            if (path_in == null) return false;
            path = path_in;
            next_tile = 0;
            vector = null;
            return true;
        }

        /// <summary>
        /// Armour takes off from every hit, which still costs at least one life. A slowed condition
        /// replaces the one it has.
        /// </summary>
        public void hit(int damage_in, object_condition condition_in)
        {
            if (!enabled) return;
            life -= Math.Max(1, damage_in - armor);
            if (condition_in != null) condition = condition_in;
            if (life <= 0)
            {
                killed = true;
                enabled = false;
            }
        }

        /// <summary>
        /// While slowed, it walks only 1 / power of the ticks, until the condition's time is used up.
        /// </summary>
        public void time_event()
        {
            if (!enabled || path == null) return;
            double step = 1;
            if (condition != null && condition.Condition == enum_condition.slowed && condition.Time_left > 0)
            {
                condition.Time_left--;
                step = 1 / condition.Power;
            }
            walked += step;
            while (walked >= 1 && enabled)
            {
                walked -= 1;
                walk();
            }
            place_visual();
        }

        private void walk()
        {
            Rectangle target = path[next_tile];
            Point target_point = new Point(target.X, target.Y);
            if (vector == null)
            {
                Point to_target = target_point - location;
                vector = new movement_vector(to_target, to_target.get_length(), speed);
            }
            location = vector.move_forward(location, 1);
            if (vector.Steps_left <= 0)
            {
                location = target_point;
                vector = null;
                next_tile++;
                if (next_tile >= path.Count) enabled = false;
            }
        }
    }

    // The ten kinds, one a level. Sprites: monster_sil1 has three frames of 25, monster2 and
    // monster3 three of 30, the rest one.
    class monster1 : monster
    {
        public monster1(Rectangle size_in, Point start_in)
            : base("spider", "Spider : quick and weak", image_key.spider, 3, size_in, start_in, 30, 0, 2, 1, 5) { }
    }

    class monster2 : monster
    {
        public monster2(Rectangle size_in, Point start_in)
            : base("beetle", "Beetle : slow", image_key.beetle, 3, size_in, start_in, 60, 0, 3, 2, 10) { }
    }

    class monster3 : monster
    {
        public monster3(Rectangle size_in, Point start_in)
            : base("worm", "Worm : thick skin", image_key.worm, 3, size_in, start_in, 90, 1, 3, 2, 15) { }
    }

    class monster4 : monster
    {
        public monster4(Rectangle size_in, Point start_in)
            : base("bat", "Bat : quick", image_key.bat, 1, size_in, start_in, 110, 1, 2, 3, 20) { }
    }

    class monster5 : monster
    {
        public monster5(Rectangle size_in, Point start_in)
            : base("snake", "Snake : comes in twos, very strong", image_key.snake, 1, size_in, start_in, 400, 3, 4, 15, 60) { }
    }

    class monster6 : monster
    {
        public monster6(Rectangle size_in, Point start_in)
            : base("scorpion", "Scorpion : armoured", image_key.scorpion, 1, size_in, start_in, 160, 3, 3, 3, 25) { }
    }

    class monster7 : monster
    {
        public monster7(Rectangle size_in, Point start_in)
            : base("ghost", "Ghost : quick", image_key.ghost, 1, size_in, start_in, 200, 2, 2, 4, 30) { }
    }

    class monster8 : monster
    {
        public monster8(Rectangle size_in, Point start_in)
            : base("troll", "Troll : slow and strong", image_key.troll, 1, size_in, start_in, 300, 5, 4, 5, 35) { }
    }

    class monster9 : monster
    {
        public monster9(Rectangle size_in, Point start_in)
            : base("dragon", "Dragon : armoured and strong", image_key.dragon, 1, size_in, start_in, 350, 6, 3, 6, 40) { }
    }

    class monster10 : monster
    {
        public monster10(Rectangle size_in, Point start_in)
            : base("boulder monster", "Boulder monster : comes in fours, the strongest", image_key.boulder_monster_monster, 1, size_in, start_in, 900, 8, 5, 25, 100) { }
    }
}
