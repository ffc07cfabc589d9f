/*
 * Tests the conversion tool's progress window, its start from the conversion window, and the file
 * list's merge and clear. Tool output is faked by adding lines to the process object's received
 * list, and polls are run on demand. Modal dialogs and message boxes are answered by a WinForms
 * timer from Drive, since its ticks keep firing inside their message loops. Each Drive timer lives
 * in a using block, so disposing it stops the answering.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ToolTests : TestSupport
{
    private static string R(int id)
    {
        return StringResolver.Resolve(id);
    }

    /// <summary>
    /// A line the tool writes, as the poll reads it: the size, the time and the bitrate keywords.
    /// </summary>
    private static string ProgressLine(int size)
    {
        // Pads by how much longer the first resolved keyword is than the one that opens the line;
        // Math.Max keeps the count at zero when it is not longer.
        string sizeSkip = new string(' ', Math.Max(0, R(963747949).Length - R(963747870).Length));
        return R(963747870) + sizeSkip + " " + size + " " + R(963747936) + " " + R(963748029) + " 7168 " + R(963748017) + " "
            + R(963747928) + " 45" + R(963745355) + "00 " + R(963748012);
    }

    private static void Poll(DownloadForm form)
    {
        // Runs the poll handler once by name, so a test does not have to wait for the poll timer.
        Click(form, "PollTimer_Tick");
    }

    private static List<string> ToolOutput()
    {
        // The process object keeps its output lines in this list; adding a line here gives the
        // next poll something to read.
        return Field<List<string>>(MainForm4.Sessions.Process, "received");
    }

    /// <summary>
    /// Answers what opens on top while the test waits. On a FileSelectionForm it clicks the next
    /// button of the steps (pairs of button and file), after the tick so the dialog it opens does
    /// not hold the timer; a file dialog, once it has settled for a tick, gets OK on that step's
    /// file; a message box gets the answer.
    /// </summary>
    private static Timer Drive(DialogResult answer, params string[] steps)
    {
        int next = 0;
        Form seen = null;
        Timer timer = new Timer();
        timer.Interval = 150;
        timer.Tick += delegate
        {
            // The last entry in OpenForms is taken as the window on top.
            Form top = Application.OpenForms[Application.OpenForms.Count - 1];
            // A file dialog is only confirmed on the second tick that finds it on top, so it has
            // settled before OK is clicked.
            if (top.GetType().Name == "DialogForm" && top == seen)
            {
                top.AcceptButton.PerformClick();
            }
            else if (top.GetType().Name == "MessageBoxForm")
            {
                // Setting DialogResult closes the modal message box with that answer.
                top.DialogResult = answer;
            }
            else if (top is FileSelectionForm && top.Visible && next < steps.Length)
            {
                // Both dialogs get the step's file, because the button may open either one.
                Field<FileDialog>(top, "openDialog").FileName = steps[next + 1];
                Field<FileDialog>(top, "saveDialog").FileName = steps[next + 1];
                Button button = Field<Button>(top, steps[next]);
                // Steps are read in pairs, so next moves past the button name and its file.
                next += 2;
                // BeginInvoke runs the click after this handler returns. A modal dialog opened by
                // the click then does not block the tick.
                top.BeginInvoke((Action)button.PerformClick);
            }
            seen = top;
        };
        timer.Start();
        return timer;
    }

    [Fact]
    public void PollShowsSizePercentAndBitrateAndPauseHoldsTheLabels()
    {
        using (DownloadForm form = new DownloadForm())
        {
            form.ApplyLocalizedText();
            form.Show();
            // With StartTick at -1 the elapsed label stays at 00:00:00, as checked below.
            form.StartTick = -1;
            ToolOutput().Clear();
            // The first poll reads a line carrying a duration before any progress line arrives.
            ToolOutput().Add(R(963747963) + " 00:01:30.00" + R(963747914));
            Poll(form);
            ToolOutput().Add(ProgressLine(5000));
            Poll(form);
            Assert.Equal("5000", Field<Label>(form, "receivedValueLabel").Text);
            Assert.EndsWith("50", Field<Label>(form, "percentLabel").Text);
            Assert.Equal(50, Field<ProgressBar>(form, "progressBar").Value);
            Assert.EndsWith("7", Field<Label>(form, "bitrateValueLabel").Text);
            Assert.Equal("00:00:00", Field<Label>(form, "elapsedValueLabel").Text);
            // Ten seconds in at 50 percent: ten seconds are left, and 30 MB give a speed past int's range.
            form.StartTick = Environment.TickCount - 10000;
            ToolOutput().Add(ProgressLine(30000000));
            Poll(form);
            // The numerator 1000 × 30,000,000 = 30,000,000,000 is past int.MaxValue
            // (2,147,483,647). This is why the expected value is built from a long literal.
            Assert.Equal(1000L * 30000000 / form.ElapsedMilliseconds, form.BytesPerSecond);
            Assert.Equal("00:00:10", Field<Label>(form, "remainingValueLabel").Text);

            Timer poll = Field<Timer>(form, "pollTimer");
            // A 20 ms interval lets the pause and resume checks finish within their waits.
            poll.Interval = 20;
            Field<Button>(form, "pauseButton").PerformClick();
            ToolOutput().Add(ProgressLine(6000));
            // While paused, the new line must stay unread for the whole 300 ms.
            Assert.False(WaitFor(() => Field<Label>(form, "receivedValueLabel").Text == "6000", 300));
            Field<Button>(form, "pauseButton").PerformClick();
            Assert.True(WaitFor(() => Field<Label>(form, "receivedValueLabel").Text == "6000", 2000));
            form.IsBusy = false;
        }
    }

    [Fact]
    public void SecondStartOfTheConversionWindowRunsTheToolWindowUntilItClosesItself()
    {
        // The source is a one-byte file in the test folder, named with the resolved extension.
        string image = Path.Combine(Folder, "x." + StringResolver.Resolve(963745798));
        File.WriteAllBytes(image, new byte[] { 1 });
        using (TransferForm form = new TransferForm())
        {
            form.Show();
            Field<RadioButton>(form, "imageRadioButton").Checked = true;
            Field<TextBox>(form, "imageTextBox").Text = image;
            form.ProcessSourceFile();
            Field<TextBox>(form, "destinationTextBox").Text = Folder;
            Field<Button>(form, "startToolButton").PerformClick();
            // No DownloadForm may still be open once the start click returns.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is DownloadForm);
            // ReadOutput is called on every try, so the first output line is refreshed before it
            // is checked.
            Assert.True(WaitFor(() => { MainForm4.Sessions.Process.ReadOutput(); return MainForm4.Sessions.Process.GetOutputLine(0) != string.Empty; }, 5000));
        }
    }

    [Fact]
    public void RunKeepsThePollTickingUntilItsProgramEnds()
    {
        using (DownloadForm form = new DownloadForm())
        {
            form.ApplyLocalizedText();
            form.Show();
            ToolOutput().Clear();
            ToolOutput().Add(ProgressLine(5000));
            Field<Timer>(form, "pollTimer").Interval = 20;
            // Run starts a real program that sleeps for half a second. The label can only read
            // 5000 afterwards if the poll timer ticked while Run was waiting.
            Field<Timer>(form, "pollTimer").Enabled = true;
            MainForm4.Sessions.Process.Clear();
            MainForm4.Sessions.Process.AddArgument("sleep");
            MainForm4.Sessions.Process.AddArgument("0.5");
            MainForm4.Sessions.Process.Run();
            Assert.Equal("5000", Field<Label>(form, "receivedValueLabel").Text);
            form.IsBusy = false;
        }
    }

    [Fact]
    public void CancelAsksAndOnlyCancelKeepsTheToolWindow()
    {
        using (DownloadForm form = new DownloadForm())
        {
            form.ApplyLocalizedText();
            form.Show();
            // Answering Cancel must leave the window shown, busy and not completed.
            using (Drive(DialogResult.Cancel))
            {
                Field<Button>(form, "cancelButton").PerformClick();
            }
            Assert.True(form.Visible && form.IsBusy && !form.IsCompleted);
            // Answering Yes completes and hides the window.
            using (Drive(DialogResult.Yes))
            {
                Field<Button>(form, "cancelButton").PerformClick();
            }
            Assert.True(form.IsCompleted);
            Assert.False(form.Visible);
        }
    }

    [Fact]
    public void MergeFromTheMainWindowWritesTheTickedFilesInOrder()
    {
        string ext = "." + R(963762237);
        string first = Path.Combine(Folder, "a" + ext), second = Path.Combine(Folder, "b" + ext), other = Path.Combine(Folder, "c.txt");
        File.WriteAllBytes(first, new byte[] { 1, 2, 3 });
        File.WriteAllBytes(second, new byte[] { 4, 5 });
        File.WriteAllBytes(other, new byte[] { 9 });
        string output = Path.Combine(Folder, "out" + ext);
        using (MainForm4 main = new MainForm4())
        {
            main.Show();
            // The three files are added in order, and the merge step writes to output. The .txt
            // file's byte 9 must not show up in the result.
            using (Drive(DialogResult.OK, "addButton", first, "addButton", second, "addButton", other, "mergeButton", output))
            {
                Field<Button>(main, "mergeButton").PerformClick();
            }
        }
        // The merged file is looked for under a changed extension. The expected bytes are the two
        // ticked files joined in the order they were added.
        output = TextUtil.ChangeExtension(output, R(963745891));
        Assert.True(File.Exists(output));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(output));
    }

    [Fact]
    public void ClearAsksBeforeItEmptiesTheList()
    {
        string file = Path.Combine(Folder, "a." + R(963762237));
        File.WriteAllBytes(file, new byte[] { 1 });
        using (FileSelectionForm form = new FileSelectionForm())
        {
            form.Show();
            CheckedListBox list = Field<CheckedListBox>(form, "fileList");
            // The file is added, then Clear is answered No. The wait ends once the list holds one
            // item and only this form is open.
            using (Drive(DialogResult.No, "addButton", file, "clearButton", null))
            {
                Assert.True(WaitFor(() => list.Items.Count == 1 && Application.OpenForms.Count == 1, 5000));
            }
            Assert.Equal(1, list.Items.Count);
            // This time Clear is clicked directly, and answering Yes must empty the list.
            using (Drive(DialogResult.Yes))
            {
                Field<Button>(form, "clearButton").PerformClick();
            }
            Assert.Equal(0, list.Items.Count);
        }
    }
}
