using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The job options dialog of the conversion window: it keeps the source, profile and crop of the
/// job it builds, puts the job into the queue and runs its passes.
/// </summary>
public sealed partial class MainForm : Form
{
    private Button cropButton;
    private Button tracksButton;
    private CellList files = new CellList();
    private string profileTitle = string.Empty;
    private string profileOptions = string.Empty;
    private int topMargin;
    private int bottomMargin;
    private int leftMargin;
    private int rightMargin;

    public MainForm()
    {
        cropButton = new Button();
        cropButton.Text = MainForm4.Translate(3001);
        cropButton.Location = new Point(16, 12);
        cropButton.Size = new Size(200, 28);
        cropButton.Click += CropButton_Click;
        tracksButton = new Button();
        tracksButton.Text = MainForm4.Translate(3002);
        tracksButton.Location = new Point(16, 48);
        tracksButton.Size = new Size(200, 28);
        tracksButton.Click += TracksButton_Click;
        Controls.Add(cropButton);
        Controls.Add(tracksButton);
        ClientSize = new Size(232, 88);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        FormPainter.ApplyTheme(this);
    }

    /// <summary>
    /// Forgets the source, profile and crop of an earlier job.
    /// </summary>
    public void RefreshAll()
    {
        files.Clear();
        profileTitle = string.Empty;
        profileOptions = string.Empty;
        topMargin = bottomMargin = leftMargin = rightMargin = 0;
    }

    public void LoadFileState(string drive)
    {
        LoadTrackList();
    }

    public void LoadFromPath(string path)
    {
        files.Clear();
        files.Add(path);
    }

    /// <summary>
    /// Takes the source files the source options found.
    /// </summary>
    public void LoadTrackList()
    {
        files.Clear();
        for (int index = 0; index < MainForm4.Options.SourceFiles.GetCount(); index++)
        {
            files.Add(MainForm4.Options.SourceFiles.GetItem(index));
        }
    }

    public void SetInitialValues(string sourceName, string profileKey)
    {
        Text = sourceName;
    }

    /// <summary>
    /// Takes the encode options of the profile with this title.
    /// </summary>
    public void SelectMatchingSource(string profileTitle)
    {
        this.profileTitle = profileTitle;
        CellList entries = new CellList();
        MainForm4.Sessions.FillEntries(entries);
        for (int index = 0; index < entries.GetCount(); index++)
        {
            if (TextUtil.GetField(2, entries.GetItem(index)) == profileTitle)
            {
                profileOptions = TextUtil.GetField(3, entries.GetItem(index));
            }
        }
    }

    /// <summary>
    /// Puts the job into the queue: its source, the encode options with the crop, and the output
    /// in the destination folder named after the source. The options are the chosen profile's, or
    /// the default ones when none is chosen. With no source, job stays as it was.
    /// </summary>
    public void BuildJob(ref int job, string destination, int mode)
    {
        if (files.GetCount() == 0)
        {
            return;
        }
        string source = files.GetItem(0);
        for (int index = 1; index < files.GetCount(); index++)
        {
            source = (index == 1 ? "concat:" + source : source) + "|" + files.GetItem(index);
        }
        string options = profileOptions != string.Empty ? profileOptions : MainForm4.Saves.GetEncodeOptions();
        if (topMargin + bottomMargin + leftMargin + rightMargin > 0)
        {
            // Margins are in the crop dialog's 720x576 panel; the size is kept even for the codec.
            options = options + string.Format(" -vf crop=trunc(iw*{0}/1440)*2:trunc(ih*{1}/1152)*2:iw*{2}/720:ih*{3}/576", 720 - leftMargin - rightMargin, 576 - topMargin - bottomMargin, leftMargin, topMargin);
        }
        string output = TextUtil.Combine(destination, Path.GetFileNameWithoutExtension(files.GetItem(0)) + "." + MainForm4.Saves.GetEncodeExtension());
        job = MainForm4.Queue.Add(source, options, output, profileTitle, MainForm4.Saves.GetEncodePasses());
    }

    /// <summary>
    /// Runs the job's passes as the queue window does; a job that ran through leaves the queue.
    /// </summary>
    public void FinishJob(int job)
    {
        JobQueue queue = MainForm4.Queue;
        if (!queue.CanRun(job))
        {
            return;
        }
        MainForm4.Sessions.RunStep(queue.GetSource(job), 1, queue.GetOutput(job));
        for (int pass = 1; pass <= (queue.IsTwoPass(job) ? 2 : 1); pass++)
        {
            MainForm4.FlushSessions();
            if (!MainForm4.Sessions.RunPass(queue.GetSource(job), pass, queue.GetOptions(job), queue.GetOutput(job), queue.GetCodecName(job), queue.IsTwoPass(job)) || MainForm4.Sessions.IsStopped)
            {
                return;
            }
        }
        MainForm4.Sessions.RunStep(queue.GetSource(job), 2, queue.GetOutput(job));
        MainForm4.Sessions.RunStep(queue.GetSource(job), 3, queue.GetOutput(job));
        MainForm4.Sessions.RemovePassLogs(queue.GetSource(job), queue.GetOutput(job));
        MainForm4.Sessions.LogOutputSize(queue.GetSource(job), queue.GetOutput(job));
        queue.Mark(job);
        queue.RemoveMarked();
    }

    private void CropButton_Click(object sender, EventArgs e)
    {
        using (AdjustmentForm form = new AdjustmentForm())
        {
            form.LoadParameters(1, topMargin, bottomMargin, leftMargin, rightMargin, files.GetItem(0), 0, MainForm4.Sessions.FineStepKind, 0, 0);
            for (int index = 0; index < files.GetCount(); index++)
            {
                form.AppendFile(files.GetItem(index));
            }
            form.WriteReport();
            form.ShowDialog(this);
            if (form.confirmed)
            {
                topMargin = form.topMargin;
                bottomMargin = form.bottomMargin;
                leftMargin = form.leftMargin;
                rightMargin = form.rightMargin;
            }
        }
    }

    private void TracksButton_Click(object sender, EventArgs e)
    {
        using (FilterForm form = new FilterForm())
        {
            form.ShowDialog(this);
        }
    }
}
