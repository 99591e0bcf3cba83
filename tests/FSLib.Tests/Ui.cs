using System;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>
/// Test helpers for forms under Xvfb: pump messages until a condition holds, and run an action
/// from a timer once a modal loop (ShowDialog, MessageBox) has started.
/// </summary>
static class Ui
{
    public static bool PumpUntil(Func<bool> condition, int timeoutMs = 5000)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.ElapsedMilliseconds > timeoutMs)
                return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
        return true;
    }

    /// <summary>Runs the action on this thread's message loop after delayMs; the timer stops first.</summary>
    public static Timer Later(Action action, int delayMs = 100)
    {
        var timer = new Timer { Interval = delayMs };
        timer.Tick += (s, e) => { timer.Stop(); action(); };
        timer.Start();
        return timer;
    }
}
