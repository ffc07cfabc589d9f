#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

/// <summary>
/// This is Encore's main GUI window.  It manages the progress bar, encoding status, and so forth,
/// particularly whether we're minimized to the tray or the window itself.
/// </summary>
public sealed class ProgressForm : Form {
    /// <summary>
    /// Resolved once when the type is first used; each job writes one of these two values into the
    /// encoder cache for the GUI flag and the overwrite flag.
    /// </summary>
    private static readonly string flagYes = StringResolver.Resolve(963745688);
    private static readonly string flagNo = StringResolver.Resolve(963745773);

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    private Label ml1;

    private Label ml3;
    private Label ml5;
    private Label ml7;
    private Label ml9;
    private Label m10;
    private Label m12;
    private Label m14;
    private Label m15;
    private Label m16;
    private Label m17;
    private Label m18;
    private Label m19;
    private Label m20;
    private Label m21;
    private ProgressBar pbLongTask;
    private Label m22;
    public NotifyIcon trayIcon = new NotifyIcon();
    private ContextMenu trayMenu;
    private MenuItem menuItemRestore;
    private MenuItem menuItemStop;

    private Timer progressTimer;

    private Timer finishTimer;
    private Button m48;
    private Button pauseButton;
    private Button m50;
    private CheckBox autoShutdownCheckBox;
    private Button c55;
    public bool isBusy;
    public string codecName;
    public string jobFile;
    public long sourceSize;

    private PreviewForm preview = new PreviewForm();
    public int popupWidth;
    public int popupHeight;
    public double percentDone;
    public double outputSizePercent;
    public int pass;
    public long writtenBytes;
    public long totalBytes;
    public string statusTextLine1;
    public string statusTextLine2;
    public bool isFinished;

    /// <summary>
    /// Start a new GUI instance.
    /// </summary>
    public ProgressForm() {
        this.InitializeComponent();
        FormPainter.ApplyTheme(this);

        // "Confirm Exit" box exit state
        this.isFinished = false;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (this.components != null) {
                this.components.Dispose();
            }
            this.trayIcon.Dispose();
            this.preview.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressForm));
        this.ml1 = new Label();
        this.ml3 = new Label();
        this.ml5 = new Label();
        this.ml7 = new Label();
        this.ml9 = new Label();
        this.m10 = new Label();
        this.m12 = new Label();
        this.m14 = new Label();
        this.m15 = new Label();
        this.m16 = new Label();
        this.m17 = new Label();
        this.m18 = new Label();
        this.m19 = new Label();
        this.m20 = new Label();
        this.m21 = new Label();
        this.pbLongTask = new ProgressBar();
        this.m22 = new Label();
        this.trayMenu = new ContextMenu();
        this.menuItemRestore = new MenuItem();
        this.menuItemStop = new MenuItem();
        this.progressTimer = new Timer(this.components);
        this.finishTimer = new Timer(this.components);
        this.m48 = new Button();
        this.pauseButton = new Button();
        this.m50 = new Button();
        this.autoShutdownCheckBox = new CheckBox();
        this.c55 = new Button();
        this.SuspendLayout();

        // 
        // ml1
        // 
        this.ml1.BackColor = Color.Honeydew;
        this.ml1.BorderStyle = BorderStyle.FixedSingle;
        this.ml1.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ml1.Location = new Point(8, 8);
        this.ml1.Name = "ml1";
        this.ml1.Size = new Size(313, 14);
        this.ml1.TabIndex = 11;
        this.ml1.Text = "ml1";
        this.ml1.TextAlign = ContentAlignment.TopCenter;

        // 
        // ml3
        // 
        this.ml3.BackColor = Color.Honeydew;
        this.ml3.BorderStyle = BorderStyle.FixedSingle;
        this.ml3.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ml3.Location = new Point(8, 24);
        this.ml3.Name = "ml3";
        this.ml3.Size = new Size(313, 14);
        this.ml3.TabIndex = 12;
        this.ml3.Text = "ml3";
        this.ml3.TextAlign = ContentAlignment.TopCenter;

        // 
        // ml5
        // 
        this.ml5.BackColor = Color.Honeydew;
        this.ml5.BorderStyle = BorderStyle.FixedSingle;
        this.ml5.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.ml5.ForeColor = SystemColors.ControlText;
        this.ml5.Location = new Point(8, 48);
        this.ml5.Name = "ml5";
        this.ml5.Size = new Size(155, 17);
        this.ml5.TabIndex = 13;
        this.ml5.Text = "ml5";

        // 
        // ml7
        // 
        this.ml7.BackColor = Color.Transparent;
        this.ml7.BorderStyle = BorderStyle.FixedSingle;
        this.ml7.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ml7.Location = new Point(24, 80);
        this.ml7.Name = "ml7";
        this.ml7.Size = new Size(65, 14);
        this.ml7.TabIndex = 14;
        this.ml7.Text = "ml7";

        // 
        // ml9
        // 
        this.ml9.BackColor = Color.Transparent;
        this.ml9.BorderStyle = BorderStyle.FixedSingle;
        this.ml9.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ml9.Location = new Point(24, 96);
        this.ml9.Name = "ml9";
        this.ml9.Size = new Size(65, 14);
        this.ml9.TabIndex = 15;
        this.ml9.Text = "ml9";

        // 
        // bm10
        // 
        this.m10.BackColor = Color.Transparent;
        this.m10.BorderStyle = BorderStyle.FixedSingle;
        this.m10.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m10.Location = new Point(95, 80);
        this.m10.Name = "m10";
        this.m10.Size = new Size(55, 14);
        this.m10.TabIndex = 16;
        this.m10.Text = "m10";
        this.m10.TextAlign = ContentAlignment.TopRight;

        // 
        // bm12
        // 
        this.m12.BackColor = Color.Transparent;
        this.m12.BorderStyle = BorderStyle.FixedSingle;
        this.m12.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m12.Location = new Point(95, 96);
        this.m12.Name = "m12";
        this.m12.Size = new Size(55, 14);
        this.m12.TabIndex = 17;
        this.m12.Text = "m12";
        this.m12.TextAlign = ContentAlignment.TopRight;

        // 
        // bm14
        // 
        this.m14.BackColor = Color.Honeydew;
        this.m14.BorderStyle = BorderStyle.FixedSingle;
        this.m14.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.m14.Location = new Point(169, 48);
        this.m14.Name = "m14";
        this.m14.Size = new Size(152, 17);
        this.m14.TabIndex = 18;
        this.m14.Text = "m14";

        // 
        // bm15
        // 
        this.m15.BackColor = Color.Transparent;
        this.m15.BorderStyle = BorderStyle.FixedSingle;
        this.m15.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m15.Location = new Point(169, 80);
        this.m15.Name = "m15";
        this.m15.Size = new Size(57, 14);
        this.m15.TabIndex = 19;
        this.m15.Text = "m15";

        // 
        // bm16
        // 
        this.m16.BackColor = Color.Transparent;
        this.m16.BorderStyle = BorderStyle.FixedSingle;
        this.m16.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m16.Location = new Point(232, 80);
        this.m16.Name = "m16";
        this.m16.Size = new Size(77, 14);
        this.m16.TabIndex = 20;
        this.m16.Text = "m16";
        this.m16.TextAlign = ContentAlignment.TopRight;

        // 
        // bm17
        // 
        this.m17.BackColor = Color.Transparent;
        this.m17.BorderStyle = BorderStyle.FixedSingle;
        this.m17.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m17.Location = new Point(169, 96);
        this.m17.Name = "m17";
        this.m17.Size = new Size(57, 14);
        this.m17.TabIndex = 21;
        this.m17.Text = "m17";

        // 
        // bm18
        // 
        this.m18.BackColor = Color.Transparent;
        this.m18.BorderStyle = BorderStyle.FixedSingle;
        this.m18.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m18.Location = new Point(232, 96);
        this.m18.Name = "m18";
        this.m18.Size = new Size(77, 14);
        this.m18.TabIndex = 22;
        this.m18.Text = "m18";
        this.m18.TextAlign = ContentAlignment.TopRight;

        // 
        // bm19
        // 
        this.m19.BackColor = Color.Honeydew;
        this.m19.BorderStyle = BorderStyle.FixedSingle;
        this.m19.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.m19.Location = new Point(8, 120);
        this.m19.Name = "m19";
        this.m19.Size = new Size(313, 17);
        this.m19.TabIndex = 23;
        this.m19.Text = "m19";

        // 
        // M20
        // 
        this.m20.BackColor = Color.Transparent;
        this.m20.BorderStyle = BorderStyle.FixedSingle;
        this.m20.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m20.Location = new Point(24, 143);
        this.m20.Name = "m20";
        this.m20.Size = new Size(139, 14);
        this.m20.TabIndex = 24;
        this.m20.Text = "m20";

        // 
        // M21
        // 
        this.m21.BackColor = Color.Transparent;
        this.m21.BorderStyle = BorderStyle.FixedSingle;
        this.m21.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m21.Location = new Point(169, 143);
        this.m21.Name = "m21";
        this.m21.Size = new Size(131, 14);
        this.m21.TabIndex = 25;
        this.m21.Text = "m21";
        this.m21.TextAlign = ContentAlignment.TopRight;

        // 
        // pbLongTask
        // 
        this.pbLongTask.Location = new Point(8, 163);
        this.pbLongTask.Name = "pbLongTask";
        this.pbLongTask.Size = new Size(264, 17);
        this.pbLongTask.TabIndex = 26;

        // 
        // M22
        // 
        this.m22.BackColor = Color.Transparent;
        this.m22.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m22.Location = new Point(278, 166);
        this.m22.Name = "m22";
        this.m22.Size = new Size(49, 14);
        this.m22.TabIndex = 27;
        this.m22.Text = "m22";
        this.m22.TextAlign = ContentAlignment.TopRight;

        // 
        // TrayMenu
        // 
        this.trayMenu.MenuItems.AddRange(new MenuItem[] { this.menuItemRestore, this.menuItemStop });

        // 
        // MenuItemRestore
        // 
        this.menuItemRestore.Index = 0;
        this.menuItemRestore.Text = "&Restore";
        this.menuItemRestore.Click += this.RestoreMenuItem_Click;

        // 
        // MenuITemStop
        // 
        this.menuItemStop.Index = 1;
        this.menuItemStop.Text = "&Stop Process";
        this.menuItemStop.Click += this.StopMenuItem_Click;

        // 
        // ProgressTimer
        // 
        this.progressTimer.Interval = 1000;
        this.progressTimer.Tick += this.MainTimer_Tick;

        // 
        // FinishTimer
        // 
        this.finishTimer.Tick += this.FinishTimer_Tick;

        // 
        // C48
        // 
        this.m48.Cursor = Cursors.Hand;
        this.m48.FlatStyle = FlatStyle.System;
        this.m48.Location = new Point(8, 216);
        this.m48.Name = "m48";
        this.m48.Size = new Size(120, 23);
        this.m48.TabIndex = 34;
        this.m48.Text = "m48";
        this.m48.Click += this.PreviewButton_Click;

        // 
        // PauseButton
        // 
        this.pauseButton.Cursor = Cursors.Hand;
        this.pauseButton.FlatStyle = FlatStyle.System;
        this.pauseButton.Location = new Point(201, 216);
        this.pauseButton.Name = "pauseButton";
        this.pauseButton.Size = new Size(120, 23);
        this.pauseButton.TabIndex = 35;
        this.pauseButton.Text = "m49";
        this.pauseButton.Click += this.PauseButton_Click;

        // 
        // C50
        // 
        this.m50.Cursor = Cursors.Hand;
        this.m50.FlatStyle = FlatStyle.System;
        this.m50.Location = new Point(201, 241);
        this.m50.Name = "m50";
        this.m50.Size = new Size(120, 23);
        this.m50.TabIndex = 36;
        this.m50.Text = "m50";
        this.m50.Click += this.StopButton_Click;

        // 
        // AutoShutdownCheckBox
        // 
        this.autoShutdownCheckBox.FlatStyle = FlatStyle.System;
        this.autoShutdownCheckBox.Location = new Point(8, 186);
        this.autoShutdownCheckBox.Name = "autoShutdownCheckBox";
        this.autoShutdownCheckBox.Size = new Size(313, 24);
        this.autoShutdownCheckBox.TabIndex = 37;
        this.autoShutdownCheckBox.Text = "cb1";
        this.autoShutdownCheckBox.CheckedChanged += this.AutoShutdown_CheckedChanged;

        // 
        // C55
        // 
        this.c55.Cursor = Cursors.Hand;
        this.c55.FlatStyle = FlatStyle.System;
        this.c55.Location = new Point(8, 241);
        this.c55.Name = "c55";
        this.c55.Size = new Size(120, 23);
        this.c55.TabIndex = 38;
        this.c55.Text = "m48";
        this.c55.Click += this.TrayButton_Click;

        // 
        // frmMain
        // 
        this.BackColor = SystemColors.GradientInactiveCaption;
        this.ClientSize = new Size(337, 278);
        this.Controls.Add(this.c55);
        this.Controls.Add(this.autoShutdownCheckBox);
        this.Controls.Add(this.m50);
        this.Controls.Add(this.pauseButton);
        this.Controls.Add(this.m48);
        this.Controls.Add(this.m22);
        this.Controls.Add(this.pbLongTask);
        this.Controls.Add(this.m21);
        this.Controls.Add(this.m20);
        this.Controls.Add(this.m19);
        this.Controls.Add(this.m18);
        this.Controls.Add(this.m17);
        this.Controls.Add(this.m16);
        this.Controls.Add(this.m15);
        this.Controls.Add(this.m14);
        this.Controls.Add(this.m12);
        this.Controls.Add(this.m10);
        this.Controls.Add(this.ml9);
        this.Controls.Add(this.ml7);
        this.Controls.Add(this.ml5);
        this.Controls.Add(this.ml3);
        this.Controls.Add(this.ml1);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.Name = "frmMain";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Simple Encode";
        this.Closing += this.ProgressForm_Closing;
        this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// This handles clicks on the table's light labels, and clears them.
    /// </summary>
    private void ReInitLabels() {
        this.m10.Text = string.Empty;
        // Only the value fields are cleared here; the captions in ml5, m14, m19, ml7 and similar
        // labels come from LocalizeText and are kept.
        this.m12.Text = string.Empty;
        this.m16.Text = string.Empty;
        this.m18.Text = string.Empty;
        this.m21.Text = string.Empty;
        this.m22.Text = string.Empty;
        this.pbLongTask.Minimum = 0;
        this.pbLongTask.Maximum = 100;
        // Values written to the bar later must stay within this 0..100 range, or the ProgressBar
        // throws.
        this.pbLongTask.Value = 0;
        this.ml1.Text = string.Empty;
        this.ml3.Text = string.Empty;
    }

    /// <summary>
    /// This subroutine minimizes the Encore GUI window to the system tray.
    /// </summary>
    public void HideToTray() {
        this.trayIcon.Visible = true;
        // The tray icon is shown only while the window is hidden, and ShowFromTray hides it again,
        // so exactly one of the two is visible.
        this.trayIcon.Text = MainForm4.Translate(1113);
        this.ShowInTaskbar = false;
        this.Visible = false;
    }

    /// <summary>
    /// This subroutine restores us from the tray.
    /// </summary>
    public void ShowFromTray() {
        this.Visible = true;
        this.trayIcon.Visible = false;
        this.ShowInTaskbar = true;
    }

    /// <summary>
    /// This closes the window.
    /// </summary>
    /// <param name="sender">Unknown/unused.</param>
    /// <param name="e">Cancellable</param>
    private void ProgressForm_Closing(object sender, CancelEventArgs e) {
        // While a job is running, every close request is refused. CompleteExitWindow and
        // AbortExitWindow clear isBusy right before calling Close so their close goes through.
        if (this.isBusy) {
            e.Cancel = true;
            return;
        }
        e.Cancel = false;
    }
    public bool ConfirmExit() {
        // No returns false and leaves the job running. Abort also sets isFinished, and any other
        // answer returns true.
        ErrorReporter.Buttons = MessageChoice.YesNoAbort;
        ErrorReporter.Prompt = MainForm4.Translate(1126);

        MessageChoice answer = ErrorReporter.Ask(this);

        if (answer == MessageChoice.No) {
            {
                return false;
            }
        }

        if (answer == MessageChoice.Abort) {
            {
                this.isFinished = true;
            }
            return true;
        }

        return true;
    }

    /// <summary>
    /// This is a generalized method to finish a NeoEncoder project.
    /// </summary>
    /// <param name="FromCancel">Unused.</param>
    private void CompleteExitWindow(bool FromCancel) {
        // We must agressively disable controls, due issues which otherwise turn into lockups, where the user returns to the our window, with enabled/visible controls.
        // This is a common thread-based abort issue.  They WILL be enabled "on the fly" by the event handler.
        this.m50.Enabled = false;
        // Update repaints each button at once, so the disabled state shows before DoEvents and
        // Close.
        this.m50.Update();
        this.pauseButton.Enabled = false;
        this.pauseButton.Update();
        this.m48.Enabled = false;
        this.m48.Update();
        this.c55.Enabled = false;
        this.c55.Update();
        Application.DoEvents();

        // These steps become unneccessary when our window closes...
        this.trayIcon.Visible = false;

        // so we can close finally.
        this.isBusy = false;
        this.Close();
    }

    /// <summary>
    ///  This is a generalized method to finish a NeoEncoder project - but we can only use generic windows methods, because we "CLOSE" it...
    /// </summary>
    private void AbortExitWindow() {
        // We must agressively disable controls, due issues which otherwise turn into lockups, where the user returns to the our window, with enabled/visible controls.
        // This is a common thread-based abort issue.  They WILL be enabled "on the fly" by the event handler.
        this.m50.Enabled = false;
        this.m50.Update();
        this.pauseButton.Enabled = false;
        this.pauseButton.Update();
        this.m48.Enabled = false;
        this.m48.Update();
        this.c55.Enabled = false;
        this.c55.Update();
        Application.DoEvents();

        // These steps become unneccessary when our window closes...
        this.trayIcon.Visible = false;
        // This has to run before isBusy is cleared below; once isBusy is false the session would
        // never be aborted.
        if (this.isBusy) {
            MainForm4.Sessions.Abort();
        }

        // so we can close finally.
        this.isBusy = false;
        this.Close();
    }

    /// <summary>
    /// This subroutine is the primary cancellation method,
    /// </summary>
    private void Cancel() {
        this.HideToTray();
        // If isBusy is still set, ProgressForm_Closing cancels this Close, and the form just stays
        // hidden in the tray.
        this.Close();
    }

    private void RestoreMenuItem_Click(object sender, EventArgs e) {
        this.ShowFromTray();
    }

    private void StopMenuItem_Click(object sender, EventArgs e) {
        if (!this.ConfirmExit()) {
            return;
        }
        this.AbortExitWindow();
    }

    private void StopButton_Click(object sender, EventArgs e) {
        if (!this.ConfirmExit()) {
            return;
        }
        this.AbortExitWindow();
    }

    public void LocalizeText() {
        // Empty status lines tell MainTimer_Tick to fill them in again from the cache on its next
        // tick.
        this.statusTextLine1 = string.Empty;
        this.statusTextLine2 = string.Empty;

        // Text State
        this.ml5.Text = MainForm4.Translate(1101);
        this.m14.Text = MainForm4.Translate(1102);
        this.m19.Text = MainForm4.Translate(1103);
        this.autoShutdownCheckBox.Text = MainForm4.Translate(1105);
        this.m48.Text = MainForm4.Translate(10009);
        this.pauseButton.Text = MainForm4.Translate(10007);
        this.m50.Text = MainForm4.Translate(10008);
        this.c55.Text = MainForm4.Translate(10034);
        this.ml7.Text = MainForm4.Translate(1108);
        this.ml9.Text = MainForm4.Translate(1109);
        this.m15.Text = MainForm4.Translate(1110);
        this.m17.Text = MainForm4.Translate(1111);
        this.m20.Text = MainForm4.Translate(1112);
        this.trayIcon.Icon = this.Icon;
        this.menuItemRestore.Text = MainForm4.Translate(1121);
        this.menuItemStop.Text = MainForm4.Translate(1122);
        this.trayIcon.ContextMenu = this.trayMenu;
        // Assigning Checked raises AutoShutdown_CheckedChanged when the value changes, which
        // writes the same setting back.
        this.autoShutdownCheckBox.Checked = MainForm4.Saves.GetAutoShutdown();
        // From here on the form refuses to close until one of the exit methods clears this flag.
        this.isBusy = true;
        this.ReInitLabels();
    }

    /// <summary>
    /// This is the main entry point for GUI and GUIless encoders.
    /// </summary>
    /// <param name="codecname">Codec Name</param>
    /// <param name="sourcesize">Source Size</param>
    /// <param name="jobfile">Job File</param>
    /// <param name="codecoptions">Codec Options</param>
    /// <param name="tofile">Output Filename</param>
    /// <param name="overwrite">Overwrite OK</param>
    /// <param name="guiYes">Try to display a GUI if true.</param>
    public void BeginJob(string codecname, long sourcesize, string jobfile, string codecoptions, string tofile, bool overwrite, bool guiYes) {
        this.ReInitLabels();
        this.isBusy = true;

        this.codecName = codecname;
        this.sourceSize = sourcesize;
        this.jobFile = jobfile;
        // Directory slots 2 to 5 are the same ones ReleasePopup removes, so the two index lists
        // must stay in step.
        string outjobname = MainForm4.WorkFolders.AssureInstancedDirectory(2);
        string outdir = MainForm4.WorkFolders.AssureInstancedDirectory(3);
        string outcache = MainForm4.WorkFolders.AssureInstancedDirectory(4);
        string outdiscs = MainForm4.WorkFolders.AssureInstancedDirectory(5);

        // Cache everything in our children structure for later use if we have a Queue File.
        // The information is later built into child process command lines with our own methods.
        MainForm4.Sessions.Encoder.CacheClear();
        MainForm4.Sessions.Encoder.CacheUpdate(outjobname);
        MainForm4.Sessions.Encoder.CacheUpdate(outdir);
        MainForm4.Sessions.Encoder.CacheUpdate(outcache);
        MainForm4.Sessions.Encoder.CacheUpdate(outdiscs);
        MainForm4.Sessions.Encoder.CacheUpdate(Convert.ToString(sourcesize));

        if (guiYes) {
            MainForm4.Sessions.Encoder.CacheUpdate(flagYes);
        } else {
            MainForm4.Sessions.Encoder.CacheUpdate(flagNo);
        }

        MainForm4.Sessions.Encoder.CacheUpdate(codecname);
        MainForm4.Sessions.Encoder.CacheUpdate(codecoptions);
        MainForm4.Sessions.Encoder.CacheUpdate(tofile);

        if (overwrite) {
            MainForm4.Sessions.Encoder.CacheUpdate(flagYes);
        } else {
            MainForm4.Sessions.Encoder.CacheUpdate(flagNo);
        }

        // Initialize last bits.
        this.preview.RefreshTitle();
        this.isFinished = false;
        this.finishTimer.Enabled = true;
    }
    public void ReleasePopup() {
        MainForm4.WorkFolders.RemoveInstancedDirectory(2);
        MainForm4.WorkFolders.RemoveInstancedDirectory(3);
        MainForm4.WorkFolders.RemoveInstancedDirectory(4);
        MainForm4.WorkFolders.RemoveInstancedDirectory(5);
        this.preview.ApplyVisibility(false, 0, 0);

        // The preview is hidden before it is disposed. After this call, the preview must not be
        // opened again.
        this.preview.Dispose();
    }

    /// <summary>
    /// This is the main procedure for the GUI, and the MAIN timer event. This procedure handles the encoding process. This subroutine job is based off of a separate file, and obtains its information from our interface.
    /// </summary>
    private void MainTimer_Tick(object sender, EventArgs e) {
        // The timer is off for the whole tick, so a slow Refresh or Update cannot start a second
        // tick inside this one. It is switched back on at the end whatever happens.
        this.progressTimer.Enabled = false;

        try {
            MainForm4.Sessions.Encoder.Refresh();

            // keep track of the pass we're on.
            this.pass = Convert.ToInt32(MainForm4.Sessions.Encoder.CacheRead(0));
            this.m22.Text = string.Format("PASS {0}", this.pass);
            // This uses the same number as the PASS text. A value outside 0..100 throws, and the
            // empty catch then skips the remaining fields for this tick.
            this.pbLongTask.Value = this.pass;

            // Video Compression
            this.outputSizePercent = Convert.ToDouble(MainForm4.Sessions.Encoder.CacheRead(1)) / 100;
            this.m21.Text = string.Format("{0}%", this.outputSizePercent.ToString("f2"));

            // Current Encoding Instructions
            this.m10.Text = MainForm4.Sessions.Encoder.CacheRead(2);

            // Overall Progress
            this.percentDone = Convert.ToDouble(MainForm4.Sessions.Encoder.CacheRead(3)) / 100;
            this.m12.Text = string.Format("{0}%", this.percentDone.ToString("f2"));
            // A count that isn't a number throws here, and the byte labels plus the popup size keep
            // their earlier values.
            this.writtenBytes = Convert.ToInt64(MainForm4.Sessions.Encoder.CacheRead(4));
            this.m16.Text = TextUtil.FormatBytes(this.writtenBytes);
            this.totalBytes = Convert.ToInt64(MainForm4.Sessions.Encoder.CacheRead(5));
            this.m18.Text = TextUtil.FormatBytes(this.totalBytes);

            if (this.statusTextLine1 == string.Empty) {
                string status = MainForm4.Sessions.Encoder.CacheRead(9);

                string outputName = MainForm4.Sessions.Encoder.CacheRead(10);

                // Text State
                if (TextUtil.Mid(status, 1, 1) == "X") {
                    this.statusTextLine1 = MainForm4.Translate(1106);
                }
                if (TextUtil.Mid(status, 1, 1) == "W") {
                    this.statusTextLine1 = MainForm4.Translate(1107);
                }
                if (TextUtil.Mid(status, 1, 1) == "H") {
                    this.statusTextLine1 = TextUtil.Mid(status, 2) + " " + MainForm4.Translate(1123) + " ";
                }
                if (TextUtil.Mid(status, 1, 1) == "J") {
                    this.statusTextLine1 = TextUtil.Mid(status, 2) + " " + MainForm4.Translate(1124) + " ";
                }
                if (TextUtil.Mid(status, 1, 1) == "D") {
                    this.statusTextLine1 = TextUtil.Mid(status, 2) + " " + MainForm4.Translate(1125) + " ";
                }
                this.statusTextLine2 = outputName;
                this.ml1.Text = this.statusTextLine1;
                this.ml3.Text = this.statusTextLine2;
            }

            // Force the update of our window, similiarly to DoEvents
            this.Update();

            // Width and height are read last in the try block. A zero width keeps
            // PreviewButton_Click from opening the preview.
            this.popupWidth = Convert.ToInt32(MainForm4.Sessions.Encoder.CacheRead(7));
            this.popupHeight = Convert.ToInt32(MainForm4.Sessions.Encoder.CacheRead(8));
        } catch {
        }

        // and re-enable the timer
        this.progressTimer.Enabled = true;
    }

    /// <summary>
    /// This function handles becoming active again, after Encode Completion
    /// </summary>
    private void FinishTimer_Tick(object sender, EventArgs e) {
        this.finishTimer.Enabled = false;
        // progressTimer is turned on only around Encoder.Finish and turned off again before the window
        // closes, so no progress tick runs after CompleteExitWindow.
        this.progressTimer.Enabled = true;
        this.ml5.Update();
        this.m14.Update();
        this.m19.Update();
        this.autoShutdownCheckBox.Update();
        this.Update();
        Application.DoEvents();

        // Finish encode job
        MainForm4.Sessions.Encoder.Finish();

        // Disable our main timer
        this.progressTimer.Enabled = false;

        this.CompleteExitWindow(true);
    }

    /// <summary>
    /// This procedure handles the "Pause Process" Encoder Button
    /// </summary>
    private void PauseButton_Click(object sender, EventArgs e) {
        // progressTimer.Enabled doubles as the running or paused state. Each branch calls TogglePause
        // exactly once, so the button text and the encoder stay matched only if they started out
        // matched.
        if (this.progressTimer.Enabled) {
            {
                this.progressTimer.Enabled = false;
                this.pauseButton.Text = MainForm4.Translate(10011);
                this.pauseButton.Update();
                Application.DoEvents();
                MainForm4.Sessions.Encoder.TogglePause();
            }
        } else {
            this.progressTimer.Enabled = true;
            this.pauseButton.Text = MainForm4.Translate(10010);
            this.pauseButton.Update();
            Application.DoEvents();
            MainForm4.Sessions.Encoder.TogglePause();
        }
        Application.DoEvents();
    }

    /// <summary>
    /// This raises Encore's special window, which has some special tools.
    /// </summary>
    private void PreviewButton_Click(object sender, EventArgs e) {
        // The size is still zero until a progress tick has read it, so clicks before then do
        // nothing. Later clicks toggle the preview on and off.
        if (this.popupWidth == 0) {
            return;
        }
        this.preview.ApplyVisibility(!this.preview.Visible, this.popupWidth, this.popupHeight);
    }

    /// <summary>
    /// This handles the auto-shutdown option... when it changes, the setting is stored.
    /// </summary>
    private void AutoShutdown_CheckedChanged(object sender, EventArgs e) {
        MainForm4.Saves.SetAutoShutdown(this.autoShutdownCheckBox.Checked);
    }

    /// <summary>
    /// This handles the tray button.
    /// </summary>
    /// <param name="sender">Unknown/unused.</param>
    /// <param name="e">Common eventarg</param>
    private void TrayButton_Click(object sender, EventArgs e) {
        this.HideToTray();
    }

    /// <summary>
    /// This subroutine handles the auto-shutdown option and returns a boolean.
    /// </summary>
    public bool IsOptionChecked() {
        // Reads the live checkbox, so the result matches what SetAutoShutdown last stored unless
        // the saved setting was changed somewhere else.
        return this.autoShutdownCheckBox.Checked;
    }
}
