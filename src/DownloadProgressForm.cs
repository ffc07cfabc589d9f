/*
 * Runs a batch of jobs one after another behind a progress window. Start records the paths,
 * creates the working folders, clears the display and arms a one-shot timer; that timer's tick
 * runs RunAllJobs on the form and then closes it. Before each job, RunAllJobs recomputes
 * EstimateFactor from the files already written, then builds name and stream-id lists from the
 * job's selected entries and hands them to a new ProcessingSession. A one-second progress timer
 * runs only during that call and turns the session's sector counts into the labels. Byte counters
 * come in Current and Completed pairs that are merged between jobs, and Cancelled stops the loop
 * before the next job.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

public sealed class DownloadProgressForm : Form
{
	public int JobId;
	public string SourcePath;
	/// <summary>
	/// Passed in by Start, but ComputeSpeedFactor overwrites it before every job, so the value
	/// passed in is never used as the speed factor.
	/// </summary>
	public double EstimateFactor;
	public string TargetPath;
	public ProcessingSession CurrentTransfer;
	/// <summary>
	/// Sum of every job's Ratio, set in RunAllJobs and subtracted from the capacity in
	/// ComputeSpeedFactor.
	/// </summary>
	public double ReservedBytes;
	public int StartTick;
	public int ElapsedSeconds;
	/// <summary>
	/// Denominator of the percentage: the Weight of every job plus the Size of every selected
	/// entry, rebuilt before each job.
	/// </summary>
	public double TotalBytes;
	public double CurrentFileBytes;
	/// <summary>
	/// Bytes from jobs already finished. The running job's bytes stay in CurrentFileBytes until the
	/// next loop pass adds them here.
	/// </summary>
	public double CompletedBytes;
	public double CurrentVideoBytes;
	public double CompletedVideoBytes;
	public double CurrentTrackBytes;
	public double CompletedTrackBytes;
	/// <summary>
	/// Set by OnCancelClick. RunAllJobs checks it only at the top of each job, so the running job
	/// is not interrupted.
	/// </summary>
	public bool Cancelled;
	private IContainer components;
	private Button cancelButton;
	private Label remainingCaptionLabel;
	private Timer startTimer;
	private Label elapsedCaptionLabel;
	private Label secondaryCaptionLabel;
	private Label primaryCaptionLabel;
	private Label remainingLabel;
	private Label elapsedLabel;
	private Label secondarySizeLabel;
	private Timer progressTimer;
	private Label primarySizeLabel;
	private ProgressBar progressBar;
	private Label percentLabel;
	public ColumnGrid PendingFiles = new ColumnGrid();
	public ColumnGrid ExcludedFiles = new ColumnGrid();
	public ColumnGrid SkippedFiles = new ColumnGrid();
	public CellList DownloadOptions = new CellList();
	public ScanBatch Jobs = new ScanBatch();

	public DownloadProgressForm()
	{
		InitializeComponent();
		FormPainter.ApplyTheme(this);
		// Double-buffered user painting, so the labels can be refreshed every second without
		// flicker.
		SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		UpdateStyles();
		primaryCaptionLabel.Text = StringResolver.Resolve(963745347);
		secondaryCaptionLabel.Text = StringResolver.Resolve(963745367);
		elapsedCaptionLabel.Text = StringResolver.Resolve(963745444);
		remainingCaptionLabel.Text = StringResolver.Resolve(963745457);
	}
	
	public void Start(ScanBatch batch, int jobId, string sourcePath, double estimateFactor, string targetPath)
	{
		// The body only runs the preview and ffmpeg setup first, so they happen before any job
		// starts.
		MainForm4.Options.ClosePreview();
		MainForm4.Options.FindFfmpeg();
		Jobs = batch;
		JobId = jobId;
		SourcePath = sourcePath;
		TextUtil.CreateDirectory(SourcePath);
		// This subfolder is the same path whose file list ComputeSpeedFactor reads to sum the
		// bytes already present.
		TextUtil.CreateDirectory(TextUtil.Combine(SourcePath, StringResolver.Resolve(963745437)));
		EstimateFactor = estimateFactor;
		TargetPath = targetPath;
		primarySizeLabel.Text = string.Empty;
		secondarySizeLabel.Text = string.Empty;
		elapsedLabel.Text = string.Empty;
		remainingLabel.Text = string.Empty;
		percentLabel.Text = string.Empty;
		progressBar.Value = 0;
		// The work does not start here. It starts on the first startTimer tick, one second later,
		// after the form has been shown.
		startTimer.Enabled = true;
	}
	
	private void OnStartTimerTick(object sender, EventArgs e)
	{
		// Disabled first so that the one-shot tick does not fire again while RunAllJobs blocks
		// inside this handler.
		startTimer.Enabled = false;
		ShowInTaskbar = true;
		StartTick = Environment.TickCount;
		RunAllJobs();
		Close();
	}
	
	private void OnProgressTimerTick(object sender, EventArgs e)
	{
		CurrentTransfer.ReadProgress();
		// Whole seconds, because of integer division of the millisecond difference.
		ElapsedSeconds = (Environment.TickCount - StartTick) / 1000;
		// VideoSectors and TrackSectors are divided by 512 and then turned into bytes. Example: 1024 gives
		// 2.0, which is 2,097,152 bytes.
		double videoMegabytes = CurrentTransfer.VideoSectors / 512.0;
		double trackMegabytes = CurrentTransfer.TrackSectors / 512.0;
		double bytesPerMegabyte = 1.048576E+06;
		elapsedLabel.Text = TextUtil.FormatDuration(ElapsedSeconds);
		CurrentFileBytes = videoMegabytes * 1024.0 * 1024.0;
		double doneBytes = CompletedBytes + CurrentFileBytes;
		// Example: TotalBytes 1,000 MB and doneBytes 250 MB give 25. Values outside 0 to 100 are
		// clamped below.
		double percent = 100.0 / TotalBytes * doneBytes;
		CurrentVideoBytes = videoMegabytes * 1024.0 * 1024.0;
		CurrentTrackBytes = trackMegabytes * 1024.0 * 1024.0;
		// Dividing by 1,048,576 shows the cumulative bytes in megabytes.
		double videoWritten = (CompletedVideoBytes + CurrentVideoBytes) / bytesPerMegabyte;
		double trackWritten = (CompletedTrackBytes + CurrentTrackBytes) / bytesPerMegabyte;
		primarySizeLabel.Text = string.Format(StringResolver.Resolve(963746523), videoWritten.ToString(StringResolver.Resolve(963745070)));
		secondarySizeLabel.Text = string.Format(StringResolver.Resolve(963746523), trackWritten.ToString(StringResolver.Resolve(963745070)));
		if (percent > 100.0) {
			percent = 100.0;
		}
		if (percent < 0.0) {
			percent = 0.0;
		}
		percentLabel.Text = string.Format(StringResolver.Resolve(963746029), percent.ToString(StringResolver.Resolve(963745426)));
		// The bar is only set when the value lies inside its range, so an out-of-range value
		// cannot cause an assignment error.
		if (percent >= progressBar.Minimum && percent <= progressBar.Maximum) {
			progressBar.Value = (int)percent;
		}
		double remaining = 0.0;
		if (percent != 0.0) {
			// Projects the total run time from the progress so far and subtracts the elapsed time.
			// Example: 60 s at 25 % gives 240 − 60 = 180 s left. At 0 % the result clamps to 0.
			remaining = ElapsedSeconds / percent * 100.0;
		}
		remaining -= ElapsedSeconds;
		if (remaining < 0.0) {
			remaining = 0.0;
		}
		remainingLabel.Text = TextUtil.FormatDuration((int)remaining);
		// Update repaints each control at once, so every label shows the new values together.
		elapsedLabel.Update();
		remainingLabel.Update();
		secondarySizeLabel.Update();
		primarySizeLabel.Update();
		percentLabel.Update();
		progressBar.Update();
	}
	
	public double ComputeSpeedFactor()
	{
		double fileTotal = 0.0;
		int row;
		double capacity;
		double available;
		double remainingSpace;
		double remainingWeight;
		double remainingTrackBytes;
		int jobIndex;
		int entryIndex;
		ScanRecord job;
		TotalBytes = 0.0;
		PendingFiles.ClearAll();
		// Loads the list of file paths from the working subfolder; the sizes of those files give
		// fileTotal.
		PendingFiles.LoadFileInto(TextUtil.Combine(SourcePath, StringResolver.Resolve(963745437)), false);
		for (row = 0; row < PendingFiles.GetRowCount(); row++) {
			fileTotal += TextUtil.GetFileSize(PendingFiles.GetValue(row));
		}
		remainingWeight = 0.0;
		remainingTrackBytes = 0.0;
		for (jobIndex = 0; jobIndex < Jobs.Count; jobIndex++) {
			job = Jobs.Items[jobIndex];
			// Jobs are marked IsActive only after they finish, so only jobs still to run add to
			// remainingWeight and remainingTrackBytes.
			if (!job.IsActive) {
				remainingWeight += job.Weight;
				for (entryIndex = 0; entryIndex < job.Count; entryIndex++) {
					if (job.Entries[entryIndex].Selected) {
						remainingTrackBytes += job.Entries[entryIndex].Size;
					}
				}
			}
			// TotalBytes counts every job, finished or not, because the percentage is measured
			// against the whole batch, and of each job the ticked entries that are written.
			TotalBytes += job.Weight;
			for (entryIndex = 0; entryIndex < job.Count; entryIndex++) {
				if (job.Entries[entryIndex].Selected) {
					TotalBytes += job.Entries[entryIndex].Size;
				}
			}
		}
		capacity = 4472.0;
		// The constant is scaled by 1024 × 1024 before ReservedBytes is subtracted. The files
		// already written and the pending track bytes then leave remainingSpace.
		capacity = capacity * 1024.0 * 1024.0;
		capacity -= ReservedBytes;
		available = capacity - fileTotal;
		remainingSpace = available - remainingTrackBytes;
		EstimateFactor = remainingWeight / remainingSpace;
		// Example: remainingWeight 6,000 and remainingSpace 4,000 give 1.5 × 1.05 = 1.575. Any
		// result below 1 is raised to 1.
		EstimateFactor = EstimateFactor * 1.05;
		if (EstimateFactor < 1.0) {
			EstimateFactor = 1.0;
		}
		return EstimateFactor;
	}
	
	public void RunAllJobs()
	{
		int index;
		int entryIndex;
		double speedFactor;
		ScanRecord job;
		string allNames;
		string audioNames;
		string subtitleNames;
		string audioIds;
		string subtitleIds;
		int titleSet;
		int titleNumber;
		string jobLabel;
		Cancelled = false;
		CurrentFileBytes = 0.0;
		CompletedBytes = 0.0;
		CurrentVideoBytes = 0.0;
		CompletedVideoBytes = 0.0;
		CurrentTrackBytes = 0.0;
		CompletedTrackBytes = 0.0;
		ReservedBytes = 0.0;
		for (index = 0; index < Jobs.Count; index = index + 1) {
			Jobs.Items[index].IsActive = false;
			// Jobs are reset to not active so that ComputeSpeedFactor counts the whole batch as
			// remaining at the start.
			ReservedBytes = ReservedBytes + Jobs.Items[index].Ratio;
		}
		speedFactor = 0.0;
		for (index = 0; index < Jobs.Count; index = index + 1) {
			if (Cancelled) {
				break;
			}
			// Adds the previous job's final counts from its last progress tick to the Completed
			// totals, then clears Current for the new job.
			CompletedBytes = CompletedBytes + CurrentFileBytes;
			CompletedVideoBytes = CompletedVideoBytes + CurrentVideoBytes;
			CompletedTrackBytes = CompletedTrackBytes + CurrentTrackBytes;
			CurrentFileBytes = 0.0;
			CurrentTrackBytes = 0.0;
			CurrentVideoBytes = 0.0;
			speedFactor = ComputeSpeedFactor();
			job = Jobs.Items[index];
			allNames = string.Empty;
			audioNames = string.Empty;
			subtitleNames = string.Empty;
			audioIds = string.Empty;
			subtitleIds = string.Empty;
			for (entryIndex = 0; entryIndex < job.Count; entryIndex = entryIndex + 1) {
				if (job.Entries[entryIndex].Selected) {
					// Every item is followed by the separator, so each list ends with one. The Mid
					// calls below then cut each string one character shorter.
					allNames = string.Concat(allNames, job.Entries[entryIndex].Name, StringResolver.Resolve(963747113));
					if (job.Entries[entryIndex].IsAudio) {
						audioNames = string.Concat(audioNames, job.Entries[entryIndex].Name, StringResolver.Resolve(963747113));
						audioIds = string.Concat(audioIds, job.Entries[entryIndex].StreamId, StringResolver.Resolve(963747113));
					}
					if (job.Entries[entryIndex].IsSubtitle) {
						subtitleNames = string.Concat(subtitleNames, job.Entries[entryIndex].Name, StringResolver.Resolve(963747113));
						subtitleIds = string.Concat(subtitleIds, job.Entries[entryIndex].StreamId, StringResolver.Resolve(963747113));
					}
				}
			}
			// Title set and number come from the first entry only, whether it is selected or not.
			titleSet = job.Entries[0].TitleSet;
			titleNumber = job.Entries[0].TitleNumber;
			if (allNames.Length >= 1) {
				allNames = TextUtil.Mid(allNames, 1, allNames.Length - 1);
			}
			if (audioNames != string.Empty) {
				audioNames = TextUtil.Mid(audioNames, 1, audioNames.Length - 1);
			}
			if (subtitleNames != string.Empty) {
				subtitleNames = TextUtil.Mid(subtitleNames, 1, subtitleNames.Length - 1);
			}
			if (audioIds != string.Empty) {
				audioIds = TextUtil.Mid(audioIds, 1, audioIds.Length - 1);
			}
			if (subtitleIds != string.Empty) {
				subtitleIds = TextUtil.Mid(subtitleIds, 1, subtitleIds.Length - 1);
			}
			jobLabel = string.Format(StringResolver.Resolve(963745509), (index + 1).ToString(StringResolver.Resolve(963745426)));
			CurrentTransfer = new ProcessingSession();
			CurrentTransfer.ReportAndSend();
			// Progress ticks are enabled only around WriteLogEntry, so they always read the
			// session of the job now running.
			progressTimer.Enabled = true;
			CurrentTransfer.WriteLogEntry(titleSet, titleNumber, allNames, SourcePath, speedFactor, TargetPath, jobLabel, string.Empty, audioNames, audioIds, subtitleNames, subtitleIds, job.Label, MainForm4.Options.GetFfmpegPath());
			progressTimer.Enabled = false;
			// Marks the job as done so that later ComputeSpeedFactor calls leave it out of the
			// remaining figures.
			Jobs.Items[index].IsActive = true;
		}
		if (!Cancelled) {
			CurrentTransfer = new ProcessingSession();
			CurrentTransfer.ReportAndSend();
			// Runs only after a full batch, as a final session on the source path.
			CurrentTransfer.SubmitQuery(SourcePath);
		}
	}
	
	private void OnCancelClick(object sender, EventArgs e)
	{
		ErrorReporter.Buttons = MessageChoice.YesNo;
		ErrorReporter.Prompt = StringResolver.Resolve(963745531);
		// Answering No leaves the run untouched.
		if (ErrorReporter.Ask(this) == MessageChoice.No) {
			return;
		}
		if (CurrentTransfer != null) {
			// Flushes the running session before the form closes. Cancelled then prevents any
			// later job from starting.
			CurrentTransfer.FlushBuffer();
		}
		Cancelled = true;
		Close();
	}
	
	/// <summary>
	/// Both timers use 1,000 ms intervals. The start timer runs the batch, and the progress timer
	/// refreshes the labels while a job runs.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources;
		components = new Container();
		resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProgressForm));
		cancelButton = new Button();
		remainingCaptionLabel = new Label();
		startTimer = new Timer(components);
		elapsedCaptionLabel = new Label();
		secondaryCaptionLabel = new Label();
		primaryCaptionLabel = new Label();
		remainingLabel = new Label();
		elapsedLabel = new Label();
		secondarySizeLabel = new Label();
		progressTimer = new Timer(components);
		primarySizeLabel = new Label();
		progressBar = new ProgressBar();
		percentLabel = new Label();
		SuspendLayout();
		cancelButton.Location = new Point(186, 186);
		cancelButton.Name = StringResolver.Resolve(963744062);
		cancelButton.Size = new Size(74, 23);
		cancelButton.TabIndex = 62;
		cancelButton.Text = StringResolver.Resolve(963744009);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new EventHandler(OnCancelClick);
		remainingCaptionLabel.BackColor = Color.Honeydew;
		remainingCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		remainingCaptionLabel.Font = new System.Drawing.Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		remainingCaptionLabel.Location = new Point(22, 87);
		remainingCaptionLabel.Name = StringResolver.Resolve(963744002);
		remainingCaptionLabel.Size = new Size(223, 23);
		remainingCaptionLabel.TabIndex = 61;
		remainingCaptionLabel.Text = StringResolver.Resolve(963744110);
		startTimer.Interval = 1000;
		startTimer.Tick += new EventHandler(OnStartTimerTick);
		elapsedCaptionLabel.BackColor = Color.Honeydew;
		elapsedCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		elapsedCaptionLabel.Font = new System.Drawing.Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		elapsedCaptionLabel.Location = new Point(22, 60);
		elapsedCaptionLabel.Name = StringResolver.Resolve(963744125);
		elapsedCaptionLabel.Size = new Size(223, 23);
		elapsedCaptionLabel.TabIndex = 59;
		elapsedCaptionLabel.Text = StringResolver.Resolve(963744075);
		secondaryCaptionLabel.BackColor = Color.Honeydew;
		secondaryCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		secondaryCaptionLabel.Font = new System.Drawing.Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		secondaryCaptionLabel.Location = new Point(22, 34);
		secondaryCaptionLabel.Name = StringResolver.Resolve(963744094);
		secondaryCaptionLabel.Size = new Size(223, 23);
		secondaryCaptionLabel.TabIndex = 58;
		secondaryCaptionLabel.Text = StringResolver.Resolve(963744168);
		primaryCaptionLabel.BackColor = Color.Honeydew;
		primaryCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		primaryCaptionLabel.Font = new System.Drawing.Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		primaryCaptionLabel.Location = new Point(22, 9);
		primaryCaptionLabel.Name = StringResolver.Resolve(963744191);
		primaryCaptionLabel.Size = new Size(223, 23);
		primaryCaptionLabel.TabIndex = 57;
		primaryCaptionLabel.Text = StringResolver.Resolve(963744142);
		remainingLabel.BackColor = Color.Honeydew;
		remainingLabel.BorderStyle = BorderStyle.FixedSingle;
		remainingLabel.Location = new Point(254, 87);
		remainingLabel.Name = StringResolver.Resolve(963744157);
		remainingLabel.Size = new Size(183, 23);
		remainingLabel.TabIndex = 56;
		remainingLabel.Text = StringResolver.Resolve(963744233);
		remainingLabel.TextAlign = ContentAlignment.MiddleRight;
		elapsedLabel.BackColor = Color.Honeydew;
		elapsedLabel.BorderStyle = BorderStyle.FixedSingle;
		elapsedLabel.Location = new Point(254, 60);
		elapsedLabel.Name = StringResolver.Resolve(963744252);
		elapsedLabel.Size = new Size(183, 23);
		elapsedLabel.TabIndex = 55;
		elapsedLabel.Text = StringResolver.Resolve(963744202);
		elapsedLabel.TextAlign = ContentAlignment.MiddleRight;
		secondarySizeLabel.BackColor = Color.Honeydew;
		secondarySizeLabel.BorderStyle = BorderStyle.FixedSingle;
		secondarySizeLabel.Location = new Point(254, 34);
		secondarySizeLabel.Name = StringResolver.Resolve(963744217);
		secondarySizeLabel.Size = new Size(183, 23);
		secondarySizeLabel.TabIndex = 54;
		secondarySizeLabel.Text = StringResolver.Resolve(963743787);
		secondarySizeLabel.TextAlign = ContentAlignment.MiddleRight;
		progressTimer.Interval = 1000;
		progressTimer.Tick += new EventHandler(OnProgressTimerTick);
		primarySizeLabel.BackColor = Color.Honeydew;
		primarySizeLabel.BorderStyle = BorderStyle.FixedSingle;
		primarySizeLabel.Location = new Point(254, 9);
		primarySizeLabel.Name = StringResolver.Resolve(963743806);
		primarySizeLabel.Size = new Size(183, 23);
		primarySizeLabel.TabIndex = 53;
		primarySizeLabel.Text = StringResolver.Resolve(963743753);
		primarySizeLabel.TextAlign = ContentAlignment.MiddleRight;
		progressBar.Location = new Point(22, 153);
		progressBar.Name = StringResolver.Resolve(963746540);
		progressBar.Size = new Size(415, 16);
		progressBar.TabIndex = 52;
		percentLabel.BackColor = Color.Transparent;
		percentLabel.Location = new Point(337, 127);
		percentLabel.Name = StringResolver.Resolve(963743772);
		percentLabel.Size = new Size(99, 23);
		percentLabel.TabIndex = 51;
		percentLabel.Text = StringResolver.Resolve(963743848);
		percentLabel.TextAlign = ContentAlignment.MiddleRight;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(457, 218);
		Controls.Add(cancelButton);
		Controls.Add(remainingCaptionLabel);
		Controls.Add(elapsedCaptionLabel);
		Controls.Add(secondaryCaptionLabel);
		Controls.Add(primaryCaptionLabel);
		Controls.Add(remainingLabel);
		Controls.Add(elapsedLabel);
		Controls.Add(secondarySizeLabel);
		Controls.Add(primarySizeLabel);
		Controls.Add(progressBar);
		Controls.Add(percentLabel);
		Icon = (Icon)resources.GetObject(StringResolver.Resolve(963747594));
		Name = StringResolver.Resolve(963743871);
		StartPosition = FormStartPosition.CenterParent;
		Text = StringResolver.Resolve(963747683);
		ResumeLayout(false);
	}
}
