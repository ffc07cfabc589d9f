/*
 * Runs whole encoding jobs through the real windows, with ffmpeg and ffprobe. Each test makes a
 * three-second test-pattern video, then starts a pass or job that blocks in a modal progress
 * window. It acts on that window from WinForms timers, whose ticks run inside the modal loop. The
 * session controller, queue and encoder are static members of MainForm4, so results are read from
 * them after the blocking call returns. Checks cover the progress cache, stopping, the preview,
 * cropping with two-pass H.264, single and failing passes, queue persistence, the image-source
 * conversion window and the job-queue list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class JobTests : TestSupport
{
    private string Video(string name)
    {
        string path = Path.Combine(Folder, name);
        // The lavfi testsrc source makes a 320x240 clip at 25 fps that lasts 3 seconds, so no
        // sample media is needed. The path is quoted in case the temp folder has spaces.
        EncoderSession.Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=3:size=320x240:rate=25 -f matroska -y \"" + path + "\"");
        return path;
    }

    private static string Probe(string file)
    {
        // The nw=1 writer prints bare key=value lines without section wrappers, so tests can
        // search for substrings such as codec_type=video.
        return EncoderSession.Run("ffprobe", "-v error -show_entries stream=codec_type,codec_name,width,height -of default=nw=1 \"" + file + "\"");
    }

    /// <summary>
    /// Calls the action every few milliseconds while the test pumps messages.
    /// </summary>
    private static Timer Every(Action action)
    {
        // A 20 ms interval keeps polling tight. The timer only ticks while some message loop
        // pumps, which here is the modal window the test is waiting on.
        Timer timer = new Timer();
        timer.Interval = 20;
        timer.Tick += delegate { action(); };
        timer.Start();
        return timer;
    }

    private static Timer AnswerYes()
    {
        return Every(delegate
        {
            // The box is found by its type name, and setting DialogResult closes it. The timer
            // keeps running until the caller stops it, so any later box gets Yes too.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                box.DialogResult = DialogResult.Yes;
            }
        });
    }

    private static T Open<T>() where T : Form
    {
        // Only visible forms count, so a form that exists but is hidden is ignored.
        return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
    }

    [Fact]
    public void APassEncodesInTheProgressWindowAndItsProgressIsReadIntoTheCache()
    {
        string source = Video("x.mkv");
        string output = Path.Combine(Folder, "out", "x.avi");
        List<string> shown = new List<string>();
        Timer timer = Every(delegate
        {
            // Samples the percentage label on each tick while the pass runs, to prove it moved off
            // 0.00% before the encode ended.
            ProgressForm form = Open<ProgressForm>();
            if (form != null)
            {
                shown.Add(Field<Label>(form, "m12").Text);
            }
        });
        // RunStep is called first with the same source, job and output. RunPass then blocks in the
        // progress window until the encode ends.
        MainForm4.Sessions.RunStep(source, 1, output);
        // ffmpeg's realtime filter slows the encode to the clip's own speed, about three seconds,
        // so the timers get ticks while it runs.
        bool completed = MainForm4.Sessions.RunPass(source, 1, "-c:v mpeg4 -vf realtime", output, "mpeg4", false);
        timer.Stop();

        Assert.True(completed);
        Assert.Contains("codec_type=video", Probe(output));
        Assert.Contains(shown, text => text.EndsWith("%") && text != "0.00%");
        EncoderSession encoder = MainForm4.Sessions.Encoder;
        long size = new FileInfo(output).Length;
        // Cache slots 0 to 4 hold the pass number, the output size in ten-thousandths of the
        // source size, the duration, 10000 for a finished pass, and the output byte count. For
        // example, a 50000-byte output of a 200000-byte source gives 50000 * 10000 / 200000 =
        // 2500.
        Assert.Equal(new[] { "1", (size * 10000 / new FileInfo(source).Length).ToString(), "00:00:03", "10000", size.ToString() },
            Enumerable.Range(0, 5).Select(encoder.CacheRead));
        // Slots 7 to 10 hold the width, the height, the codec name with a D prefix, and the output
        // file name.
        Assert.Equal(new[] { "320", "240", "Dmpeg4", "x.avi" }, Enumerable.Range(7, 4).Select(encoder.CacheRead));

        // A source past int's range still has its size shown.
        string[] cache = Enumerable.Range(0, 11).Select(encoder.CacheRead).ToArray();
        cache[5] = "3000000000";
        // The cache is cleared and the edited copy is written back in slot order, so only slot 5
        // differs.
        encoder.CacheClear();
        Array.ForEach(cache, encoder.CacheUpdate);
        using (ProgressForm form = new ProgressForm())
        {
            // Invoking the tick handler directly refreshes the labels from the cache without
            // waiting for the form's timer.
            Click(form, "MainTimer_Tick");
            Assert.Equal(TextUtil.FormatBytes(3000000000), Field<Label>(form, "m18").Text);
        }
    }

    [Fact]
    public void StopInTheProgressWindowEndsThePassAndTellsTheCallerTheUserStopped()
    {
        string source = Video("x.mkv");
        string output = Path.Combine(Folder, "x.avi");
        Timer answer = AnswerYes();
        Timer stop = null;
        stop = Every(delegate
        {
            ProgressForm form = Open<ProgressForm>();
            // Waits until half a second has been encoded, so that Stop lands mid-encode. The timer
            // stops itself before the click, because the click opens a confirmation that AnswerYes
            // answers.
            if (form != null && MainForm4.Sessions.Encoder.Seconds > 0.5)
            {
                stop.Stop();
                Click(form, "StopButton_Click");
            }
        });
        MainForm4.Sessions.RunStep(source, 1, output);
        bool completed = MainForm4.Sessions.RunPass(source, 1, "-c:v mpeg4 -vf realtime", output, "mpeg4", false);
        stop.Stop();
        answer.Stop();

        // A stopped pass still returns true. The stop shows instead in IsStopped, a non-zero exit
        // code and a completion slot other than 10000.
        Assert.True(completed);
        Assert.True(MainForm4.Sessions.IsStopped);
        Assert.NotEqual(0, MainForm4.Sessions.Encoder.ExitCode);
        Assert.NotEqual("10000", MainForm4.Sessions.Encoder.CacheRead(3));
    }

    [Fact]
    public void ClosingThePreviewOnlyHidesItSoPreviewShowsItAgain()
    {
        string source = Video("x.mkv");
        string output = Path.Combine(Folder, "x.avi");
        bool shownAgain = false;
        Timer timer = null;
        timer = Every(delegate
        {
            ProgressForm form = Open<ProgressForm>();
            // The tick waits until popupWidth is above zero before it touches the preview.
            if (form != null && Field<int>(form, "popupWidth") > 0)
            {
                timer.Stop();
                PreviewForm preview = Field<PreviewForm>(form, "preview");
                Click(form, "PreviewButton_Click");
                preview.Close();
                // Reflection wraps a throwing handler in TargetInvocationException. If the second
                // click throws on the closed preview, shownAgain stays false and the assertion
                // fails.
                try
                {
                    Click(form, "PreviewButton_Click");
                    shownAgain = preview.Visible;
                }
                catch (TargetInvocationException)
                {
                }
            }
        });
        MainForm4.Sessions.RunStep(source, 1, output);
        MainForm4.Sessions.RunPass(source, 1, "-c:v mpeg4 -vf realtime", output, "mpeg4", false);
        timer.Stop();
        Assert.True(shownAgain);
    }

    /// <summary>
    /// Runs the job through the options dialog and gives the passes that the progress window
    /// showed, in order.
    /// </summary>
    private static List<int> Passes(MainForm library, int job)
    {
        List<int> passes = new List<int>();
        Timer timer = Every(delegate
        {
            // Records each pass number once, when it changes while the progress window is open. A
            // two-pass job therefore gives 1, 2 rather than one entry per tick.
            int pass = MainForm4.Sessions.Encoder.Pass;
            if (Open<ProgressForm>() != null && (passes.Count == 0 || passes.Last() != pass))
            {
                passes.Add(pass);
            }
        });
        // FinishJob blocks through the options dialog and the passes, so the list is complete when
        // it returns.
        library.FinishJob(job);
        timer.Stop();
        return passes;
    }

    [Fact]
    public void TheCropDialogMovesTheMarginsAndATwoPassH264JobWritesTheCroppedOutputAndRemovesItsPassLogs()
    {
        string source = Video("x.mkv");
        MainForm library = new MainForm();
        library.RefreshAll();
        library.LoadFromPath(source);
        bool framed = false;
        Timer timer = null;
        timer = Every(delegate
        {
            AdjustmentForm crop = Open<AdjustmentForm>();
            if (crop != null)
            {
                timer.Stop();
                // The preview session must already hold a frame of the source by the time the crop
                // dialog opens.
                framed = Field<System.Drawing.Image>(MainForm4.Sessions.Preview, "frame") != null;
                Field<Button>(crop, "topIncreaseButton").PerformClick();
                Field<Button>(crop, "topIncreaseButton").PerformClick();
                Field<Button>(crop, "leftIncreaseButton").PerformClick();
                Field<Button>(crop, "leftDecreaseButton").PerformClick();
                Field<Button>(crop, "leftDecreaseButton").PerformClick();
                Field<Button>(crop, "rightIncreaseButton").PerformClick();
                // Two top clicks give 4 and one right click gives 2, so each click moves a margin
                // by 2. Left goes up once and down twice and ends at 0, so it does not go below
                // zero.
                Assert.Equal(new[] { 4, 0, 0, 2 }, new[] { crop.topMargin, crop.bottomMargin, crop.leftMargin, crop.rightMargin });
                Field<Button>(crop, "confirmButton").PerformClick();
            }
        });
        Click(library, "CropButton_Click");
        Assert.True(framed);

        // The conversion window connects the profiles before its title list picks one.
        Assert.True(MainForm4.Sessions.IsConfigured());
        library.SelectMatchingSource("H.264, 700 MB");
        int job = 0;
        // BuildJob returns the job number through ref; the first job in a fresh data folder is 1.
        library.BuildJob(ref job, Folder, 0);
        Assert.Equal(1, job);
        string output = MainForm4.Queue.GetOutput(job);
        Assert.Equal(new List<int> { 1, 2 }, Passes(library, job));
        Assert.Contains("width=318\nheight=238", Probe(output));
        // Both pass log files named after the output must be gone once the job finishes.
        Assert.False(File.Exists(output + "-0.log") || File.Exists(output + "-0.log.mbtree"));
        // A finished job is removed from the queue.
        Assert.Equal(0, MainForm4.Queue.GetCount());
    }

    [Fact]
    public void ASinglePassJobRunsOnePassAndAJobWhosePassFailsStaysQueued()
    {
        // Writing settings.ini before creating a new SettingsStore makes the store load a pass
        // count of 1.
        File.WriteAllText(Path.Combine(MainForm4.Paths.GetDataFolder(), "settings.ini"), "EncodePasses=1");
        MainForm4.Saves = new SettingsStore();
        MainForm library = new MainForm();
        library.LoadFromPath(Video("x.mkv"));
        int job = 0;
        library.BuildJob(ref job, Path.Combine(Folder, "out"), 0);
        Assert.Equal(new List<int> { 1 }, Passes(library, job));
        Assert.Contains("codec_type=video", Probe(Path.Combine(Folder, "out", "x.avi")));

        // "-c:v none" names no usable encoder, so pass 1 fails: only pass 1 is seen and the job
        // stays queued.
        job = MainForm4.Queue.Add(Video("y.mkv"), "-c:v none", Path.Combine(Folder, "y.avi"), "p", 2);
        Assert.Equal(new List<int> { 1 }, Passes(library, job));
        Assert.Equal(1, MainForm4.Queue.GetCount());
    }

    [Fact]
    public void TheQueueKeepsItsJobsBetweenRunsAndRemovesOnlyTheMarkedOnes()
    {
        string source = Video("x.mkv");
        JobQueue queue = new JobQueue();
        // Add returns job numbers counting from 1 in the order the jobs are added.
        Assert.Equal(1, queue.Add(source, "-c:v mpeg4", Path.Combine(Folder, "x.avi"), "p1", 1));
        Assert.Equal(2, queue.Add(Path.Combine(Folder, "gone.mkv"), "-c:v mpeg4", Path.Combine(Folder, "g.avi"), "p2", 2));
        Assert.Equal(3, queue.Add("concat:" + source + "|" + source, "-c:v mpeg4", Path.Combine(Folder, "c.avi"), "p3", 2));

        // A second JobQueue instance sees the three jobs, so Add stores them rather than only
        // keeping them in memory.
        JobQueue later = new JobQueue();
        Assert.Equal(3, later.GetCount());
        Assert.Equal(new[] { "x.mkv", "p1", "x.avi", source, "-c:v mpeg4", Path.Combine(Folder, "x.avi"), "p1" },
            new[] { later.GetSourceName(1), later.GetTitle(1), later.GetOutputName(1), later.GetSource(1), later.GetOptions(1), later.GetOutput(1), later.GetCodecName(1) });
        // Job 2's source file doesn't exist and job 4 is past the end, so neither can run. The
        // concat: source of job 3 counts as runnable.
        Assert.Equal(new[] { true, false, true, false }, new[] { later.CanRun(1), later.CanRun(2), later.CanRun(3), later.CanRun(4) });
        Assert.Equal(new[] { false, true }, new[] { later.IsTwoPass(1), later.IsTwoPass(2) });
        // Job 0 is out of range and gives 0 and an empty string rather than throwing.
        Assert.Equal(0, later.GetPasses(0));
        Assert.Equal(string.Empty, later.GetSource(0));

        later.Mark(1);
        later.Mark(3);
        Assert.Equal(3, later.GetCount());
        // Marking changes nothing until RemoveMarked. That leaves only job 2, now numbered 1, and
        // the first queue instance reads the change too.
        later.RemoveMarked();
        Assert.Equal(1, later.GetCount());
        Assert.Equal("p2", queue.GetTitle(1));
    }

    [Fact]
    public void StartInTheConversionWindowEncodesTheImageSourceIntoTheDestination()
    {
        // The clip is written under the program's image extension so that the image source accepts
        // it.
        string image = Video("x." + StringResolver.Resolve(963745798));
        TransferForm form = new TransferForm();
        form.Show();
        Field<RadioButton>(form, "imageRadioButton").Checked = true;
        Field<TextBox>(form, "imageTextBox").Text = image;
        form.ProcessSourceFile();
        Field<TextBox>(form, "destinationTextBox").Text = Folder;
        Field<ComboBox>(form, "titlesComboBox").SelectedIndex = 2;
        // The click runs the conversion before it returns, so the output can be probed straight
        // away.
        Field<Button>(form, "startButton").PerformClick();

        // The third shipped profile encodes H.264.
        Assert.Contains("codec_name=h264", Probe(Path.Combine(Folder, "x.avi")));
        Assert.Equal(0, MainForm4.Queue.GetCount());
        form.Dispose();
    }

    [Fact]
    public void AJobLeftInTheQueueIsListedRunsFromStartAndDeleteRemovesIt()
    {
        MainForm library = new MainForm();
        library.LoadFromPath(Video("x.mkv"));
        int job = 0;
        library.BuildJob(ref job, Folder, 0);
        ItemSelectionForm queue = new ItemSelectionForm();
        queue.Show();
        CheckedListBox list = Field<CheckedListBox>(queue, "itemList");
        // The single list line is the resolved format filled with the source name, an empty title
        // and the output name.
        Assert.Equal(new object[] { string.Format(StringResolver.Resolve(963758746), "x.mkv", string.Empty, "x.avi") }, list.Items.Cast<object>());
        Click(queue, "StartButton_Click");
        Assert.Contains("codec_type=video", Probe(Path.Combine(Folder, "x.avi")));

        queue = new ItemSelectionForm();
        queue.Show();
        Timer answer = AnswerYes();
        // Delete asks for confirmation, which the polling timer answers with Yes.
        Click(queue, "DeleteButton_Click");
        answer.Stop();
        Assert.Empty(Field<CheckedListBox>(queue, "itemList").Items);
        queue.Close();
        Assert.Equal(0, MainForm4.Queue.GetCount());
    }
}
