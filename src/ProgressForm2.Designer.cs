using System;
using System.Windows.Forms;

public sealed partial class ProgressForm2
{
    private DateTime started = DateTime.Now;

    /// <summary>
    /// The status line, a moving bar, the time since Prepare and the abort button above the step
    /// labels, which stay empty until set.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.timerElapsedTime = new System.Windows.Forms.Timer(this.components);
        this.timerIdleTime = new System.Windows.Forms.Timer(this.components);
        this.progressBar1 = new System.Windows.Forms.ProgressBar();
        this.btnAbort = new System.Windows.Forms.Button();
        Label[] labels = {
            this.labelStatusBar = new Label(), this.labelElapsed = new Label(), this.labelElapsedValue = new Label(),
            this.labelIdle = new Label(), this.labelIdleValue = new Label(), this.labelPercent = new Label(),
            this.labelErrors = new Label(), this.labelIndex = new Label(), this.labelCreatingFolders = new Label(),
            this.labelDetectingTracks = new Label(), this.lblAudioTrackInfo = new Label(), this.labelWorkingMP1File = new Label(),
            this.labelMP1File = new Label(), this.labelDuration = new Label(), this.labelDuration2 = new Label(),
            this.lblExtractingVideo = new Label(), this.lblExtractingAudio = new Label(), this.labelExtractedFramesValue = new Label(),
            this.lblEncodingVideo = new Label(), this.lblMultiplexingAudioVideo = new Label(), this.labelMP2File = new Label(),
            this.labelMP3File = new Label(), this.labelMPEG4File = new Label(), this.labelOgmFile = new Label(),
            this.labelMKVFile = new Label(), this.labelAVIFile = new Label() };
        this.SuspendLayout();
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].Location = i < 7 ? new System.Drawing.Point(12 + i / 5 * 200, 74 + i % 5 * 20) : new System.Drawing.Point(12 + (i - 7) % 2 * 200, 178 + (i - 7) / 2 * 20);
            labels[i].Size = new System.Drawing.Size(190, 18);
            this.Controls.Add(labels[i]);
        }
        this.labelStatusBar.Location = new System.Drawing.Point(12, 10);
        this.labelStatusBar.Size = new System.Drawing.Size(390, 18);
        this.labelElapsed.Text = "Elapsed";
        this.progressBar1.Location = new System.Drawing.Point(12, 34);
        this.progressBar1.Size = new System.Drawing.Size(390, 20);
        this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this.btnAbort.Location = new System.Drawing.Point(327, 370);
        this.btnAbort.Size = new System.Drawing.Size(75, 23);
        this.btnAbort.Text = "Abort";
        this.btnAbort.Click += delegate { IsRunning = false; };
        this.timerElapsedTime.Interval = 1000;
        this.timerElapsedTime.Tick += delegate { labelElapsedValue.Text = TextUtil.FormatDuration((int)(DateTime.Now - started).TotalSeconds); };
        this.ClientSize = new System.Drawing.Size(414, 404);
        this.Controls.Add(this.progressBar1);
        this.Controls.Add(this.btnAbort);
        this.ControlBox = false;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Working...";
        this.FormClosed += delegate { IsRunning = false; };
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Starts the work shown: IsRunning is set until Finish or the abort button clears it.
    /// </summary>
    public void Prepare()
    {
        Step = 0;
        Done = 0;
        Errors = 0;
        Progress = 0d;
        started = DateTime.Now;
        IsRunning = true;
        timerElapsedTime.Start();
    }

    public void Prepare(string text)
    {
        Status = text;
        labelStatusBar.Text = text;
    }

    public void Finish()
    {
        IsRunning = false;
        timerElapsedTime.Stop();
    }
}
