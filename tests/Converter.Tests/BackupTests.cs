using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class BackupTests : TestSupport
{
    private readonly string source;
    private readonly string output;

    public BackupTests()
    {
        source = Path.Combine(Folder, "source");
        output = Path.Combine(Folder, "out");
        // Only the source folder is made here. The out folder is left for the export to create.
        Directory.CreateDirectory(source);
    }

    /// <summary>
    /// a.mkv: 2 s of video only. b.mkv: the given seconds of video, an English subtitle, then
    /// French and English audio.
    /// </summary>
    private void MakeMedia(int seconds)
    {
        string srt = Path.Combine(Folder, "s.srt");
        // One subtitle cue, one second long, in SRT format.
        File.WriteAllText(srt, "1\n00:00:00,000 --> 00:00:01,000\nx\n");
        Ffmpeg("-f lavfi -i testsrc=d=2:s=160x120:r=10 " + Path.Combine(source, "a.mkv"));
        // Output streams follow the -map order: video, subtitle, the default-pitch sine, then the
        // 880 Hz sine. Language tags index within each type, so a:0 is the French audio and a:1
        // the English.
        Ffmpeg(string.Format("-f lavfi -i testsrc=d={0}:s=160x120:r=10 -f lavfi -i sine=d={0} -f lavfi -i sine=f=880:d={0} -i {1} -map 0 -map 3 -map 1 -map 2 "
            + "-metadata:s:s:0 language=eng -metadata:s:a:0 language=fre -metadata:s:a:1 language=eng {2}", seconds, srt, Path.Combine(source, "b.mkv")));
    }

    private static void Ffmpeg(string arguments)
    {
        // -v error limits output to errors. -y lets a test overwrite a file made earlier, as the
        // frame test does with a.mkv.
        EncoderSession.Run("ffmpeg", "-v error -y " + arguments);
    }

    /// <summary>
    /// Runs the action on a timer tick after tick until it returns true, so it can answer a modal
    /// dialog that the next call opens.
    /// </summary>
    private static void Later(Func<bool> action)
    {
        // A Windows Forms timer ticks on the UI thread, so it keeps running inside the modal loop.
        // It must be started before the call that opens the dialog, because that call only returns
        // once the dialog closes.
        Timer timer = new Timer { Interval = 10 };
        timer.Tick += delegate
        {
            if (action())
            {
                timer.Stop();
            }
        };
        timer.Start();
    }

    /// <summary>
    /// Opens the backup window and picks the source folder in its source dialog.
    /// </summary>
    private MainForm2 OpenSource()
    {
        MainForm2 form = new MainForm2();
        form.Show();
        Later(delegate
        {
            FolderSelectForm dialog = Application.OpenForms.OfType<FolderSelectForm>().FirstOrDefault();
            if (dialog != null)
            {
                Field<TextBox>(dialog, "txtFolder").Text = source;
                Field<Button>(dialog, "buttonOk").PerformClick();
            }
            // Returning false keeps polling until the dialog has appeared.
            return dialog != null;
        });
        Click(form, "SourceButton_Click");
        return form;
    }

    /// <summary>
    /// Types a target size, clicks Export and answers the folder dialog with the output folder.
    /// </summary>
    private void Export(MainForm2 form)
    {
        Field<TextBox>(form, "targetSizeTextBox").Text = "4482";
        Field<FolderBrowserDialog>(form, "folderBrowserDialog").SelectedPath = output;
        Later(delegate
        {
            // The folder browser is matched by its type name.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("CommonDialog"));
            if (dialog != null)
            {
                dialog.DialogResult = DialogResult.OK;
            }
            return dialog != null;
        });
        Click(form, "ExportButton_Click");
    }

    private string Written(string name)
    {
        return Path.Combine(output, StringResolver.Resolve(963745437), name);
    }

    private static double VideoBytes(string file)
    {
        // Only video packets are summed, so audio and subtitle streams do not affect the
        // comparisons.
        return SourceOptions.Probe(file, "packet=size,codec_type").Where(row => SourceOptions.Value(row, "codec_type") == "video").Sum(row => double.Parse(row["size"]));
    }

    [Fact]
    public void SourceListsTitlesAndTicksTheLongestTitlesPreferredAudio()
    {
        MakeMedia(4);
        using (MainForm2 form = OpenSource())
        {
            Assert.Equal(new[] { "a.mkv", "b.mkv" }, form.PageList.Items.Cast<ListViewItem>().Select(item => item.Text));
            Assert.Equal(new[] { "00:00:02", "00:00:04" }, form.PageList.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));
            // Only the longest title, b.mkv at 4 seconds, is ticked.
            Assert.Equal(new[] { false, true }, form.PageList.Items.Cast<ListViewItem>().Select(item => item.Checked));
            Assert.True(form.PageList.Items[1].Selected);
            // The English subtitle is passed over: the English audio is the one ticked.
            Assert.Equal(new[] { false, false, true }, form.EntryList.Items.Cast<ListViewItem>().Select(item => item.Checked));
            Assert.Contains("eng", form.EntryList.Items[2].Text);
            // A title without audio or subtitles gets the placeholder and lists no tracks.
            Assert.Equal(-1, form.PageEntries[0].Entries[0].TitleSet);
            form.PageList.Items[0].Selected = true;
            Assert.Empty(form.EntryList.Items);
        }
    }

    [Fact]
    public void SummaryShowsCompressionAgainstTargetAndFollowsTickedTracks()
    {
        MakeMedia(4);
        using (MainForm2 form = OpenSource())
        {
            ScanRecord title = form.PageEntries[1];
            // The summary figures below only mean something if the title and both audio tracks
            // have nonzero sizes.
            Assert.True(title.Weight > 0 && title.Entries[1].Size > 0 && title.Entries[2].Size > 0);
            TextBox target = Field<TextBox>(form, "targetSizeTextBox");
            Label summary = Field<Label>(form, "summaryLabel");
            Func<double, double, string> expected = (total, compression) => string.Format(StringResolver.Resolve(963763818), StringResolver.Resolve(963763826),
                compression.ToString(StringResolver.Resolve(963745426)), total.ToString(StringResolver.Resolve(963745070)));
            // 8000 MiB with the English audio against 4482 MiB: 43.975 % compression.
            title.Weight = 8000.0 * 1048576 - title.Entries[2].Size;
            target.Text = "4482";
            form.RecalculateSummary();
            Assert.Equal(expected(8000.0, 43.975), summary.Text);
            // Ticking a 2000 MiB French audio raises the total to 10000 MiB: 1 - 4482 / 10000 =
            // 0.5518.
            title.Entries[1].Size = 2000.0 * 1048576;
            form.EntryList.Items[1].Checked = true;
            form.RecalculateSummary();
            Assert.Equal(expected(10000.0, 55.18), summary.Text);
            // Out-of-range targets, too large or negative, are replaced in the box as they are
            // typed.
            target.Text = "12345";
            Assert.Equal(StringResolver.Resolve(963763887), target.Text);
            target.Text = "-2";
            Assert.Equal(StringResolver.Resolve(963763715), target.Text);
        }
    }

    [Fact]
    public void ExportWritesTheCheckedTitleWithItsTickedStreams()
    {
        MakeMedia(4);
        using (MainForm2 form = OpenSource())
        {
            // Entry 0 is the subtitle, ticked here besides the English audio. The French audio
            // stays unticked and must not be written.
            form.EntryList.Items[0].Checked = true;
            Export(form);
            MacroRunner runner = new MacroRunner();
            runner.LoadRecords(Written("b.mkv"));
            // Only the first Count items are real records.
            Assert.Equal(new[] { "audio eng", "subtitle eng" }, runner.Records.Items.Take(runner.Records.Count).Select(r => (r.IsSubtitle ? "subtitle " : "audio ") + r.Language));
            // Everything fits, so the video is copied as it is.
            Assert.Equal(VideoBytes(Path.Combine(source, "b.mkv")), VideoBytes(Written("b.mkv")));
            // a.mkv was never ticked, so nothing is written for it.
            Assert.False(File.Exists(Written("a.mkv")));
            Assert.Equal(new[] { "b.mkv" }, File.ReadAllLines(Written(StringResolver.Resolve(963746096))));
        }
    }

    [Fact]
    public void ExportPastTheDiscSpaceLowersTheVideoBitrate()
    {
        MakeMedia(4);
        using (MainForm2 form = OpenSource())
        {
            // 8000 MiB against 4472 MiB of space: a factor of about 1.9.
            form.PageEntries[1].Weight = 8000.0 * 1048576;
            Export(form);
            Assert.True(VideoBytes(Written("b.mkv")) < VideoBytes(Path.Combine(source, "b.mkv")) * 0.75);
        }
    }

    [Fact]
    public void CancelAsksFirstAndStopsTheWrite()
    {
        // A 20-second title keeps the writer running long enough to be cancelled.
        MakeMedia(20);
        using (MainForm2 form = OpenSource())
        {
            form.PageEntries[1].Weight = 8000.0 * 1048576;
            DownloadProgressForm progress = null;
            Process writer = null;
            bool asked = false;
            Later(delegate
            {
                progress = Application.OpenForms.OfType<DownloadProgressForm>().FirstOrDefault();
                writer = progress == null || progress.CurrentTransfer == null ? null : Field<Process>(progress.CurrentTransfer, "writer");
                // This keeps waiting until the progress window has a writer process that is still
                // running.
                if (writer == null || writer.HasExited)
                {
                    return false;
                }
                // The confirmation box is modal, so its answerer must be armed before Cancel is
                // clicked.
                Later(delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
                    if (box != null)
                    {
                        asked = true;
                        box.DialogResult = DialogResult.Yes;
                    }
                    return box != null;
                });
                Field<Button>(progress, "cancelButton").PerformClick();
                return true;
            });
            Export(form);
            Assert.True(asked && progress.Cancelled && writer.HasExited);
            // A cancelled export leaves no title list behind.
            Assert.False(File.Exists(Written(StringResolver.Resolve(963746096))));
        }
    }

    [Fact]
    public void MovingTheSliderOrSelectingAnotherTitleShowsAnotherFrame()
    {
        MakeMedia(4);
        // a.mkv is overwritten with solid red so that selecting it gives a known colour.
        Ffmpeg("-f lavfi -i color=red:d=2:s=160x120:r=10 " + Path.Combine(source, "a.mkv"));
        using (MainForm2 form = OpenSource())
        {
            Panel panel = Field<Panel>(form, "previewPanel");
            Slider slider = Field<Slider>(form, "positionSlider");
            Func<Bitmap> capture = delegate
            {
                Bitmap shot = new Bitmap(panel.Width, panel.Height);
                using (Graphics graphics = Graphics.FromImage(shot))
                {
                    graphics.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, panel.Size);
                }
                return shot;
            };
            slider.Value(100);
            // The condition is never true, so this always waits the full 300 ms for the frame to
            // be drawn.
            WaitFor(() => false, 300);
            Bitmap first = capture();
            slider.Value(800);
            WaitFor(() => false, 300);
            Bitmap second = capture();
            int differing = 0;
            // Every fourth pixel in each direction is enough to tell two frames apart.
            for (int x = 0; x < panel.Width; x += 4)
            {
                for (int y = 0; y < panel.Height; y += 4)
                {
                    differing += first.GetPixel(x, y) != second.GetPixel(x, y) ? 1 : 0;
                }
            }
            Assert.NotEqual(Color.Black.ToArgb(), first.GetPixel(panel.Width / 2, panel.Height / 4).ToArgb());
            Assert.True(differing > 20);

            slider.Value(0);
            form.PageList.Items[0].Selected = true;
            WaitFor(() => false, 300);
            Color middle = capture().GetPixel(panel.Width / 2, panel.Height / 2);
            Assert.True(middle.R > 200 && middle.G < 60, middle.ToString());
        }
    }
}
