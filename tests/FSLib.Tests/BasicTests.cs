/*
 * Tests of paging arithmetic in PagedData and PagingInfo, of the ListBox SelectFirst and
 * SelectLast helpers, and of Send on a WindowsFormsSynchronizationContext called from a worker
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FSLib.Data;
using Xunit;

public class BasicTests
{
    [Fact]
    public void PagedDataCountsPagesAndEnumeratesItsPage()
    {
        // Page size 10, page 3, five items on that page and 25 items in all; 25 / 10 rounded up is
        // 3 pages.
        var page = new PagedData<int>(10, 3, new List<int> { 21, 22, 23, 24, 25 }, 25);

        Assert.Equal(3, page.PageCount);
        Assert.Equal(3, page.CurrntPageIndex);
        Assert.Equal(new[] { 21, 22, 23, 24, 25 }, page.ToArray());
        // Built without an item list, a page enumerates as empty.
        Assert.Empty(new PagedData<int>(10, 1).ToArray());
    }

    [Theory]
    [InlineData(10, 25, 3)]
    [InlineData(10, 30, 3)]
    [InlineData(0, 25, 0)]
    public void PageCountRoundsUpAndIgnoresAZeroPageSize(int pageSize, int totalCount, int pageCount)
    {
        Assert.Equal(pageCount, new PagingInfo { TotalCount = totalCount, PageSize = pageSize }.PageCount);
    }

    [Theory]
    [InlineData(10, -2, 1)]
    [InlineData(10, 2, 2)]
    [InlineData(10, 9, 3)]
    [InlineData(0, 9, 9)]
    public void CurrentPageIndexIsHeldWithinThePagesOnceSizeAndCountAreSet(int pageSize, int index, int held)
    {
        // With 25 items and size 10 there are 3 pages, so -2 is raised to 1 and 9 is lowered to 3.
        // With size 0 there are no pages, so 9 is kept and StartIndex is 0.
        var info = new PagingInfo(pageSize, 25, index);
        Assert.Equal(held, info.CurrntPageIndex);
        Assert.Equal((held - 1) * pageSize, info.StartIndex);
    }

    [Fact]
    public void SelectFirstAndSelectLastPickTheEndsAndLeaveAnEmptyBoxAlone()
    {
        using (var box = new ListBox())
        using (var empty = new ListBox())
        {
            box.Items.AddRange(new object[] { "a", "b", "c" });
            box.SelectLast();
            Assert.Equal(2, box.SelectedIndex);
            box.SelectFirst();
            Assert.Equal(0, box.SelectedIndex);

            empty.SelectFirst();
            empty.SelectLast();
            Assert.Equal(-1, empty.SelectedIndex);
        }
    }

    [Fact]
    public void SendRunsTheCallbackOnTheContextThreadAndWaitsForIt()
    {
        var context = new WindowsFormsSynchronizationContext();
        int uiThread = Thread.CurrentThread.ManagedThreadId, ranOn = 0;
        object state = "unset";
        bool ranBeforeReturn = false, done = false;

        var worker = new Thread(() =>
        {
            // Send blocks the worker until the callback has run on the thread that created the
            // context, and the callback receives null as its state.
            context.Send(s => { ranOn = Thread.CurrentThread.ManagedThreadId; state = s; });
            ranBeforeReturn = ranOn != 0;
            done = true;
        });
        worker.Start();

        // The test thread must pump messages here, or the callback queued to it would never run
        // and Send would not return.
        Assert.True(Ui.PumpUntil(() => done));
        Assert.Equal(uiThread, ranOn);
        Assert.Null(state);
        Assert.True(ranBeforeReturn);
        context.Dispose();
    }
}
