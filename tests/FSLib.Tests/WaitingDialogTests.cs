/*
 * Tests of WaitingDialog, which runs WorkerCallback off the UI thread while the modal dialog
 * shows, and ends completed, in error or cancelled. Two events let the worker signal that it has
 * started and let the test or a handler release it. The cancel tests click the dialog's cancel
 * button from a timer once the worker has started.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FSLib.Windows.Forms;
using Xunit;

public class WaitingDialogTests : IDisposable
{
    /// <summary>
    /// A worker sets started when it begins, and release lets a blocked worker go on.
    /// </summary>
    readonly ManualResetEvent started = new ManualResetEvent(false);
    readonly ManualResetEvent release = new ManualResetEvent(false);

    public void Dispose()
    {
        started.Dispose();
        release.Dispose();
    }

    // Shows the dialog and, once the worker has started, clicks its cancel button on the UI thread.
    void ShowAndClickCancel(WaitingDialog dialog)
    {
        // Re-arms itself every 20 ms until the worker has signalled, so the click never lands
        // before the work is running. It is scheduled before ShowDialog because ShowDialog blocks.
        void ClickWhenStarted() => Ui.Later(() =>
        {
            if (started.WaitOne(0))
                ((Button)dialog.Controls["btnCancel"]).PerformClick();
            else
                ClickWhenStarted();
        }, 20);
        ClickWhenStarted();
        dialog.ShowDialog();
    }

    [Fact]
    public void WorkerReportsProgressAndTextAndCompletes()
    {
        // Data is handed to the callback as its first argument, and the result 7 * 2 = 14 comes
        // back through ResultData.
        using var dialog = new WaitingDialog { Data = 7 };
        var completed = 0;
        dialog.WorkerComplete += (s, e) => completed++;
        dialog.WorkerCallback = (data, d) =>
        {
            d.SetProgressMax(10);
            d.SetProgress(4);
            d.SetInformation("Copying files");
            d.SetCount("4 / 10");
            d.ResultData = (int)data * 2;
        };

        // ShowDialog returns once the worker has finished, so all the state checked below is
        // final.
        dialog.ShowDialog();

        Assert.True(dialog.IsCompleted);
        Assert.False(dialog.IsCancelled || dialog.IsError);
        Assert.Equal(1, completed);
        Assert.Equal(14, dialog.ResultData);
        Assert.Equal("Copying files", dialog.Information);
        Assert.Equal("4 / 10", dialog.CountText);
        Assert.Equal(4, dialog.Progress);
        Assert.Equal(10, dialog.ProgressMax);
    }

    [Fact]
    public void WorkerThatThrowsEndsWithError()
    {
        using var dialog = new WaitingDialog();
        var thrown = new InvalidOperationException("disk full");
        Exception reported = null;
        dialog.WorkerError += (s, e) => reported = e.GetException();
        dialog.WorkerCallback = (data, d) => throw thrown;

        dialog.ShowDialog();

        Assert.True(dialog.IsError);
        Assert.False(dialog.IsCompleted || dialog.IsCancelled);
        // The very exception instance thrown in the worker reaches both the event and the
        // Exception property.
        Assert.Same(thrown, reported);
        Assert.Same(thrown, dialog.Exception);
    }

    [Fact]
    public void CancelButtonAsksTheWorkerToStopWhenCancelProcessInThread()
    {
        using var dialog = new WaitingDialog { SupportCancel = true, CancelProcessInThread = true };
        var cancelled = 0;
        var workerSawCancel = false;
        dialog.WorkerCancel += (s, e) => cancelled++;
        dialog.WorkerCallback = (data, d) =>
        {
            started.Set();
            var watch = Stopwatch.StartNew();
            // With CancelProcessInThread the worker must poll CancelRequested itself; the 5 s
            // limit keeps a missing cancel from hanging the test.
            while (!d.CancelRequested && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(5);
            workerSawCancel = d.CancelRequested;
        };

        ShowAndClickCancel(dialog);

        Assert.True(workerSawCancel);
        Assert.True(dialog.IsCancelled);
        Assert.False(dialog.IsCompleted || dialog.IsError);
        Assert.Equal(1, cancelled);
    }

    [Fact]
    public void CancelButtonAbortsTheWorkerWithoutCancelProcessInThread()
    {
        using var dialog = new WaitingDialog { SupportCancel = true };
        var cancelled = 0;
        var workerReachedEnd = false;
        dialog.WorkerCancel += (s, e) => cancelled++;
        dialog.WorkerCallback = (data, d) =>
        {
            started.Set();
            release.WaitOne(5000);
            workerReachedEnd = true;
        };
        var watch = Stopwatch.StartNew();

        ShowAndClickCancel(dialog);

        // The worker would wait 5 s for release, which nothing sets here. Ending in under 4 s,
        // with the last worker line never reached, shows that the dialog did not wait for the
        // worker.
        Assert.True(watch.ElapsedMilliseconds < 4000);
        Assert.False(workerReachedEnd);
        Assert.True(dialog.IsCancelled);
        Assert.False(dialog.IsCompleted || dialog.IsError);
        Assert.Null(dialog.Exception);
        Assert.Equal(1, cancelled);
    }

    [Fact]
    public void RefusedCancelKeepsTheWorkRunning()
    {
        using var dialog = new WaitingDialog { SupportCancel = true, CancelProcessInThread = true };
        var asked = 0;
        var cancelled = 0;
        dialog.RequireCancel += (s, e) =>
        {
            asked++;
            // Refusing through CancelAccpted keeps CancelRequested false, and setting release lets
            // the worker finish normally.
            e.CancelAccpted = false;
            release.Set();
        };
        dialog.WorkerCancel += (s, e) => cancelled++;
        dialog.WorkerCallback = (data, d) =>
        {
            started.Set();
            release.WaitOne(5000);
            d.ResultData = d.CancelRequested;
        };

        ShowAndClickCancel(dialog);

        Assert.Equal(1, asked);
        Assert.Equal(false, dialog.ResultData);
        Assert.True(dialog.IsCompleted);
        Assert.False(dialog.IsCancelled);
        Assert.Equal(0, cancelled);
    }

    [Fact]
    public void SetProgressClampsToRangeAndMinusOneSwitchesToMarquee()
    {
        using var dialog = new WaitingDialog();
        dialog.SetProgressMax(50);
        // Before any progress is set, the maximum still reads -1; the 50 only shows up after the
        // first SetProgress.
        Assert.Equal(-1, dialog.ProgressMax);

        // 80 is clamped to the maximum of 50, and -5 below is raised to 0.
        dialog.SetProgress(80);
        Assert.Equal(50, dialog.Progress);
        Assert.Equal(50, dialog.ProgressMax);

        dialog.SetProgress(-5);
        Assert.Equal(0, dialog.Progress);

        dialog.SetProgress(20);
        Assert.Equal(20, dialog.Progress);

        // -1 switches back to marquee, shown as a maximum of -1, while the last progress value of
        // 20 is kept.
        dialog.SetProgress(-1);
        Assert.Equal(-1, dialog.ProgressMax);
        Assert.Equal(20, dialog.Progress);
    }
}
