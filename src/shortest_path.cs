/*
 * Finds a grid route by repeated relaxation. paths holds -1 for taken tiles, 1000000000 for tiles
 * not yet reached, and the step count from the source once a tile is found. find_shortest_path
 * seeds the source with 0 and sweeps the whole grid, letting each free tile lower its four
 * neighbours to its own count plus one. It stops as soon as the destination has a count.
 * rectangle_list_to_dest then walks back from the destination through neighbours one lower. The
 * taken array is held by reference, so it reflects the caller's grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplication3
{
    class shortest_path
    {
        bool[,] taken;
        int[,] paths;
        int size;

        public shortest_path(bool[,] taken_in,int size_in)
        {
            taken = taken_in;
            paths = new int[size_in, size_in];
            size = size_in;
            init_path();
        }

        public void init_path()
        {
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    if (taken[i, j])
                    {
                        paths[i, j] = -1;
                    }
                    else
                    {
                        paths[i, j] = 1000000000;
                    }
                }
            }
        }

        /// <summary>
        /// Only neighbours above zero are lowered, so taken tiles (-1) and the source (0) never
        /// change. An unreached tile at 1000000000 never lowers a neighbour, since that neighbour
        /// would have to be above 1000000001.
        /// </summary>
        public void update_close_neihbors(int i, int j)
        {
            if (j + 1 < size)
                if (paths[i, j + 1] > 0)
                    if (paths[i, j + 1] > paths[i, j] + 1)
                    {
                        paths[i, j + 1] = paths[i, j] + 1;
                    }
            if (j > 0)
                if (paths[i, j - 1] > 0)
                    if (paths[i, j - 1] > paths[i, j] + 1)
                    {
                        paths[i, j - 1] = paths[i, j] + 1;
                    }
            if (i + 1 < size)
                if (paths[i + 1, j] > 0)
                    if (paths[i + 1, j] > paths[i, j] + 1)
                    {
                        paths[i + 1, j] = paths[i, j] + 1;
                    }
            if (i > 0)
                if (paths[i - 1, j] > 0)
                    if (paths[i - 1, j] > paths[i, j] + 1)
                    {
                        paths[i - 1, j] = paths[i, j] + 1;
                    }
        }

        public List<Rectangle> find_shortest_path(int source_x, int source_y, int x, int y, int tile_size)
        {
            int i,j;
            int counter = 0;
            paths[source_x, source_y] = 0;
            if (taken[source_x, source_y])
            {
                return null;
            }
                // Each sweep extends the reached area by at least one step. The loop is capped at
                // size * size + 1 sweeps, which is 101 for a 10-tile grid. A taken destination
                // already holds -1, so the loop does not run.
                while (paths[x, y] > 999999999 && counter <=size*size)
                {
                    counter++;
                    for (i = 0; i < size; i++)
                    {
                        for (j = 0; j < size; j++)
                        {
                            if(!taken[i,j])
                            {
                                update_close_neihbors(i, j);
                            }
                        }
                    }
                }
            
            // Null when the cap ran out with the destination still unreached, or when the
            // destination is a taken tile.
            if (counter > size * size || paths[x, y] <0)
            {
                return null;
            }
            return rectangle_list_to_dest(x,y,tile_size);
                          
        }

        /// <summary>
        /// Trace: a destination count of 3 yields tiles at counts 3, 2 and 1. The walk stops at the
        /// source (0), which is left out, and the list is reversed to run from the tile next to the
        /// source to the destination. When source and destination are the same tile, the walk adds
        /// nothing and that single tile is returned.
        /// </summary>
        public List<Rectangle> rectangle_list_to_dest(int dest_x, int dest_y, int tile_size)
        {
            List<Rectangle> rect_list = new List<Rectangle>();
            int curr_x=dest_x;
            int curr_y = dest_y;
            Point P = new Point(curr_x, curr_y);

            while (paths[curr_x, curr_y] > 0)
            {
                rect_list.Add(new Rectangle(curr_x, curr_y, tile_size,tile_size));
                P = step_back(P);
                curr_x = P.RPoint.X;
                curr_y = P.RPoint.Y;
            }

             rect_list.Reverse();
             if (rect_list.Count == 0)
                 rect_list.Add(new Rectangle(curr_x, curr_y, tile_size, tile_size));
            return rect_list;
                    

               
            }

        /// <summary>
        /// Neighbours are checked in the order +X, -X, +Y, -Y, and the first one exactly one lower
        /// is taken, so ties resolve in that order. Returns null when no neighbour qualifies.
        /// </summary>
        private Point step_back(Point P)
        {
            if (P.RPoint.X + 1 < size)
                if (paths[P.RPoint.X, P.RPoint.Y] - 1 == paths[P.RPoint.X + 1, P.RPoint.Y])
                    return new Point(P.RPoint.X + 1, P.RPoint.Y);
            if (P.RPoint.X > 0)
                if (paths[P.RPoint.X, P.RPoint.Y] - 1 == paths[P.RPoint.X - 1, P.RPoint.Y])
                    return new Point(P.RPoint.X - 1, P.RPoint.Y);
            if (P.RPoint.Y + 1 < size)
                if (paths[P.RPoint.X, P.RPoint.Y] - 1 == paths[P.RPoint.X, P.RPoint.Y+1])
                    return new Point(P.RPoint.X, P.RPoint.Y+1);
            if (P.RPoint.Y > 0)
                if (paths[P.RPoint.X, P.RPoint.Y] - 1 == paths[P.RPoint.X, P.RPoint.Y-1])
                    return new Point(P.RPoint.X, P.RPoint.Y-1);
            return null;
        }


    }

    
}
