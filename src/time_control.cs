/*
 * Offers two timing helpers over the system clock: a blocking wait that sleeps in 1 ms slices
 * until a set time has passed, and polled checks that report when an action or animation interval
 * has elapsed. wait uses the millisecond constructor; the checks use the interval one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;

namespace SilverlightApplication3
{
    class time_control
    {
       
        DispatcherTimer timer = new DispatcherTimer();
        int action_interval;
        int animation_interval;
        double mili_to_wait;
        double max_mili_to_wait;
        DateTime action_last_time;
        DateTime animation_last_time;
        bool paused;
        public time_control(double wait_mili_in)
        {
            max_mili_to_wait = wait_mili_in;
            mili_to_wait = wait_mili_in;
            paused = false;
        }
        public void Pause()
        {
            paused = true;
        }
        public void unPause()
        {
            paused = false;
        }
        /// <summary>
        /// Blocks the calling thread. While paused, the loop spins without counting down, so it
        /// returns only after another thread calls unPause. Each slice subtracts its measured time
        /// cut to whole milliseconds.
        /// </summary>
        public bool wait()
        {
            mili_to_wait = max_mili_to_wait;
            while (mili_to_wait > 0)
            {
                if (paused == false)
                {
                    // This reuses action_last_time, so wait also moves the start that
                    // check_action_event measures from.
                    action_last_time = DateTime.Now;
                    Thread.Sleep(1);
                    DateTime now = DateTime.Now;


                    TimeSpan dif = now - action_last_time;

                    mili_to_wait = mili_to_wait - (int)dif.TotalMilliseconds;
                }
            }

            return true;
        }
        public time_control(int action_interval_in, int animation_interval_in)
        {
            action_interval = action_interval_in;
            animation_interval = animation_interval_in;
            action_last_time = System.DateTime.Now;
            animation_last_time = System.DateTime.Now;
        }
        public void reset_time()
        {
            action_last_time = System.DateTime.Now;
        }
        public bool check_action_event()
        {
            DateTime now = System.DateTime.Now;
            TimeSpan dif = now - action_last_time;
            // Fires only once the interval is strictly exceeded and then restarts the measurement
            // from now. With a 50 ms interval, a call at 60 ms returns true and one at 50 ms
            // returns false.
            if (dif.TotalMilliseconds > action_interval)
            {
                action_last_time = System.DateTime.Now;
                return true;
            }
            else
                return false;
        }
        public bool check_animation_event()
        {
            DateTime now = System.DateTime.Now;
            TimeSpan dif = now - animation_last_time;
            if (dif.TotalMilliseconds > animation_interval)
            {
                animation_last_time = System.DateTime.Now;
                return true;
            }
            else
                return false;
        }
    }
}
