/*
 * Keeps elapsed-millisecond samples in a fixed-size ring buffer and refreshes their average every
 * few samples. reset_time marks a start, and each time_passed call stores the time since that
 * mark.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication3
{
    class debug_time
    {
        DateTime last_time;
        double[] fifo;
        int write_ptr = 0;
        int max_size;
        int ticks_to_update;
        int max_ticks_to_update;
        
        double average = 0;
        public double Average { get { return average; } }
        public debug_time(int max_size_in, int max_ticks_in)
        {
            fifo = new double[max_size_in];
            max_ticks_to_update = max_ticks_in;
            max_size = max_size_in;

        }
        public void reset_time()
        {
            last_time = System.DateTime.Now;
        }
        public void time_passed()
        {
            DateTime now = System.DateTime.Now;
            TimeSpan dif = now - last_time;

            fifo[write_ptr] = dif.TotalMilliseconds;
            write_ptr++;
            if (write_ptr >= max_size) write_ptr = 0;
            
            ticks_to_update++;
            // The average is recomputed every max_ticks_in + 1 samples over all slots, so unfilled
            // zeros lower it until the buffer wraps.
            if(ticks_to_update > max_ticks_to_update)
            {
                ticks_to_update = 0;
                average = fifo.Average();
            }

        }
    }
}
