/*
 * Tests drive a Wizard form through fake pages that record each callback they receive, then check
 * the current index, the data handed between pages, the button states, the footer and the title.
 * Page answers the wizard's checks from public fields and raises its request events on demand.
 * Create, Show and ShowDialog build and display the wizard before each test clicks its buttons or
 * jumps between pages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FSLib.Windows.Controls;
using FSLib.Windows.Dialogs;
using Xunit;

public class WizardTests
{
    /// <summary>
    /// A fake page that stores every Show, Finish and Cancel callback in Calls, in order, so tests
    /// can assert the exact sequence and the data each call received.
    /// </summary>
    class Page : UserControl, IWizardWithEvents
    {
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// All checks pass by default; a test sets one of these to false to block that move.
        /// </summary>
        public bool CanPrev = true, CanNext = true, CanCancel = true;
        public object PrevData, NextData;
        public NavigationStep StepInfo { get; set; }
        public string FooterText { get; set; }
        public bool CheckCanPrev() => CanPrev;
        public bool CheckCanNext() => CanNext;
        public bool CheckCanCancel() => CanCancel;
        public object GoPrev() => PrevData;
        public object GoNext() => NextData;
        public void ShowFromNext(object data) => Calls.Add("FromNext " + data);
        public void ShowFromPrev(object data) => Calls.Add("FromPrev " + data);
        public void ShowFromJump(object data) => Calls.Add("FromJump " + data);
        public void Finish() => Calls.Add("Finish");
        public void Cancel() => Calls.Add("Cancel");
#pragma warning disable CS0067 // the test raises only the events it needs
        /// <summary>
        /// The event names are kept exactly as IWizardWithEvents declares them.
        /// </summary>
        public event EventHandler CancelEnabledChagned, NextEnabledChanged, PrevEnabledChanged, RequestCancel, RequestGoNext, RequestGoPrev;
        public event EventHandler<PageJumpEventArgs> RequestJumpPage;
#pragma warning restore CS0067
        /// <summary>
        /// These invoke the delegates without a null check, so a handler must already be attached
        /// or the call throws NullReferenceException.
        /// </summary>
        public void RaiseNextEnabledChanged() => NextEnabledChanged(this, EventArgs.Empty);
        public void Jump(int index) => RequestJumpPage(this, new PageJumpEventArgs(index));
    }

    /// <summary>
    /// Implements IWizard without being a Control, so AddStep should reject it.
    /// </summary>
    class NoControlPage : IWizard
    {
        public NavigationStep StepInfo => null;
        public string FooterText => null;
        public bool CheckCanPrev() => true;
        public bool CheckCanNext() => true;
        public bool CheckCanCancel() => true;
        public object GoPrev() => null;
        public object GoNext() => null;
        public void ShowFromNext(object data) { }
        public void ShowFromPrev(object data) { }
        public void ShowFromJump(object data) { }
        public void Finish() { }
        public void Cancel() { }
    }

    class TestWizard : Wizard
    {
        /// <summary>
        /// Reads the protected splitter of the base Wizard so a test can see whether the navigation
        /// panel is hidden.
        /// </summary>
        public bool NavigationCollapsed => bodySpliter.Panel1Collapsed;
    }

    /// <summary>
    /// Each call returns new pages, so no test sees calls recorded by another. The third page has
    /// no step info or footer and refuses cancel.
    /// </summary>
    static Page[] ThreePages() => new[]
    {
        new Page { StepInfo = new NavigationStep("One"), FooterText = "foot one", NextData = "a" },
        new Page { StepInfo = new NavigationStep("Two"), PrevData = "b", NextData = "c" },
        new Page { PrevData = "d", NextData = "done", CanCancel = false },
    };

    static TestWizard Create(Page[] pages)
    {
        var wizard = new TestWizard { AppText = "App" };
        foreach (var page in pages)
            wizard.AddStep(page);
        return wizard;
    }

    static TestWizard Show(Page[] pages)
    {
        var wizard = Create(pages);
        wizard.Show();
        Assert.True(Ui.PumpUntil(() => wizard.CurrentStepIndex == 0));
        return wizard;
    }

    /// <summary>
    /// Searches nested controls as well; indexing [0] throws if no control has that name.
    /// </summary>
    static Button Find(Form form, string name) => (Button)form.Controls.Find(name, true)[0];

    static DialogResult ShowDialog(Form form, Action action)
    {
        Ui.Later(action);
        using (var guard = Ui.Later(form.Close, 3000))
        {
            return form.ShowDialog();
        }
    }

    [Fact]
    public void NextAndBackMoveThePageAndHandOverTheData()
    {
        var pages = ThreePages();
        using var wizard = Show(pages);
        Find(wizard, "btnNext").PerformClick();
        Assert.Equal(1, wizard.CurrentStepIndex);
        // Moving forward shows page 1 through ShowFromPrev, with "a", the value page 0 returned
        // from GoNext.
        Assert.Equal(new[] { "FromPrev a" }, pages[1].Calls);
        Find(wizard, "btnPrev").PerformClick();
        Assert.Equal(0, wizard.CurrentStepIndex);
        // The first entry is the initial display, where null data concatenates to "FromPrev ".
        // Going back then passes "b" from page 1's GoPrev.
        Assert.Equal(new[] { "FromPrev ", "FromNext b" }, pages[0].Calls);
        Assert.Equal("b", wizard.PageData);
    }

    [Fact]
    public void ButtonsFooterAndTitleFollowThePage()
    {
        using var wizard = Show(ThreePages());
        Button next = Find(wizard, "btnNext"), prev = Find(wizard, "btnPrev"), cancel = Find(wizard, "btnCancel");
        Assert.Equal("前进", next.Text);
        Assert.False(prev.Enabled);
        Assert.True(cancel.Enabled);
        Assert.Equal("foot one", wizard.FooterText);
        Assert.Equal("App - One", wizard.Text);
        next.PerformClick();
        next.PerformClick();
        Assert.Equal(2, wizard.CurrentStepIndex);
        Assert.Equal("完成", next.Text);
        Assert.True(prev.Enabled);
        Assert.False(cancel.Enabled);
        // Page three has no footer, so the footer is empty, and with no step info the title is
        // just AppText.
        Assert.Equal("", wizard.FooterText);
        Assert.Equal("App", wizard.Text);
    }

    [Fact]
    public void CheckCanNextFalseKeepsThePageAndDisablesNextOnItsEvent()
    {
        var pages = ThreePages();
        using var wizard = Show(pages);
        var next = Find(wizard, "btnNext");
        pages[0].CanNext = false;
        next.PerformClick();
        Assert.Equal(0, wizard.CurrentStepIndex);
        // Because CheckCanNext failed, page 1 was never shown.
        Assert.Empty(pages[1].Calls);
        pages[0].RaiseNextEnabledChanged();
        Assert.False(next.Enabled);
    }

    [Fact]
    public void RequestJumpPageJumpsWithoutAskingThePage()
    {
        var pages = ThreePages();
        using var wizard = Show(pages);
        pages[0].CanNext = false;
        pages[0].Jump(2);
        Assert.Equal(2, wizard.CurrentStepIndex);
        // Jumping ignores CanNext, yet forward jump data still comes from page 0's GoNext ("a").
        Assert.Equal(new[] { "FromJump a" }, pages[2].Calls);
        pages[2].Jump(0);
        Assert.Equal(0, wizard.CurrentStepIndex);
        // Calls[0] is the initial display. Jumping back from page 2 passes "d", its GoPrev data.
        Assert.Equal("FromJump d", pages[0].Calls[1]);
    }

    [Fact]
    public void NextOnTheLastPageFinishesEveryPageWithTheLastPageData()
    {
        var pages = ThreePages();
        using var wizard = Create(pages);
        var result = ShowDialog(wizard, () =>
        {
            // Two clicks reach the last page; the third finishes the wizard.
            for (var i = 0; i < 3; i++)
                Find(wizard, "btnNext").PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("done", wizard.PageData);
        // The last call on every page, including pages no longer shown, must be Finish.
        Assert.All(pages, p => Assert.Equal("Finish", p.Calls[p.Calls.Count - 1]));
    }

    [Fact]
    public void CancelCallsCancelOnEveryPage()
    {
        var pages = ThreePages();
        using var wizard = Create(pages);
        var result = ShowDialog(wizard, () => Find(wizard, "btnCancel").PerformClick());
        Assert.Equal(DialogResult.Cancel, result);
        Assert.All(pages, p => Assert.Contains("Cancel", p.Calls));
        // Cancel must reach every page, and no page may also receive Finish.
        Assert.All(pages, p => Assert.DoesNotContain("Finish", p.Calls));
    }

    [Fact]
    public void AddStepRefusesNullARepeatedPageAndAPageThatIsNoControl()
    {
        using var wizard = new Wizard();
        var page = new Page();
        wizard.AddStep(page);
        Assert.Throws<ArgumentNullException>(() => wizard.AddStep(null));
        Assert.Throws<ArgumentException>(() => wizard.AddStep(page));
        Assert.Throws<ArgumentException>(() => wizard.AddStep(new NoControlPage()));
        // Only the first valid AddStep is kept; each rejected call adds nothing.
        Assert.Single(wizard.Steps);
    }

    [Fact]
    public void StepSelectedBeforeLoadKeepsItsButtonsEnabled()
    {
        using var wizard = Create(ThreePages());
        // Set before the form loads, the chosen page must keep all three buttons enabled once it
        // is shown.
        wizard.CurrentStepIndex = 1;
        wizard.Show();
        Application.DoEvents();

        Assert.Equal(1, wizard.CurrentStepIndex);
        Assert.True(Find(wizard, "btnNext").Enabled);
        Assert.True(Find(wizard, "btnPrev").Enabled);
        Assert.True(Find(wizard, "btnCancel").Enabled);
    }

    [Fact]
    public void ShowNavigationTrueShowsTheLeftPanel()
    {
        using var wizard = new TestWizard();
        wizard.ShowNavigation = false;
        Assert.True(wizard.NavigationCollapsed);
        // Switching the setting back must expand the panel again and read back as true.
        wizard.ShowNavigation = true;
        Assert.False(wizard.NavigationCollapsed);
        Assert.True(wizard.ShowNavigation);
    }
}
