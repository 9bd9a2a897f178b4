/*
 * Tower picker. add_tower lays sample towers out left to right inside dim, wrapping to a new row
 * when the next one would overflow. mouse_left selects whichever sample contains the click.
 * Selection changes are reported through the two events, which must both have handlers before
 * mouse_left runs because they are invoked without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class tower_select
    {
        public delegate void update_visual(tower t);
        
        public event update_visual update_visual_tower;
        public event update_visual present_tower_attrib;

        tower selected_tower;


        Rectangle dim = new Rectangle();

        
        /// <summary>
        /// vert_space is the gap added after each tower along a row; horz_space is how far y_mark
        /// moves down when a row wraps.
        /// </summary>
        int vert_space = 0;
        int horz_space = 0;
        int x_mark = 0;
        int y_mark = 0;
        bool is_selected = false;

        public tower_select(Rectangle dim_in,int vert_space_in,int horz_space_in)
        {
            dim = dim_in;
            x_mark = dim_in.X;
            y_mark=dim_in.Y;
            vert_space = vert_space_in;
            horz_space= horz_space_in;
        }

        public List<thing> tower_list=new List<thing>();

        public bool Is_selected
        {
            set
            {
                is_selected = value;
            }
            get
            {
                return is_selected;
            }
        }
        /// <summary>
        /// Reads from selected_tower, so a tower must have been selected at least once before this
        /// is used.
        /// </summary>
        public image_key Image_Key
        {
            get
            {
                return selected_tower.Key;
            }
        }

	    /// <summary>
	    /// Trace with dim X 0, width 100, 40-pixel towers and a gap of 10: the first tower goes at
	    /// 0 and the second at 50, ending at 90. The third would end at 140, so it wraps to X 0 on
	    /// the next row.
	    /// </summary>
	    public void add_tower(image_key image_key_in,Size tower_size)
	    {
            if (x_mark + tower_size.Width > dim.X + dim.Width)
            {
                x_mark = dim.X;
                y_mark= y_mark+horz_space;
            }
            tower temp = game_board.key_to_tower(image_key_in, new Point(x_mark, y_mark), tower_size.Height, new Point(x_mark, y_mark));
            tower_list.Add(temp);
            x_mark = x_mark + tower_size.Width;
            x_mark = x_mark + vert_space;

	    }

        /// <summary>
        /// Clears the attribute display and the old highlight first, then tests every tower. If
        /// several contain the point, the last one wins. If none does, Is_selected stays false
        /// while selected_tower still refers to the previous tower.
        /// </summary>
        public void mouse_left(Sys_Point P)
        {
            int i = 0;
            present_tower_attrib(null);
            is_selected = false;
            if (selected_tower != null)
            {
                selected_tower.IsSelected = false;
                update_visual_tower(selected_tower);
            }
            while (i < tower_list.Count)
            {
                tower t = (tower)tower_list.ElementAt(i);
                if (t.GetRect().Contains(P))
                {
                    selected_tower = t;
                    selected_tower.IsSelected = true;
                    update_visual_tower(selected_tower);
                    present_tower_attrib(selected_tower);
                    is_selected = true;
                }
                i++;
            }
        }

        public void mouse_right()
        {
            is_selected = false;
        }
    }
}
