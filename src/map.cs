/*
 * Models a square tower grid laid over a pixel rectangle. It converts between pixel positions and
 * tile coordinates, tracks which tiles hold a tower, and asks shortest_path for a route from a
 * tile to the goal tile in the last column, middle row. Place_Tower and Remove_Tower keep
 * tile_taken and towers in step. The shortest_path instances read tile_taken directly, so each
 * search sees the current layout. Tile coordinates run from 0 to tiles_in_row - 1 on each axis.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class map    
    {
        Rectangle map_board;
        int tiles_in_row;
        bool[,] tile_taken;
        tower[,] towers;

        /// <summary>
        /// Width and tiles_in_row are integers, so the division truncates before widening: a width
        /// of 405 over 10 tiles gives 40, not 40.5. Tiles are square and sized by the width only.
        /// </summary>
        public double tile_size
        {
            get
            {
                return map_board.Width / tiles_in_row;
            }
        }
        public Rectangle Map_board
        {
            get
            {
                return map_board;
            }
        }

        /// <summary>
        /// Half-open test: the left and top edges count as inside, the right and bottom edges do
        /// not.
        /// </summary>
        bool points_in_map_board(double x,double y)
        {
            if(x>=Map_board.X && x<(Map_board.X+Map_board.Width))
                if(y>= Map_board.Y && y< (Map_board.Y + Map_board.Height))
                return true;
            return false;
        }
        shortest_path path_finder;

        /// <summary>
        /// A fresh shortest_path is built on each call because a search writes distances into its
        /// own grid. Returns false when the start tile is taken or the goal cannot be reached. With
        /// 10 tiles the goal is tile (9, 5).
        /// </summary>
        public bool path_free(Point position)
        {
            Point loc = pos_to_loc(position);
            List<Rectangle> rect_list = new List<Rectangle>();
            path_finder = new shortest_path(tile_taken, tiles_in_row);
            rect_list=path_finder.find_shortest_path(loc.RPoint.X, loc.RPoint.Y, tiles_in_row-1, tiles_in_row / 2, (int)tile_size);
            if (rect_list == null)
                return false;
            else
                return true;             
        }

        //finds the path of squares for the creeps to travel.
        public List<Rectangle> find_path(Point position)
        { 
            Point loc= pos_to_loc(position);
            List<Rectangle> rect_list= new List<Rectangle>(); 
            List<Rectangle> return_rect_list= new List<Rectangle>();
            Point P;
              // pos_to_loc gives null for a point outside the board; in that case no route is
              // returned.
              if (loc != null)
              {
                  
                  path_finder = new shortest_path(tile_taken, tiles_in_row);
                  rect_list=path_finder.find_shortest_path(loc.RPoint.X, loc.RPoint.Y, tiles_in_row-1, tiles_in_row / 2, (int)tile_size);
              if (rect_list == null)
                  return null;
              else 
                  {    
                      // The finder returns tiles in grid coordinates. Each one is turned into the
                      // pixel position of its top-left corner, keeping the width and height it was
                      // given (the truncated tile_size).
                      foreach(Rectangle rect in rect_list)
                      {
                        P= loc_to_pos(new Point(rect.X,rect.Y)) ;
                        return_rect_list.Add(new Rectangle(P.RPoint.X, P.RPoint.Y, rect.Width, rect.Height));
                      }
                      return return_rect_list;
                  }
                        
            
              }
              else
              {
                  return null;
              }

        }
        public map(Rectangle map_board_in, int tiles_in_row_in)
        {
            map_board = map_board_in;
            tiles_in_row = tiles_in_row_in;
            tile_taken = new bool[tiles_in_row_in, tiles_in_row_in];
            towers = new tower[tiles_in_row_in, tiles_in_row_in];
            // A new bool array already holds false everywhere, so every tile starts free.
            tile_taken.Initialize();
            path_finder = new shortest_path(tile_taken, tiles_in_row);
        }
        /// <summary>
        /// Draws one faint gray outline per tile, column by column. The steps use the same integer
        /// division as tile_size.
        /// </summary>
        public void Draw_squares(Canvas canv)
        {
            int i, j;
            System.Windows.Shapes.Rectangle square;
            int xstep = map_board.Width / tiles_in_row;
            int ystep = map_board.Height / tiles_in_row;
            for (i = 0; i < tiles_in_row; i++)
            {
                for (j = 0; j < tiles_in_row; j++)
                {
                    square = new System.Windows.Shapes.Rectangle();
                    square.SetValue(Canvas.LeftProperty, (double)(map_board.X + i * xstep));
                    square.SetValue(Canvas.TopProperty, (double)(map_board.Y + j * ystep));
                    square.Width = xstep;
                    square.Height = ystep;
                    square.Stroke = new SolidColorBrush(Colors.Gray);
                    square.Opacity = 0.1;
                    canv.Children.Add(square);
                }

            }

        }

        /// <summary>
        /// Converts a tile to pixels: tile (2, 3) on a board at (10, 0) with 40-pixel tiles maps to
        /// (90, 120).
        /// </summary>
        public Point loc_to_pos(Point P)
        {
            return new Point(map_board.X + P.X * tile_size, map_board.Y + P.Y * tile_size);
        }

        public Point pos_to_loc(Point position)
        {
            if ( points_in_map_board(position.RPoint.X,  position.RPoint.Y))
            {
                double x = map_board.X;
                double y = map_board.Y;
                int x_count = 0;
                int y_count = 0;
                // Trace with board X 0, 40-pixel tiles and x 85: x goes 40, 80, 120 with a count
                // of 3, so the column is 2.
                while (x <= position.RPoint.X)
                {
                    x = x + tile_size;
                    x_count++;
                }
                while (y <= position.RPoint.Y)
                {
                    y = y + tile_size;
                    y_count++;
                }


                // Counts overshoot by one, e.g. x exactly on a tile's left edge still counts that
                // tile, so one is subtracted. The pixels past the last whole tile belong to it.
                return new Point(System.Math.Min(x_count, tiles_in_row) - 1, System.Math.Min(y_count, tiles_in_row) - 1);
            }
            else
                return null;
        }

        /// <summary>
        /// Takes tile coordinates, not pixels, unlike Place_Tower and Remove_Tower.
        /// </summary>
        public bool tile_not_taken(Point P)
        {
            return !tile_taken[P.RPoint.X, P.RPoint.Y];

        }
        public tower loc_to_tower(Point P)
        {
            return towers[P.RPoint.X, P.RPoint.Y];
        }
        /// <summary>
        /// Marks the tile and stores the tower together so tile_not_taken and loc_to_tower agree.
        /// The position must lie on the board.
        /// </summary>
        public void Place_Tower(Point position , tower t)
        {
            Point loc = pos_to_loc(position);
            tile_taken[loc.RPoint.X, loc.RPoint.Y] = true;
            towers[loc.RPoint.X, loc.RPoint.Y] = t;
        }
        public void Remove_Tower(Point position)
        {
            Point loc = pos_to_loc(position);
            tile_taken[loc.RPoint.X, loc.RPoint.Y] = false;
            towers[loc.RPoint.X, loc.RPoint.Y] = null;
        }

    }
}
