/*
 * Starts a Windows Forms example whose main window has two buttons: one opens a wizard with a name
 * page and a summary page, and the other opens a waiting dialog that runs a counting job. The
 * pages are built to work in sequence: the name that NamePage.GoNext returns is the value
 * SummaryPage.ShowFromPrev expects as a string. The waiting dialog's worker reads the job size
 * from its first argument and reports progress through the IWaitingDialog it receives. It stores
 * its outcome in ResultData, which the form reads after ShowDialog returns and IsCompleted is
 * true.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using FSLib.Windows.Controls;
using FSLib.Windows.Dialogs;
using FSLib.Windows.Forms;

namespace FSLib.Example
{
    static class Program
    {
        /// <summary>
        /// Windows Forms and its modal dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any control is created, so this comes ahead of
            // MainForm.
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// The example window: one button runs a two-page wizard, the other a waiting dialog.
    /// </summary>
    class MainForm : FunctionalForm
    {
        public MainForm()
        {
            Text = "FSLib example";
            ClientSize = new System.Drawing.Size(300, 110);
            // In the 300-pixel-wide client area, left 20 and width 260 leave a 20-pixel margin on
            // each side; tops 20 and 60 stack the two buttons.
            var wizardButton = new Button { Text = "Wizard...", Name = "wizardButton", Left = 20, Top = 20, Width = 260 };
            var waitButton = new Button { Text = "Waiting dialog...", Name = "waitButton", Left = 20, Top = 60, Width = 260 };
            wizardButton.Click += (s, e) => RunWizard();
            waitButton.Click += (s, e) => RunWaitingDialog();
            Controls.Add(wizardButton);
            Controls.Add(waitButton);
        }

        void RunWizard()
        {
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so the
            // using block releases it after use.
            using (var wizard = new Wizard { AppText = "Example wizard" })
            {
                // Pages are added in display order; NamePage must come first because SummaryPage
                // casts the data it receives to string.
                wizard.AddStep(new NamePage());
                wizard.AddStep(new SummaryPage());
                // PageData is reported only on an OK result; a cancelled wizard shows nothing.
                if (wizard.ShowDialog(this) == DialogResult.OK)
                    Information("Wizard", "Finished with: " + wizard.PageData);
            }
        }

        void RunWaitingDialog()
        {
            // The worker casts its first argument to int, so Data must be an int; 20 items at 100
            // ms each make the run last about two seconds.
            using (var dialog = new WaitingDialog { Data = 20 })
            {
                dialog.WorkerCallback = (data, d) =>
                {
                    int count = (int)data;
                    // The maximum is set before any progress, so each SetProgress(i) shows i out
                    // of count; i starts at 1, so the last call reaches the maximum.
                    d.SetProgressMax(count);
                    for (int i = 1; i <= count; i++)
                    {
                        Thread.Sleep(100);
                        d.SetProgress(i);
                        d.SetInformation("Working on item " + i);
                        // For the third item the count text reads "3 / 20".
                        d.SetCount(i + " / " + count);
                    }
                    // ResultData is the only way the count gets back to the form.
                    d.ResultData = count;
                };
                dialog.ShowDialog(this);
                if (dialog.IsCompleted)
                    Information("Waiting dialog", "Done: " + dialog.ResultData + " items.");
            }
        }
    }

    /// <summary>
    /// First page: asks for a name and hands it to the next page.
    /// </summary>
    class NamePage : UserControl, IWizard
    {
        /// <summary>
        /// It is prefilled with "World", so Next is allowed from the start.
        /// </summary>
        readonly TextBox _name = new TextBox { Left = 20, Top = 40, Width = 250, Text = "World" };

        public NamePage()
        {
            Controls.Add(new Label { Text = "Your name:", Left = 20, Top = 15, AutoSize = true });
            Controls.Add(_name);
        }

        public NavigationStep StepInfo { get; } = new NavigationStep("Name");
        public string FooterText => "Step 1 of 2";
        /// <summary>
        /// As the first page it never allows going back, which is why GoPrev returns null.
        /// </summary>
        public bool CheckCanPrev() => false;
        /// <summary>
        /// Next stays disabled while the box is empty.
        /// </summary>
        public bool CheckCanNext() => _name.Text.Length > 0;
        public bool CheckCanCancel() => true;
        public object GoPrev() => null;
        public object GoNext() => _name.Text;
        public void ShowFromNext(object data) { }
        public void ShowFromPrev(object data) { }
        public void ShowFromJump(object data) { }
        public void Finish() { }
        public void Cancel() { }
    }

    /// <summary>
    /// Second page: shows what the first page handed on.
    /// </summary>
    class SummaryPage : UserControl, IWizard
    {
        readonly Label _summary = new Label { Left = 20, Top = 15, AutoSize = true };
        /// <summary>
        /// This is set only in ShowFromPrev; if the page is reached any other way it stays null,
        /// and GoNext then yields "Hello, ".
        /// </summary>
        string _name;

        public SummaryPage()
        {
            Controls.Add(_summary);
        }

        public NavigationStep StepInfo { get; } = new NavigationStep("Summary");
        public string FooterText => "Step 2 of 2";
        public bool CheckCanPrev() => true;
        public bool CheckCanNext() => true;
        public bool CheckCanCancel() => true;
        public object GoPrev() => _name;
        /// <summary>
        /// With the default name this returns "Hello, World".
        /// </summary>
        public object GoNext() => "Hello, " + _name;
        public void ShowFromNext(object data) { }
        /// <summary>
        /// The cast relies on the previous page handing over a string, as NamePage does.
        /// </summary>
        public void ShowFromPrev(object data) { _name = (string)data; _summary.Text = "Hello, " + _name + "!"; }
        public void ShowFromJump(object data) { }
        public void Finish() { }
        public void Cancel() { }
    }
}
