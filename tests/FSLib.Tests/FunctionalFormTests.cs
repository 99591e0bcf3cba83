/*
 * Tests of FunctionalForm, driven through a subclass that exposes its protected WndProc, ApplyAero
 * and OnDragDrop. Message dialogs are answered by a timer that finds the open Mono message box,
 * records its caption and text and clicks a button. Animations are awaited by pumping messages.
 * WM_COPYDATA is built in unmanaged memory and sent straight to WndProc, and drops use real
 * temporary files.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using FSLib;
using FSLib.Windows.Forms;
using Xunit;

public class FunctionalFormTests
{
    class TestForm : FunctionalForm
    {
        public void Send(ref Message m)
        {
            WndProc(ref m);
        }

        public bool Aero()
        {
            return ApplyAero();
        }

        public void Drop(DragEventArgs e)
        {
            OnDragDrop(e);
        }
    }

    /// <summary>
    /// Same field order as the Win32 COPYDATASTRUCT: a caller value, the byte count and a pointer
    /// to the bytes.
    /// </summary>
    struct CopyData
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }

    /// <summary>
    /// Maps a call name to one overload with title T and content C. Overloads with arguments format
    /// {0} with C, so the shown text is C in every case. Void overloads give null and the others
    /// return their bool or DialogResult.
    /// </summary>
    static object ShowMessage(TestForm f, string call)
    {
        switch (call)
        {
            case "Information(content)": f.Information("C"); return null;
            case "Information(content, args)": f.Information("{0}", new[] { "C" }); return null;
            case "Information(title, content)": f.Information("T", "C"); return null;
            case "Information(title, content, args)": f.Information("T", "{0}", "C"); return null;
            case "Error(content)": f.Error("C"); return null;
            case "Error(content, args)": f.Error("{0}", new[] { "C" }); return null;
            case "Error(title, content)": f.Error("T", "C"); return null;
            case "Error(title, content, args)": f.Error("T", "{0}", "C"); return null;
            case "Stop(content)": f.Stop("C"); return null;
            case "Stop(content, args)": f.Stop("{0}", new[] { "C" }); return null;
            case "Stop(title, content)": f.Stop("T", "C"); return null;
            case "Stop(title, content, args)": f.Stop("T", "{0}", "C"); return null;
            case "Question(content)": return f.Question("C");
            case "Question(content, args)": return f.Question("{0}", "C");
            case "Question(content, isYesNo)": return f.Question("C", true);
            case "Question(content, isYesNo, args)": return f.Question("{0}", true, "C");
            case "Question(title, content, isYesNo)": return f.Question("T", "C", false);
            case "QuestionWithCancel(content)": return FunctionalForm.QuestionWithCancel("C");
            case "QuestionWithCancel(content, args)": return FunctionalForm.QuestionWithCancel("{0}", new object[] { "C" });
            case "QuestionWithCancel(title, content)": return FunctionalForm.QuestionWithCancel("T", "C");
            case "QuestionWithCancel(title, content, args)": return FunctionalForm.QuestionWithCancel("T", "{0}", "C");
            case "RetryError(content)": return f.RetryError("C");
            case "RetryError(content, args)": return f.RetryError("{0}", new object[] { "C" });
            case "RetryError(title, content)": return f.RetryError("T", "C");
            case "RetryError(title, content, args)": return f.RetryError("T", "{0}", "C");
            case "RetryCommon(content)": return f.RetryCommon("C");
            case "RetryCommon(title, content)": return f.RetryCommon("T", "C");
            case "RetryCommon(title, content, args)": return f.RetryCommon("T", "{0}", "C");
        }
        // An unknown call name throws, so a typo in the test data cannot pass as a void overload
        // returning null.
        throw new ArgumentException(call);
    }

    // caption is "T" or "SR:<key>" for the overloads without a title.
    [Theory]
    [InlineData("Information(content)", "OK", "SR:Information", null)]
    [InlineData("Information(content, args)", "OK", "SR:Information", null)]
    [InlineData("Information(title, content)", "OK", "T", null)]
    [InlineData("Information(title, content, args)", "OK", "T", null)]
    [InlineData("Error(content)", "OK", "SR:Error", null)]
    [InlineData("Error(content, args)", "OK", "SR:Error", null)]
    [InlineData("Error(title, content)", "OK", "T", null)]
    [InlineData("Error(title, content, args)", "OK", "T", null)]
    [InlineData("Stop(content)", "OK", "SR:Stop", null)]
    [InlineData("Stop(content, args)", "OK", "SR:Stop", null)]
    [InlineData("Stop(title, content)", "OK", "T", null)]
    [InlineData("Stop(title, content, args)", "OK", "T", null)]
    [InlineData("Question(content)", "OK", "SR:OK", "True")]
    [InlineData("Question(content, args)", "Cancel", "SR:OK", "False")]
    [InlineData("Question(content, isYesNo)", "Yes", "SR:OK", "True")]
    [InlineData("Question(content, isYesNo, args)", "No", "SR:OK", "False")]
    [InlineData("Question(title, content, isYesNo)", "OK", "T", "True")]
    [InlineData("QuestionWithCancel(content)", "No", "SR:OK", "No")]
    [InlineData("QuestionWithCancel(content, args)", "Yes", "SR:OK", "Yes")]
    [InlineData("QuestionWithCancel(title, content)", "Cancel", "T", "Cancel")]
    [InlineData("QuestionWithCancel(title, content, args)", "Yes", "T", "Yes")]
    [InlineData("RetryError(content)", "Retry", "SR:Retry", "True")]
    [InlineData("RetryError(content, args)", "Cancel", "SR:Retry", "False")]
    [InlineData("RetryError(title, content)", "Retry", "T", "True")]
    [InlineData("RetryError(title, content, args)", "Cancel", "T", "False")]
    [InlineData("RetryCommon(content)", "Retry", "SR:Retry", "True")]
    [InlineData("RetryCommon(title, content)", "Cancel", "T", "False")]
    [InlineData("RetryCommon(title, content, args)", "Retry", "T", "True")]
    public void MessageDialogShowsContentAsTextAndTitleAsCaptionAndReturnsClickedAnswer(string call, string button, string caption, string expected)
    {
        // SR:<key> is resolved through SR.GetString, and the check below makes sure the resolved
        // caption is not empty, so the caption assertion tests something.
        if (caption.StartsWith("SR:"))
            caption = SR.GetString(caption.Substring(3));
        Assert.False(string.IsNullOrEmpty(caption));
        string shownCaption = null, shownText = null, clicked = null;
        using var form = new TestForm();
        // The timer is started before the dialog because the dialog call blocks in its modal loop;
        // the tick then runs inside that loop.
        using var timer = Ui.Later(() =>
        {
            // Mono's MessageBox is a modal MessageBox+MessageBoxForm that keeps its text in msgbox_text.
            var box = Application.OpenForms.Cast<Form>().First(x => x.GetType().Name == "MessageBoxForm");
            shownCaption = box.Text;
            shownText = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            var target = box.Controls.OfType<Button>().FirstOrDefault(x => x.Text == button);
            clicked = target?.Text;
            // If the expected button is missing, the box is closed so that the call returns, and
            // the test then fails on clicked instead of hanging.
            if (target == null)
                box.Close();
            else
                target.PerformClick();
        });

        var result = ShowMessage(form, call);

        Assert.Equal(button, clicked);
        Assert.Equal(caption, shownCaption);
        Assert.Equal("C", shownText);
        // Expected results are bool.ToString for the Question, RetryError and RetryCommon calls,
        // the DialogResult name for QuestionWithCancel, and null for void calls.
        Assert.Equal(expected, result?.ToString());
    }

    [Fact]
    public void AnimationToReachesExactSizeAndDropsSecondCallWhileRunning()
    {
        using var form = new FunctionalForm { WindowSizeAnimationTimeLength = 200, Size = new Size(300, 250) };
        form.Show();
        var ends = 0;
        form.SizeAnimationEnd += (s, e) => ends++;

        form.AnimationTo(437, 181);
        // This second call comes while the first animation runs and is dropped, so the form stops
        // at 437 by 181 and SizeAnimationEnd fires once.
        form.AnimationTo(200, 400);

        Assert.True(Ui.PumpUntil(() => ends == 1, 3000));
        Assert.Equal(new Size(437, 181), form.Size);
        // Pumping 100 ms more shows that no second animation starts and no second end event
        // arrives.
        Ui.PumpUntil(() => false, 100);
        Assert.Equal(1, ends);
        Assert.Equal(new Size(437, 181), form.Size);
    }

    [Fact]
    public void EnableFadeAnimationFadesInAfterShowAndRaisesFadeInComplete()
    {
        using var form = new FunctionalForm();
        var complete = false;
        form.FadeInComplete += (s, e) => complete = true;

        // EnableFadeAnimation is called before Show and reports true; the fade-in then runs on the
        // message loop and ends at full opacity.
        Assert.True(form.EnableFadeAnimation());
        form.Show();

        Assert.True(Ui.PumpUntil(() => complete, 3000));
        Assert.Equal(1d, form.Opacity);
    }

    [Fact]
    public void ApplyAeroReturnsFalseWithoutDwmAndLeavesColorsAlone()
    {
        using var form = new TestForm();
        var back = form.BackColor;

        // Without a desktop window manager ApplyAero reports false and must leave BackColor and
        // TransparencyKey untouched.
        Assert.False(form.Aero());
        Assert.Equal(back, form.BackColor);
        Assert.Equal(Color.Empty, form.TransparencyKey);
    }

    [Theory]
    [InlineData(true, 61167, true)]
    [InlineData(true, 61168, false)]
    [InlineData(false, 61167, false)]
    public void CopyDataRaisesSingleInstanceBroadCastOnlyForPackedIndexWhenHandler(bool handler, int index, bool raised)
    {
        // The quoted path with a space and the non-ASCII text check that the form decodes the
        // cbData bytes as UTF-16 intact.
        const string commandLine = "app.exe \"/tmp/a b.txt\" /x 中文";
        var bytes = Encoding.Unicode.GetBytes(commandLine);
        var payload = Marshal.AllocHGlobal(bytes.Length);
        var copyData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CopyData)));
        try
        {
            Marshal.Copy(bytes, 0, payload, bytes.Length);
            // dwData carries the index the form checks. 61167 is accepted and 61168 is not, and
            // even 61167 is ignored unless IsSingleProcessHandler is set.
            Marshal.StructureToPtr(new CopyData { dwData = new IntPtr(index), cbData = bytes.Length, lpData = payload }, copyData, false);
            using var form = new TestForm { IsSingleProcessHandler = handler };
            string received = null;
            form.SingleInstanceBroadCastReceived += (s, e) => received = e.CommandLine;

            // 0x4A is WM_COPYDATA, and lParam points at the structure; the message goes to WndProc
            // directly, without being posted to the window.
            var m = Message.Create(form.Handle, 0x4A, IntPtr.Zero, copyData);
            form.Send(ref m);

            Assert.Equal(raised ? commandLine : null, received);
        }
        finally
        {
            // Both unmanaged blocks are freed whether or not the assertions pass.
            Marshal.FreeHGlobal(copyData);
            Marshal.FreeHGlobal(payload);
        }
    }

    // The drop list is the folder "sub" and the files a.txt, b.LOG and c.bin, in that order.
    [Theory]
    [InlineData(true, false, ".TXT,.log", "a.txt,b.LOG")]
    [InlineData(true, false, null, "a.txt,b.LOG,c.bin")]
    [InlineData(false, true, ".txt", "sub")]
    [InlineData(true, true, ".bin", "sub,c.bin")]
    [InlineData(true, false, ".doc", null)]
    [InlineData(false, false, null, null)]
    public void DropRaisesFileSystemDropedWithOnlyAcceptedPaths(bool file, bool folder, string types, string expected)
    {
        var dir = Path.Combine(Path.GetTempPath(), "FSLibTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        try
        {
            var names = new[] { "sub", "a.txt", "b.LOG", "c.bin" };
            // The folder already exists; the three files are created with any content so that they
            // exist on disk.
            foreach (var name in names.Skip(1))
                File.WriteAllText(Path.Combine(dir, name), "x");
            var list = new StringCollection();
            list.AddRange(names.Select(x => Path.Combine(dir, x)).ToArray());
            var data = new DataObject();
            data.SetFileDropList(list);
            using var form = new TestForm { EnableDropFile = file, EnableDropFolder = folder, EnableFileType = types?.Split(',') };
            // AllowDrop is cleared after the flags are set, yet after the drop it must equal file
            // || folder, so the flags decide its value.
            form.AllowDrop = false;
            string[] dropped = null;
            form.FileSystemDroped += (s, e) => dropped = e.Paths;

            // The drop is delivered through OnDragDrop directly, with Copy both allowed and
            // chosen.
            form.Drop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(file || folder, form.AllowDrop);
            // Accepted paths keep drop-list order. Extensions match in any letter case, a null
            // type list accepts every file, and when nothing is accepted dropped stays null.
            Assert.Equal(expected?.Split(',').Select(x => Path.Combine(dir, x)), dropped);
        }
        finally
        {
            // The recursive delete removes the folder and files even when an assertion fails.
            Directory.Delete(dir, true);
        }
    }
}
