/*
 * Tests three helpers that sit outside the encoding path. The installer's log must land under the
 * data folder that TestSupport sets, and must be moved aside once it grows past its size limit.
 * The progress window's exit confirmation is answered by a timer that finds the modal box. The
 * download window's byte total must count only the jobs added after the batch was cleared.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class HelperTests : TestSupport
{
    [Fact]
    public void InstallWritesTheFirstLogLinesIntoTheDataFolderAndRotatesPastTheThreshold()
    {
        Installer installer = new Installer();
        installer.Install("converter");
        installer.Log("after start");
        string log = installer.logPath;
        Assert.StartsWith(MainForm4.Paths.DataFolder, log);
        string[] lines = File.ReadAllLines(log);
        Assert.True(lines.Length >= 4);
        Assert.EndsWith("after start", lines.Last());
        Assert.False(installer.ShouldRotateLog());

        installer.Finish();
        // A log of exactly 8192000 bytes must not rotate; the file written next, one byte larger,
        // must.
        File.WriteAllBytes(log, new byte[8192000]);
        Assert.False(installer.ShouldRotateLog());
        installer.Finish();
        File.WriteAllBytes(log, new byte[8192001]);
        Assert.True(installer.ShouldRotateLog());
        // After rotation the log holds only this new line, and the oversized file keeps its full
        // 8192001 bytes under the .old suffix.
        installer.Log("new file");
        installer.Finish();
        Assert.Single(File.ReadAllLines(log));
        Assert.Equal(8192001, new FileInfo(log + ".old").Length);
    }

    [Fact]
    public void ConfirmExitMapsTheMessageBoxAnswers()
    {
        using (ProgressForm form = new ProgressForm())
        {
            Assert.False(Answer(form, DialogResult.No));
            Assert.False(form.isFinished);
            // Cancel confirms the exit: it returns true and marks the form finished, while No
            // returns false and leaves the form running.
            Assert.True(Answer(form, DialogResult.Cancel));
            Assert.True(form.isFinished);
        }
    }

    // Answers the message box that ConfirmExit opens, as the user would.
    private static bool Answer(ProgressForm form, DialogResult answer)
    {
        // The timer is started before ConfirmExit because the message box blocks that call. Its
        // ticks run inside the box's own message loop, and setting DialogResult closes the box.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
            if (box != null)
            {
                timer.Stop();
                box.DialogResult = answer;
            }
        };
        timer.Start();
        return form.ConfirmExit();
    }

    [Fact]
    public void TheSpeedFactorCountsOnlyTheJobsAddedSinceTheBatchWasCleared()
    {
        ScanBatch batch = new ScanBatch();
        batch.Add(new ScanRecord { Weight = 1000 });
        batch.Add(new ScanRecord { Weight = 2000 });
        batch.Clear();
        batch.Add(new ScanRecord { Weight = 3000 });
        using (DownloadProgressForm form = new DownloadProgressForm())
        {
            form.Jobs = batch;
            form.SourcePath = Folder;
            form.ComputeSpeedFactor();
            // The 1000 and 2000 weights were cleared, so only the 3000 counts.
            Assert.Equal(3000, form.TotalBytes);
        }
    }
}
