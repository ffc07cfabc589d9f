using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;

public sealed class DownloadForm : Form
{
	/// <summary>
	/// While true, DownloadForm_Closing cancels every close request; ApplyLocalizedText and
	/// StartDownload set it, and only FinishAndClose and StopAndClose clear it.
	/// </summary>
	public bool IsBusy;

	public string SourceUrl;

	public string TargetPath;

	public int ConnectionCount;

	public int RetryCount;

	public int BufferSize;

	public double AverageSpeed;

	public double PeakSpeed;

	public int Attempts;

	public int ErrorCount;

	public int PieceCount;

	public string StatusText;

	public string DetailText;

	/// <summary>
	/// Sum of every duration parsed from output since StartDownload reset it to 0; PercentComplete
	/// divides by it.
	/// </summary>
	public int TotalSeconds;

	/// <summary>
	/// StartDownload sets this to -1 as a marker, and the first poll tick replaces it with
	/// Environment.TickCount, so elapsed time counts from the first poll rather than from the start
	/// call.
	/// </summary>
	public int StartTick;

	public int ElapsedMilliseconds;

	public int PercentComplete;

	public int BytesReceived;

	public double BytesPerSecond;

	public bool IsCompleted;

	private IContainer components;

	private Label titleLabel;

	private Label subtitleLabel;

	private Label sourceHeaderLabel;

	private Label receivedCaptionLabel;

	private Label speedCaptionLabel;

	private Label receivedValueLabel;

	private Label speedValueLabel;

	private Label timeHeaderLabel;

	private Label elapsedCaptionLabel;

	private Label elapsedValueLabel;

	private Label remainingCaptionLabel;

	private Label remainingValueLabel;

	private Label outputHeaderLabel;

	private Label bitrateCaptionLabel;

	private Label bitrateValueLabel;

	private ProgressBar progressBar;

	private Label percentLabel;

	private ContextMenu trayMenu;

	private MenuItem restoreMenuItem;

	private MenuItem exitMenuItem;

	private Timer pollTimer;

	private Timer startTimer;

	private Button pauseButton;

	private Button cancelButton;

	private CheckBox autoStartCheckBox;

	/// <summary>
	/// Created here rather than in InitializeComponent, so it is not in components and Dispose
	/// frees it separately.
	/// </summary>
	public NotifyIcon trayIcon = new NotifyIcon();

	public DownloadForm()
	{
		InitializeComponent();
		FormPainter.ApplyTheme(this);
		this.IsCompleted = false;
	}

	/// <summary>
	/// Returns the progress bar to 0 on a 0 to 100 range, the range PercentComplete is written
	/// into.
	/// </summary>
	private void ClearDisplay()
	{
		this.receivedValueLabel.Text = string.Empty;
		this.speedValueLabel.Text = string.Empty;
		this.elapsedValueLabel.Text = string.Empty;
		this.remainingValueLabel.Text = string.Empty;
		this.bitrateValueLabel.Text = string.Empty;
		this.percentLabel.Text = string.Empty;
		this.progressBar.Minimum = 0;
		this.progressBar.Maximum = 100;
		this.progressBar.Value = 0;
		this.titleLabel.Text = string.Empty;
		this.subtitleLabel.Text = string.Empty;
	}

	public void ShowTray()
	{
		this.trayIcon.Visible = true;
		this.trayIcon.Text = MainForm4.Translate(1113);
		base.ShowInTaskbar = false;
		this.Visible = false;
	}

	public void RestoreWindow()
	{
		this.Visible = true;
		this.trayIcon.Visible = false;
		base.ShowInTaskbar = true;
	}

	/// <summary>
	/// This is why FinishAndClose and StopAndClose clear IsBusy just before they call Close.
	/// </summary>
	private void DownloadForm_Closing(object sender, CancelEventArgs e)
	{
		if (this.IsBusy)
		{
			e.Cancel = true;
		}
		else
		{
			e.Cancel = false;
		}
	}

	/// <summary>
	/// Cancel returns false and leaves the form running; Yes sets IsCompleted and returns true; No
	/// returns true and leaves IsCompleted unchanged.
	/// </summary>
	public bool ConfirmExit()
	{
		ErrorReporter.Buttons = MessageChoice.YesNoCancel;
		ErrorReporter.Prompt = MainForm4.Translate(1126);
		MessageChoice choice = ErrorReporter.Ask(this);
		bool result;
		if (choice == MessageChoice.Cancel)
		{
			result = false;
		}
		else
		{
			if (choice == MessageChoice.Yes)
			{
				this.IsCompleted = true;
				result = true;
			}
			else
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Disables both buttons and pumps messages so they repaint as disabled before the form closes.
	/// </summary>
	private void FinishAndClose(bool finished)
	{
		this.cancelButton.Enabled = false;
		this.cancelButton.Update();
		this.pauseButton.Enabled = false;
		this.pauseButton.Update();
		Application.DoEvents();
		this.trayIcon.Visible = false;
		this.IsBusy = false;
		base.Close();
	}

	/// <summary>
	/// Follows the same steps as FinishAndClose, but while still busy it calls Sessions.Abort, so a
	/// user stop ends the running session before the form closes.
	/// </summary>
	private void StopAndClose()
	{
		this.cancelButton.Enabled = false;
		this.cancelButton.Update();
		this.pauseButton.Enabled = false;
		this.pauseButton.Update();
		Application.DoEvents();
		this.trayIcon.Visible = false;
		if (this.IsBusy)
		{
			MainForm4.Sessions.Abort();
		}
		this.IsBusy = false;
		base.Close();
	}

	/// <summary>
	/// ShowTray hides the window first; the Close that follows passes through DownloadForm_Closing,
	/// which cancels it while IsBusy is set, so the form stays hidden with only the tray icon
	/// showing.
	/// </summary>
	private void HideToTray()
	{
		this.ShowTray();
		base.Close();
	}

	private void RestoreMenuItem_Click(object sender, EventArgs e)
	{
		this.RestoreWindow();
	}

	private void ExitMenuItem_Click(object sender, EventArgs e)
	{
		this.StopAndClose();
	}

	private void CancelButton_Click(object sender, EventArgs e)
	{
		if (!this.ConfirmExit())
		{
			return;
		}
		this.StopAndClose();
	}

	/// <summary>
	/// Fills captions and tray texts from MainForm4.Translate, attaches the tray menu, loads the
	/// saved auto-start choice and marks the form busy.
	/// </summary>
	public void ApplyLocalizedText()
	{
		this.StatusText = string.Empty;
		this.DetailText = string.Empty;
		this.sourceHeaderLabel.Text = MainForm4.Translate(1101);
		this.timeHeaderLabel.Text = MainForm4.Translate(1102);
		this.outputHeaderLabel.Text = MainForm4.Translate(1103);
		this.autoStartCheckBox.Text = MainForm4.Translate(1105);
		this.pauseButton.Text = MainForm4.Translate(10007);
		this.cancelButton.Text = MainForm4.Translate(10008);
		this.receivedCaptionLabel.Text = MainForm4.Translate(1108);
		this.speedCaptionLabel.Text = MainForm4.Translate(1109);
		this.elapsedCaptionLabel.Text = MainForm4.Translate(1110);
		this.remainingCaptionLabel.Text = MainForm4.Translate(1111);
		this.bitrateCaptionLabel.Text = MainForm4.Translate(1112);
		this.trayIcon.Icon = base.Icon;
		this.restoreMenuItem.Text = MainForm4.Translate(1121);
		this.exitMenuItem.Text = MainForm4.Translate(1122);
		this.trayIcon.ContextMenu = this.trayMenu;
		// If this changes Checked, CheckedChanged fires and writes the same value back through
		// SetAutoStart.
		this.autoStartCheckBox.Checked = MainForm4.Saves.GetAutoStart();
		this.IsBusy = true;
		this.ClearDisplay();
	}

	/// <summary>
	/// Counters and StartTick are reset before the process starts so the first poll tick measures
	/// from scratch; the arguments go in as tool path, source with a suffix, then one fixed
	/// argument.
	/// </summary>
	public void StartDownload(string source, int connections, string target)
	{
		this.ClearDisplay();
		this.IsBusy = true;
		this.SourceUrl = source;
		this.ConnectionCount = connections;
		this.TargetPath = target;
		this.IsCompleted = false;
		this.TotalSeconds = 0;
		this.StartTick = -1;
		this.PercentComplete = 0;
		this.BytesReceived = 0;
		this.BytesPerSecond = 0.0;
		MainForm4.Sessions.Process.Clear();
		MainForm4.Sessions.Process.AddArgument(MainForm4.Sessions.GetToolPath());
		MainForm4.Sessions.Process.AddArgument(source + StringResolver.Resolve(963747899));
		MainForm4.Sessions.Process.AddArgument(StringResolver.Resolve(963747261));
		MainForm4.Sessions.Process.Start();
		// startTimer has no Interval set in InitializeComponent, so it fires after the WinForms
		// default of 100 ms.
		this.startTimer.Enabled = true;
	}

	public void OnDownloadStarted()
	{
	}

	private void PollTimer_Tick(object sender, EventArgs e)
	{
		// Stopping the timer keeps a tick from starting again while this one runs; the empty catch
		// swallows any parse or UI error, so polling resumes at the end.
		this.pollTimer.Enabled = false;
		try
		{
			MainForm4.Sessions.Process.ReadOutput();
			string line = MainForm4.Sessions.Process.GetOutputLine(0);
			MainForm4.Log.Log(StringResolver.Resolve(963747849) + line);
			string text = TextUtil.Normalize(line);
			// Each marker block is checked on its own, so one line may update several values or
			// none.
			if (text.LastIndexOf(StringResolver.Resolve(963747870)) != -1)
			{
				string sizePart = TextUtil.Mid(text, text.IndexOf(StringResolver.Resolve(963747870)) + 1);
				string sizeValue = TextUtil.Mid(sizePart, StringResolver.Resolve(963747949).Length + 1);
				if (sizeValue.IndexOf(StringResolver.Resolve(963747936)) != -1)
				{
					string size = TextUtil.Mid(sizeValue, 1, sizeValue.IndexOf(StringResolver.Resolve(963747936))).Trim();
					this.BytesReceived = TextUtil.ToInt(size, 0);
					this.receivedValueLabel.Text = this.BytesReceived.ToString();
				}
			}
			if (text.IndexOf(StringResolver.Resolve(963747963)) != -1)
			{
				string durationPart = TextUtil.Mid(text, text.IndexOf(StringResolver.Resolve(963747963)) + 1 + StringResolver.Resolve(963747963).Length);
				if (durationPart.IndexOf(StringResolver.Resolve(963747914)) != -1)
				{
					string duration = TextUtil.Mid(durationPart, 1, durationPart.IndexOf(StringResolver.Resolve(963747914))).Trim();
					int hours = TextUtil.ToInt(TextUtil.Mid(duration, 1, 2), 0);
					int minutes = TextUtil.ToInt(TextUtil.Mid(duration, 4, 2), 0);
					int seconds = TextUtil.ToInt(TextUtil.Mid(duration, 7, 2), 0);
					// The parsed parts are added to TotalSeconds rather than replacing it; for
					// example 1, 2 and 3 add 3723.
					this.TotalSeconds = this.TotalSeconds + hours * 3600 + minutes * 60 + seconds;
				}
			}
			if (text.IndexOf(StringResolver.Resolve(963747928)) != -1)
			{
				string timePart = TextUtil.Mid(text, text.IndexOf(StringResolver.Resolve(963747928)) + 1 + StringResolver.Resolve(963747928).Length);
				if (timePart.IndexOf(StringResolver.Resolve(963748012)) != -1)
				{
					string time = TextUtil.Mid(timePart, 1, timePart.IndexOf(StringResolver.Resolve(963748012))).Trim();
					// Integer math: a current value of 45 against a total of 180 gives 25 percent;
					// with no total yet it stays 0.
					int currentSeconds = TextUtil.ToInt(TextUtil.Before(1, time, StringResolver.Resolve(963745355)), 0);
					this.PercentComplete = 0;
					if (this.TotalSeconds != 0)
					{
						this.PercentComplete = 100 * currentSeconds / this.TotalSeconds;
					}
					this.percentLabel.Text = string.Format(StringResolver.Resolve(963746029), this.PercentComplete);
					this.progressBar.Value = this.PercentComplete;
				}
			}
			if (text.IndexOf(StringResolver.Resolve(963748029)) != -1)
			{
				string bitratePart = TextUtil.Mid(text, text.IndexOf(StringResolver.Resolve(963748029)) + 1 + StringResolver.Resolve(963748029).Length);
				if (bitratePart.IndexOf(StringResolver.Resolve(963747928)) != -1)
				{
					string bitrateSection = TextUtil.Mid(bitratePart, 1, bitratePart.IndexOf(StringResolver.Resolve(963747928)));
					if (bitrateSection.IndexOf(StringResolver.Resolve(963748017)) != -1)
					{
						string bitrate = TextUtil.Mid(bitrateSection, 1, bitrateSection.IndexOf(StringResolver.Resolve(963748017))).Trim();
						// The integer bitrate is divided by 1024.0, so 2048 is shown as 2 in the
						// chosen format.
						double kilobits = TextUtil.ToInt(bitrate, 0) / 1024.0;
						this.bitrateValueLabel.Text = string.Format(StringResolver.Resolve(963747976), kilobits.ToString(StringResolver.Resolve(963745070)));
					}
				}
			}
			if (this.StartTick == -1)
			{
				this.StartTick = Environment.TickCount;
			}
			this.ElapsedMilliseconds = Environment.TickCount - this.StartTick;
			this.elapsedValueLabel.Text = TextUtil.FormatDuration(this.ElapsedMilliseconds / 1000);
			int estimatedTotal = 0;
			if (this.PercentComplete != 0)
			{
				// Scales elapsed time by progress, for example 30000 ms at 25 percent gives 120000
				// ms in all, so 90 seconds are shown as left.
				estimatedTotal = 100 * this.ElapsedMilliseconds / this.PercentComplete;
			}
			if (this.ElapsedMilliseconds != 0)
			{
				// The long multiplication keeps 1000 times the byte count from overflowing int;
				// 500000 bytes after 2000 ms gives 250000.
				this.BytesPerSecond = 1000L * this.BytesReceived / this.ElapsedMilliseconds;
			}
			// With PercentComplete at 0 the estimate is 0, and Math.Max then shows 0 instead of a
			// negative time.
			this.remainingValueLabel.Text = TextUtil.FormatDuration(Math.Max(0, estimatedTotal - this.ElapsedMilliseconds) / 1000);
			this.speedValueLabel.Text = string.Format(StringResolver.Resolve(963745011), this.BytesPerSecond.ToString(StringResolver.Resolve(963745070)));
		}
		catch
		{
		}
		this.pollTimer.Enabled = true;
	}

	/// <summary>
	/// One-shot handler: it disables itself, starts polling and repaints the headers before running
	/// a second argument list through Process.Run; once Run returns, polling stops and
	/// FinishAndClose closes the form.
	/// </summary>
	private void StartTimer_Tick(object sender, EventArgs e)
	{
		this.startTimer.Enabled = false;
		this.pollTimer.Enabled = true;
		this.sourceHeaderLabel.Update();
		this.timeHeaderLabel.Update();
		this.outputHeaderLabel.Update();
		this.autoStartCheckBox.Update();
		base.Update();
		Application.DoEvents();
		MainForm4.Sessions.Process.Clear();
		MainForm4.Sessions.Process.AddArgument(StringResolver.Resolve(963753653));
		MainForm4.Sessions.Process.AddArgument(StringResolver.Resolve(963753607));
		MainForm4.Sessions.Process.Run();
		this.pollTimer.Enabled = false;
		this.FinishAndClose(true);
	}

	/// <summary>
	/// Only the poll timer and the button caption change; the started process is not touched, so
	/// pausing just freezes the shown figures.
	/// </summary>
	private void PauseButton_Click(object sender, EventArgs e)
	{
		if (this.pollTimer.Enabled)
		{
			this.pollTimer.Enabled = false;
			this.pauseButton.Text = MainForm4.Translate(10011);
			this.pauseButton.Update();
			Application.DoEvents();
		}
		else
		{
			this.pollTimer.Enabled = true;
			this.pauseButton.Text = MainForm4.Translate(10010);
			this.pauseButton.Update();
			Application.DoEvents();
		}
		Application.DoEvents();
	}

	private void AutoStartCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		MainForm4.Saves.SetAutoStart(this.autoStartCheckBox.Checked);
	}

	public bool IsAutoStartEnabled()
	{
		return this.autoStartCheckBox.Checked;
	}

	/// <summary>
	/// components holds both timers; trayIcon is disposed on its own because it was never added to
	/// that container.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
			this.trayIcon.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DownloadForm));
		this.titleLabel = new Label();
		this.subtitleLabel = new Label();
		this.sourceHeaderLabel = new Label();
		this.receivedCaptionLabel = new Label();
		this.speedCaptionLabel = new Label();
		this.receivedValueLabel = new Label();
		this.speedValueLabel = new Label();
		this.timeHeaderLabel = new Label();
		this.elapsedCaptionLabel = new Label();
		this.elapsedValueLabel = new Label();
		this.remainingCaptionLabel = new Label();
		this.remainingValueLabel = new Label();
		this.outputHeaderLabel = new Label();
		this.bitrateCaptionLabel = new Label();
		this.bitrateValueLabel = new Label();
		this.progressBar = new ProgressBar();
		this.percentLabel = new Label();
		this.trayMenu = new ContextMenu();
		this.restoreMenuItem = new MenuItem();
		this.exitMenuItem = new MenuItem();
		this.pollTimer = new Timer(this.components);
		this.startTimer = new Timer(this.components);
		this.pauseButton = new Button();
		this.cancelButton = new Button();
		this.autoStartCheckBox = new CheckBox();
		base.SuspendLayout();
		this.titleLabel.BackColor = Color.Honeydew;
		this.titleLabel.BorderStyle = BorderStyle.FixedSingle;
		this.titleLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.titleLabel.Location = new Point(8, 8);
		this.titleLabel.Name = StringResolver.Resolve(963747999);
		this.titleLabel.Size = new Size(425, 14);
		this.titleLabel.TabIndex = 11;
		this.titleLabel.Text = StringResolver.Resolve(963743848);
		this.titleLabel.TextAlign = ContentAlignment.TopCenter;
		this.subtitleLabel.BackColor = Color.Honeydew;
		this.subtitleLabel.BorderStyle = BorderStyle.FixedSingle;
		this.subtitleLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.subtitleLabel.Location = new Point(8, 24);
		this.subtitleLabel.Name = StringResolver.Resolve(963748078);
		this.subtitleLabel.Size = new Size(425, 14);
		this.subtitleLabel.TabIndex = 12;
		this.subtitleLabel.Text = StringResolver.Resolve(963743753);
		this.subtitleLabel.TextAlign = ContentAlignment.TopCenter;
		this.sourceHeaderLabel.BackColor = Color.Honeydew;
		this.sourceHeaderLabel.BorderStyle = BorderStyle.FixedSingle;
		this.sourceHeaderLabel.Font = new Font(StringResolver.Resolve(963740936), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.sourceHeaderLabel.ForeColor = SystemColors.ControlText;
		this.sourceHeaderLabel.Location = new Point(8, 48);
		this.sourceHeaderLabel.Name = StringResolver.Resolve(963748089);
		this.sourceHeaderLabel.Size = new Size(425, 17);
		this.sourceHeaderLabel.TabIndex = 13;
		this.sourceHeaderLabel.Text = StringResolver.Resolve(963743787);
		this.receivedCaptionLabel.BackColor = Color.Transparent;
		this.receivedCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		this.receivedCaptionLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.receivedCaptionLabel.Location = new Point(24, 80);
		this.receivedCaptionLabel.Name = StringResolver.Resolve(963748037);
		this.receivedCaptionLabel.Size = new Size(209, 14);
		this.receivedCaptionLabel.TabIndex = 14;
		this.receivedCaptionLabel.Text = StringResolver.Resolve(963744202);
		this.speedCaptionLabel.BackColor = Color.Transparent;
		this.speedCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		this.speedCaptionLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.speedCaptionLabel.Location = new Point(24, 96);
		this.speedCaptionLabel.Name = StringResolver.Resolve(963748055);
		this.speedCaptionLabel.Size = new Size(209, 14);
		this.speedCaptionLabel.TabIndex = 15;
		this.speedCaptionLabel.Text = StringResolver.Resolve(963744233);
		this.receivedValueLabel.BackColor = Color.Transparent;
		this.receivedValueLabel.BorderStyle = BorderStyle.FixedSingle;
		this.receivedValueLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.receivedValueLabel.Location = new Point(232, 80);
		this.receivedValueLabel.Name = StringResolver.Resolve(963748647);
		this.receivedValueLabel.Size = new Size(190, 14);
		this.receivedValueLabel.TabIndex = 16;
		this.receivedValueLabel.Text = StringResolver.Resolve(963744142);
		this.receivedValueLabel.TextAlign = ContentAlignment.TopRight;
		this.speedValueLabel.BackColor = Color.Transparent;
		this.speedValueLabel.BorderStyle = BorderStyle.FixedSingle;
		this.speedValueLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.speedValueLabel.Location = new Point(232, 96);
		this.speedValueLabel.Name = StringResolver.Resolve(963748657);
		this.speedValueLabel.Size = new Size(190, 14);
		this.speedValueLabel.TabIndex = 17;
		this.speedValueLabel.Text = StringResolver.Resolve(963744168);
		this.speedValueLabel.TextAlign = ContentAlignment.TopRight;
		this.timeHeaderLabel.BackColor = Color.Honeydew;
		this.timeHeaderLabel.BorderStyle = BorderStyle.FixedSingle;
		this.timeHeaderLabel.Font = new Font(StringResolver.Resolve(963740936), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.timeHeaderLabel.Location = new Point(8, 128);
		this.timeHeaderLabel.Name = StringResolver.Resolve(963748609);
		this.timeHeaderLabel.Size = new Size(425, 17);
		this.timeHeaderLabel.TabIndex = 18;
		this.timeHeaderLabel.Text = StringResolver.Resolve(963744075);
		this.elapsedCaptionLabel.BackColor = Color.Transparent;
		this.elapsedCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		this.elapsedCaptionLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.elapsedCaptionLabel.Location = new Point(24, 168);
		this.elapsedCaptionLabel.Name = StringResolver.Resolve(963748717);
		this.elapsedCaptionLabel.Size = new Size(209, 14);
		this.elapsedCaptionLabel.TabIndex = 19;
		this.elapsedCaptionLabel.Text = StringResolver.Resolve(963744110);
		this.elapsedValueLabel.BackColor = Color.Transparent;
		this.elapsedValueLabel.BorderStyle = BorderStyle.FixedSingle;
		this.elapsedValueLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.elapsedValueLabel.Location = new Point(232, 168);
		this.elapsedValueLabel.Name = StringResolver.Resolve(963748728);
		this.elapsedValueLabel.Size = new Size(190, 14);
		this.elapsedValueLabel.TabIndex = 20;
		this.elapsedValueLabel.Text = StringResolver.Resolve(963749794);
		this.elapsedValueLabel.TextAlign = ContentAlignment.TopRight;
		this.remainingCaptionLabel.BackColor = Color.Transparent;
		this.remainingCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		this.remainingCaptionLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.remainingCaptionLabel.Location = new Point(24, 184);
		this.remainingCaptionLabel.Name = StringResolver.Resolve(963748679);
		this.remainingCaptionLabel.Size = new Size(209, 14);
		this.remainingCaptionLabel.TabIndex = 21;
		this.remainingCaptionLabel.Text = StringResolver.Resolve(963748688);
		this.remainingValueLabel.BackColor = Color.Transparent;
		this.remainingValueLabel.BorderStyle = BorderStyle.FixedSingle;
		this.remainingValueLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.remainingValueLabel.Location = new Point(232, 184);
		this.remainingValueLabel.Name = StringResolver.Resolve(963748774);
		this.remainingValueLabel.Size = new Size(190, 14);
		this.remainingValueLabel.TabIndex = 22;
		this.remainingValueLabel.Text = StringResolver.Resolve(963748787);
		this.remainingValueLabel.TextAlign = ContentAlignment.TopRight;
		this.outputHeaderLabel.BackColor = Color.Honeydew;
		this.outputHeaderLabel.BorderStyle = BorderStyle.FixedSingle;
		this.outputHeaderLabel.Font = new Font(StringResolver.Resolve(963740936), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.outputHeaderLabel.Location = new Point(8, 216);
		this.outputHeaderLabel.Name = StringResolver.Resolve(963748737);
		this.outputHeaderLabel.Size = new Size(425, 17);
		this.outputHeaderLabel.TabIndex = 23;
		this.outputHeaderLabel.Text = StringResolver.Resolve(963748845);
		this.bitrateCaptionLabel.BackColor = Color.Transparent;
		this.bitrateCaptionLabel.BorderStyle = BorderStyle.FixedSingle;
		this.bitrateCaptionLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.bitrateCaptionLabel.Location = new Point(24, 256);
		this.bitrateCaptionLabel.Name = StringResolver.Resolve(963749839);
		this.bitrateCaptionLabel.Size = new Size(209, 14);
		this.bitrateCaptionLabel.TabIndex = 24;
		this.bitrateCaptionLabel.Text = StringResolver.Resolve(963748835);
		this.bitrateValueLabel.BackColor = Color.Transparent;
		this.bitrateValueLabel.BorderStyle = BorderStyle.FixedSingle;
		this.bitrateValueLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.bitrateValueLabel.Location = new Point(232, 256);
		this.bitrateValueLabel.Name = StringResolver.Resolve(963749884);
		this.bitrateValueLabel.Size = new Size(190, 14);
		this.bitrateValueLabel.TabIndex = 25;
		this.bitrateValueLabel.Text = StringResolver.Resolve(963748849);
		this.bitrateValueLabel.TextAlign = ContentAlignment.TopRight;
		this.progressBar.Location = new Point(8, 288);
		this.progressBar.Name = StringResolver.Resolve(963746540);
		this.progressBar.Size = new Size(313, 17);
		this.progressBar.TabIndex = 26;
		this.percentLabel.BackColor = Color.Transparent;
		this.percentLabel.Font = new Font(StringResolver.Resolve(963740936), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.percentLabel.Location = new Point(328, 288);
		this.percentLabel.Name = StringResolver.Resolve(963743772);
		this.percentLabel.Size = new Size(105, 14);
		this.percentLabel.TabIndex = 27;
		this.percentLabel.Text = StringResolver.Resolve(963748807);
		this.percentLabel.TextAlign = ContentAlignment.TopRight;
		this.trayMenu.MenuItems.AddRange(new MenuItem[2]
		{
			this.restoreMenuItem,
			this.exitMenuItem
		});
		this.restoreMenuItem.Index = 0;
		this.restoreMenuItem.Text = StringResolver.Resolve(963748821);
		this.restoreMenuItem.Click += new EventHandler(this.RestoreMenuItem_Click);
		this.exitMenuItem.Index = 1;
		this.exitMenuItem.Text = StringResolver.Resolve(963748398);
		this.exitMenuItem.Click += new EventHandler(this.ExitMenuItem_Click);
		this.pollTimer.Interval = 1000;
		this.pollTimer.Tick += new EventHandler(this.PollTimer_Tick);
		this.startTimer.Tick += new EventHandler(this.StartTimer_Tick);
		this.pauseButton.Cursor = Cursors.Hand;
		this.pauseButton.FlatStyle = FlatStyle.System;
		this.pauseButton.Location = new Point(312, 352);
		this.pauseButton.Name = StringResolver.Resolve(963748390);
		this.pauseButton.Size = new Size(120, 23);
		this.pauseButton.TabIndex = 35;
		this.pauseButton.Text = StringResolver.Resolve(963747025);
		this.pauseButton.Click += new EventHandler(this.PauseButton_Click);
		this.cancelButton.Cursor = Cursors.Hand;
		this.cancelButton.FlatStyle = FlatStyle.System;
		this.cancelButton.Location = new Point(312, 376);
		this.cancelButton.Name = StringResolver.Resolve(963746553);
		this.cancelButton.Size = new Size(120, 23);
		this.cancelButton.TabIndex = 36;
		this.cancelButton.Text = StringResolver.Resolve(963747636);
		this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
		this.autoStartCheckBox.FlatStyle = FlatStyle.System;
		this.autoStartCheckBox.Location = new Point(8, 320);
		this.autoStartCheckBox.Name = StringResolver.Resolve(963746999);
		this.autoStartCheckBox.Size = new Size(424, 24);
		this.autoStartCheckBox.TabIndex = 37;
		this.autoStartCheckBox.Text = StringResolver.Resolve(963747349);
		this.autoStartCheckBox.CheckedChanged += new EventHandler(this.AutoStartCheckBox_CheckedChanged);
		this.BackColor = SystemColors.GradientInactiveCaption;
		base.ClientSize = new Size(444, 408);
		base.Controls.Add(this.autoStartCheckBox);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.pauseButton);
		base.Controls.Add(this.percentLabel);
		base.Controls.Add(this.progressBar);
		base.Controls.Add(this.bitrateValueLabel);
		base.Controls.Add(this.bitrateCaptionLabel);
		base.Controls.Add(this.outputHeaderLabel);
		base.Controls.Add(this.remainingValueLabel);
		base.Controls.Add(this.remainingCaptionLabel);
		base.Controls.Add(this.elapsedValueLabel);
		base.Controls.Add(this.elapsedCaptionLabel);
		base.Controls.Add(this.timeHeaderLabel);
		base.Controls.Add(this.speedValueLabel);
		base.Controls.Add(this.receivedValueLabel);
		base.Controls.Add(this.speedCaptionLabel);
		base.Controls.Add(this.receivedCaptionLabel);
		base.Controls.Add(this.sourceHeaderLabel);
		base.Controls.Add(this.subtitleLabel);
		base.Controls.Add(this.titleLabel);
		base.FormBorderStyle = FormBorderStyle.FixedSingle;
		base.Icon = (Icon)componentResourceManager.GetObject(StringResolver.Resolve(963747594));
		base.MaximizeBox = false;
		base.Name = StringResolver.Resolve(963748400);
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = StringResolver.Resolve(963747683);
		base.Closing += new CancelEventHandler(this.DownloadForm_Closing);
		base.ResumeLayout(false);
	}
}
