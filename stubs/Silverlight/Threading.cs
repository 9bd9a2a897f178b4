// Stands in for the Silverlight runtime: System.Windows.Threading. One UI dispatcher whose clock
// only the plug-in (the host, or a test) advances: each millisecond fires the started timers that
// are due, then runs the queued work. An exception from a tick or from queued work is not caught.
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal static readonly Dispatcher ui = new Dispatcher();
        Queue<Action> work = new Queue<Action>();
        internal List<DispatcherTimer> timers = new List<DispatcherTimer>();
        internal long now = 0;

        // Safe from any thread.
        public void BeginInvoke(Action a)
        {
            lock (work) work.Enqueue(a);
        }

        public static void run(int milliseconds_in)
        {
            for (int i = 0; i < milliseconds_in; i++)
            {
                ui.now++;
                foreach (DispatcherTimer timer in ui.timers.ToArray())
                    timer.tick_if_due(ui.now);
                Action next;
                while ((next = ui.next_work()) != null)
                    next();
            }
        }

        // A new plug-in instance: no started timers and no queued work.
        public static void reset()
        {
            foreach (DispatcherTimer timer in ui.timers.ToArray())
                timer.Stop();
            lock (ui.work) ui.work.Clear();
        }

        Action next_work()
        {
            lock (work) return work.Count > 0 ? work.Dequeue() : null;
        }
    }

    public class DispatcherTimer
    {
        long due;
        public TimeSpan Interval { get; set; }
        public bool IsEnabled { get; private set; }
        public event EventHandler Tick;

        public void Start()
        {
            due = Dispatcher.ui.now + Math.Max(1, (long)Interval.TotalMilliseconds);
            if (!IsEnabled) Dispatcher.ui.timers.Add(this);
            IsEnabled = true;
        }

        public void Stop()
        {
            IsEnabled = false;
            Dispatcher.ui.timers.Remove(this);
        }

        internal void tick_if_due(long now_in)
        {
            if (IsEnabled && now_in >= due)
            {
                due = now_in + Math.Max(1, (long)Interval.TotalMilliseconds);
                if (Tick != null) Tick(this, EventArgs.Empty);
            }
        }
    }

    // Posts to the UI dispatcher, so that asynchronous completions (the score service's answer)
    // arrive on the UI thread as in Silverlight.
    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            Dispatcher.ui.BeginInvoke(() => d(state));
        }
    }
}
