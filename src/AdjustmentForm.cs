/*
 * A fixed-size dialog that shows a frame from MainForm4.Sessions.Preview in a panel, with a red
 * rectangle inset by four margins. Eight buttons nudge the margins by step, and a scroll bar moves
 * the preview position. The caller runs LoadParameters, then AppendFile for each file, then
 * WriteReport, which builds the preview lines, sizes the scroll mapping, binds the preview to the
 * panel and starts a refresh. After the form closes, the caller reads the public margin fields and
 * confirmed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class AdjustmentForm : System.Windows.Forms.Form
{
    #region Variables declaration area
    /// <summary>
    /// Owns refreshTimer, which is created with this container, so disposing components also
    /// disposes the timer.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel previewPanel;
    private System.Windows.Forms.Timer refreshTimer;
    private System.Windows.Forms.HScrollBar positionScrollBar;
    private System.Windows.Forms.Label topLabel;
    private System.Windows.Forms.Label bottomLabel;
    private System.Windows.Forms.Label leftLabel;
    private System.Windows.Forms.Label rightLabel;
    private System.Windows.Forms.Label positionLabel;
    private System.Windows.Forms.Button topDecreaseButton;
    private System.Windows.Forms.Button topIncreaseButton;
    private System.Windows.Forms.Button leftDecreaseButton;
    private System.Windows.Forms.Button leftIncreaseButton;
    private System.Windows.Forms.Button rightIncreaseButton;
    private System.Windows.Forms.Button rightDecreaseButton;
    private System.Windows.Forms.Button bottomDecreaseButton;
    private System.Windows.Forms.Button bottomIncreaseButton;
    private System.Windows.Forms.Button confirmButton;
    /// <summary>
    /// File paths added through AppendFile. LoadParameters empties it, and WriteReport lists and
    /// sizes the entries in insertion order.
    /// </summary>
    private CellList files = new CellList();
    public int recordIndex;
    public int topMargin;
    public int bottomMargin;
    public int leftMargin;
    public int rightMargin;
    public int pitch;
    public int kind;
    /// <summary>
    /// The amount each margin button click adds or subtracts. LoadParameters sets it to 2 or 8.
    /// </summary>
    public int step;
    public int offset;
    private string sourceName;
    /// <summary>
    /// Set by WriteReport and used to scale the 0..10000 scroll range. In scale mode 1 it is total
    /// bytes / 2048, truncated, plus 1000 (4096000 bytes gives 3000); otherwise it is the raw byte
    /// total.
    /// </summary>
    private double totalLength;
    /// <summary>
    /// LoadParameters sets it to false and only ConfirmButton_Click sets it to true, so closing the
    /// form any other way leaves it false.
    /// </summary>
    public bool confirmed;
    public int scaleMode;
    public int firstPosition;
    public System.Drawing.SolidBrush whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
    public System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();
    /// <summary>
    /// The brush and pen belong to the form and are disposed in Dispose; redPen draws the margin
    /// rectangle in PreviewPanel_Paint.
    /// </summary>
    public System.Drawing.Pen redPen = new System.Drawing.Pen(System.Drawing.Color.Red);
    #endregion
    #region Constructor
    public AdjustmentForm()
    {
        InitializeComponent();
        FormPainter.ApplyTheme(this);
        // This has to follow InitializeComponent, because confirmButton only exists after it and
        // its designer text is overwritten here.
        RefreshConfirmText();
    }
    #endregion
    #region Dispose 
    /// <summary>
    /// When disposing is true, this releases the container (and with it the timer) plus the two GDI
    /// objects that the form created itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        if (disposing)
        {
            whiteBrush.Dispose();
            redPen.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion
    #region Windows Form Designer
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustmentForm));
        previewPanel = new System.Windows.Forms.Panel();
        positionScrollBar = new System.Windows.Forms.HScrollBar();
        refreshTimer = new System.Windows.Forms.Timer(components);
        positionLabel = new System.Windows.Forms.Label();
        topLabel = new System.Windows.Forms.Label();
        bottomLabel = new System.Windows.Forms.Label();
        leftLabel = new System.Windows.Forms.Label();
        rightLabel = new System.Windows.Forms.Label();
        topDecreaseButton = new System.Windows.Forms.Button();
        topIncreaseButton = new System.Windows.Forms.Button();
        leftDecreaseButton = new System.Windows.Forms.Button();
        leftIncreaseButton = new System.Windows.Forms.Button();
        rightIncreaseButton = new System.Windows.Forms.Button();
        rightDecreaseButton = new System.Windows.Forms.Button();
        bottomDecreaseButton = new System.Windows.Forms.Button();
        bottomIncreaseButton = new System.Windows.Forms.Button();
        confirmButton = new System.Windows.Forms.Button();
        SuspendLayout();
        previewPanel.Location = new System.Drawing.Point(176, 16);
        previewPanel.Name = (StringResolver.Resolve(963741051));
        previewPanel.Size = new System.Drawing.Size(720, 576);
        previewPanel.TabIndex = 0;
        previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PreviewPanel_Paint);
        positionScrollBar.Cursor = (System.Windows.Forms.Cursors.Hand);
        positionScrollBar.Location = new System.Drawing.Point(16, 608);
        positionScrollBar.Name = (StringResolver.Resolve(963741032));
        positionScrollBar.Size = new System.Drawing.Size(880, 17);
        positionScrollBar.TabIndex = 11;
        positionScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PositionScrollBar_Scroll);
        refreshTimer.Interval = 1000;
        refreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
        positionLabel.BackColor = (System.Drawing.Color.Transparent);
        positionLabel.BorderStyle = (System.Windows.Forms.BorderStyle.FixedSingle);
        positionLabel.Font = (new System.Drawing.Font((StringResolver.Resolve(963740936)), 8.25F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        positionLabel.ForeColor = (System.Drawing.Color.Red);
        positionLabel.Location = new System.Drawing.Point(16, 264);
        positionLabel.Name = (StringResolver.Resolve(963740956));
        positionLabel.Size = new System.Drawing.Size(144, 23);
        positionLabel.TabIndex = 12;
        positionLabel.Text = (StringResolver.Resolve(963743848));
        positionLabel.TextAlign = (System.Drawing.ContentAlignment.MiddleCenter);
        topLabel.BackColor = (System.Drawing.Color.Transparent);
        topLabel.Font = (new System.Drawing.Font((StringResolver.Resolve(963740936)), 8.25F, ((System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        topLabel.ForeColor = (System.Drawing.Color.Red);
        topLabel.Location = new System.Drawing.Point(67, 112);
        topLabel.Name = (StringResolver.Resolve(963758856));
        topLabel.Size = new System.Drawing.Size(47, 13);
        topLabel.TabIndex = 18;
        topLabel.Text = (StringResolver.Resolve(963743753));
        topLabel.TextAlign = (System.Drawing.ContentAlignment.MiddleCenter);
        bottomLabel.BackColor = (System.Drawing.Color.Transparent);
        bottomLabel.Font = (new System.Drawing.Font((StringResolver.Resolve(963740936)), 8.25F, ((System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        bottomLabel.ForeColor = (System.Drawing.Color.Red);
        bottomLabel.Location = new System.Drawing.Point(69, 224);
        bottomLabel.Name = (StringResolver.Resolve(963758873));
        bottomLabel.Size = new System.Drawing.Size(47, 13);
        bottomLabel.TabIndex = 19;
        bottomLabel.Text = (StringResolver.Resolve(963743787));
        bottomLabel.TextAlign = (System.Drawing.ContentAlignment.MiddleCenter);
        leftLabel.BackColor = (System.Drawing.Color.Transparent);
        leftLabel.Font = (new System.Drawing.Font((StringResolver.Resolve(963740936)), 8.25F, ((System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        leftLabel.ForeColor = (System.Drawing.Color.Red);
        leftLabel.Location = new System.Drawing.Point(16, 160);
        leftLabel.Name = (StringResolver.Resolve(963758955));
        leftLabel.Size = new System.Drawing.Size(47, 13);
        leftLabel.TabIndex = 20;
        leftLabel.Text = (StringResolver.Resolve(963744202));
        leftLabel.TextAlign = (System.Drawing.ContentAlignment.MiddleCenter);
        rightLabel.BackColor = (System.Drawing.Color.Transparent);
        rightLabel.Font = (new System.Drawing.Font((StringResolver.Resolve(963740936)), 8.25F, ((System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        rightLabel.ForeColor = (System.Drawing.Color.Red);
        rightLabel.Location = new System.Drawing.Point(112, 160);
        rightLabel.Name = (StringResolver.Resolve(963758971));
        rightLabel.Size = new System.Drawing.Size(47, 13);
        rightLabel.TabIndex = 21;
        rightLabel.Text = (StringResolver.Resolve(963744233));
        rightLabel.TextAlign = (System.Drawing.ContentAlignment.MiddleCenter);
        topDecreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        topDecreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        topDecreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        topDecreaseButton.Location = new System.Drawing.Point(56, 72);
        topDecreaseButton.Name = (StringResolver.Resolve(963758922));
        topDecreaseButton.Size = new System.Drawing.Size(32, 32);
        topDecreaseButton.TabIndex = 23;
        topDecreaseButton.Text = (StringResolver.Resolve(963759238));
        topDecreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        topIncreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        topIncreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        topIncreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        topIncreaseButton.Location = new System.Drawing.Point(88, 72);
        topIncreaseButton.Name = (StringResolver.Resolve(963759020));
        topIncreaseButton.Size = new System.Drawing.Size(32, 32);
        topIncreaseButton.TabIndex = 24;
        topIncreaseButton.Text = (StringResolver.Resolve(963741008));
        topIncreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        leftDecreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        leftDecreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        leftDecreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        leftDecreaseButton.Location = new System.Drawing.Point(8, 128);
        leftDecreaseButton.Name = (StringResolver.Resolve(963759031));
        leftDecreaseButton.Size = new System.Drawing.Size(32, 32);
        leftDecreaseButton.TabIndex = 25;
        leftDecreaseButton.Text = (StringResolver.Resolve(963759238));
        leftDecreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        leftIncreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        leftIncreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        leftIncreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        leftIncreaseButton.Location = new System.Drawing.Point(40, 128);
        leftIncreaseButton.Name = (StringResolver.Resolve(963759000));
        leftIncreaseButton.Size = new System.Drawing.Size(32, 32);
        leftIncreaseButton.TabIndex = 26;
        leftIncreaseButton.Text = (StringResolver.Resolve(963741008));
        leftIncreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        rightIncreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        rightIncreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        rightIncreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        rightIncreaseButton.Location = new System.Drawing.Point(104, 128);
        rightIncreaseButton.Name = (StringResolver.Resolve(963759074));
        rightIncreaseButton.Size = new System.Drawing.Size(32, 32);
        rightIncreaseButton.TabIndex = 27;
        rightIncreaseButton.Text = (StringResolver.Resolve(963759238));
        rightIncreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        rightDecreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        rightDecreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        rightDecreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        rightDecreaseButton.Location = new System.Drawing.Point(136, 128);
        rightDecreaseButton.Name = (StringResolver.Resolve(963759046));
        rightDecreaseButton.Size = new System.Drawing.Size(32, 32);
        rightDecreaseButton.TabIndex = 28;
        rightDecreaseButton.Text = (StringResolver.Resolve(963741008));
        rightDecreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        bottomDecreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        bottomDecreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        bottomDecreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        bottomDecreaseButton.Location = new System.Drawing.Point(56, 184);
        bottomDecreaseButton.Name = (StringResolver.Resolve(963758635));
        bottomDecreaseButton.Size = new System.Drawing.Size(32, 32);
        bottomDecreaseButton.TabIndex = 29;
        bottomDecreaseButton.Text = (StringResolver.Resolve(963759238));
        bottomDecreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        bottomIncreaseButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        bottomIncreaseButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        bottomIncreaseButton.Font = (new System.Drawing.Font((StringResolver.Resolve(963747660)), 12F, ((System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit.Point)), ((byte)(0))));
        bottomIncreaseButton.Location = new System.Drawing.Point(88, 184);
        bottomIncreaseButton.Name = (StringResolver.Resolve(963758604));
        bottomIncreaseButton.Size = new System.Drawing.Size(32, 32);
        bottomIncreaseButton.TabIndex = 30;
        bottomIncreaseButton.Text = (StringResolver.Resolve(963741008));
        bottomIncreaseButton.Click += new System.EventHandler(this.MarginButton_Click);
        confirmButton.Cursor = (System.Windows.Forms.Cursors.Hand);
        confirmButton.FlatStyle = (System.Windows.Forms.FlatStyle.System);
        confirmButton.Location = new System.Drawing.Point(16, 320);
        confirmButton.Name = (StringResolver.Resolve(963747827));
        confirmButton.Size = new System.Drawing.Size(144, 23);
        confirmButton.TabIndex = 31;
        confirmButton.Text = (StringResolver.Resolve(963747056));
        confirmButton.Click += new System.EventHandler(this.ConfirmButton_Click);
        BackColor = (System.Drawing.SystemColors.GradientInactiveCaption);
        this.ClientSize = new System.Drawing.Size(904, 640);
        Controls.Add(confirmButton);
        Controls.Add(bottomIncreaseButton);
        Controls.Add(bottomDecreaseButton);
        Controls.Add(rightDecreaseButton);
        Controls.Add(rightIncreaseButton);
        Controls.Add(leftIncreaseButton);
        Controls.Add(leftDecreaseButton);
        Controls.Add(topIncreaseButton);
        Controls.Add(topDecreaseButton);
        Controls.Add(rightLabel);
        Controls.Add(leftLabel);
        Controls.Add(bottomLabel);
        Controls.Add(topLabel);
        Controls.Add(positionLabel);
        Controls.Add(positionScrollBar);
        Controls.Add(previewPanel);
        this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle.FixedSingle);
        Icon = ((System.Drawing.Icon)(resources.GetObject((StringResolver.Resolve(963747594)))));
        MaximizeBox = false;
        Name = (StringResolver.Resolve(963758614));
        this.StartPosition = (System.Windows.Forms.FormStartPosition.CenterScreen);
        Text = (StringResolver.Resolve(963747683));
        ResumeLayout(false);

    }
    #endregion
    #region Supporting functions
    public void RefreshConfirmText()
    {
        // Replaces the designer text with translated string 10018. It is public, so it can be
        // re-run outside the constructor.
        confirmButton.Text = MainForm4.Translate(10018);
    }

    /// <summary>
    /// The first call in the setup sequence. It clears confirmed so an earlier confirmation does
    /// not carry over, empties the file list so following AppendFile calls start fresh, and
    /// refreshes the labels. It does not touch the preview; WriteReport starts that.
    /// </summary>
    public void LoadParameters(int index, int top, int bottom, int left, int right, string name, int pitchValue, int kindValue, int offsetValue, int scale)
    {
        confirmed = false;
        recordIndex = index;
        topMargin = top;
        bottomMargin = bottom;
        leftMargin = left;
        rightMargin = right;
        sourceName = name;
        pitch = pitchValue;
        kind = kindValue;
        offset = offsetValue;
        scaleMode = scale;
        // Margins move in steps of 2 when kind matches Sessions.FineStepKind, otherwise in steps of 8.
        if (kind == MainForm4.Sessions.FineStepKind)
        {
            step = 2;
        }
        else
        {
            step = 8;
        }
        files.Clear();
        ShowValues();
    }
    /// <summary>
    /// Copies the four margins into their labels. It runs after LoadParameters and after every
    /// margin click.
    /// </summary>
    public void ShowValues()
    {
        topLabel.Text = System.Convert.ToString(topMargin);
        bottomLabel.Text = System.Convert.ToString(bottomMargin);
        leftLabel.Text = System.Convert.ToString(leftMargin);
        rightLabel.Text = System.Convert.ToString(rightMargin);
    }

    /// <summary>
    /// Call this between LoadParameters and WriteReport. The order of calls becomes the index used
    /// in the report lines.
    /// </summary>
    public void AppendFile(string file)
    {
        files.Add(file);
    }

    /// <summary>
    /// Last step of the setup. It rebuilds the Preview lines from the loaded values and files,
    /// computes totalLength, binds the preview to the panel, seeks to the first position, resets
    /// the scroll bar and starts the one-shot refresh timer.
    /// </summary>
    public void WriteReport()
    {
        // Flushes sessions before the Preview lines are cleared and rewritten.
        MainForm4.FlushSessions();
        MainForm4.Sessions.Preview.Clear();
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963741076), recordIndex));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963741162), topMargin));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963741172), bottomMargin));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963741123), leftMargin));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740716), rightMargin));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740728), sourceName));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740678), pitch));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740781), offset));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740798), 0));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740750), 0));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740761), MainForm4.Sessions.aix));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740842), MainForm4.Sessions.aiy));
        MainForm4.Sessions.Preview.AddLine(StringResolver.Resolve(963758689));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740803), files.GetCount()));
        MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740908), scaleMode));
        // Sums TextUtil.GetFileSize over every appended file; with no files the total stays 0.
        double total = 0;
        for (int index = 0; index < files.GetCount(); index++)
        {
            MainForm4.Sessions.Preview.AddLine(string.Format(StringResolver.Resolve(963740921), index, files.GetItem(index)));
            total += TextUtil.GetFileSize(files.GetItem(index));
        }
        if (scaleMode == 1)
        {
            totalLength = (int)(total / 2048) + 1000;
        }
        else
        {
            totalLength = total;
        }
        // Reading previewPanel.Handle creates the panel's window handle if it does not exist yet,
        // so the preview has a target before Seek.
        MainForm4.Sessions.Preview.SetWindow(this.previewPanel.Handle);
        // firstPosition is the origin that every scroll position is added to in
        // PositionScrollBar_Scroll.
        this.firstPosition = MainForm4.Sessions.Preview.GetFirstPosition();
        MainForm4.Sessions.Preview.Seek(this.firstPosition);
        positionScrollBar.Minimum = 0;
        // The scroll range is fixed at 0..10000 and is scaled to totalLength on scroll. A
        // LargeChange of 1 lets the user reach 10000 itself.
        positionScrollBar.LargeChange = 1;
        positionScrollBar.Maximum = 10000;
        positionScrollBar.Value = 0;
        positionLabel.Text = StringResolver.Resolve(963740872);
        // The timer fires once after 1000 ms; its tick handler turns it off again.
        refreshTimer.Enabled = true;
    }

    #endregion
    #region Events area

    /// <summary>
    /// One handler serves all eight buttons and tells them apart by comparing sender. Afterwards
    /// each margin is clamped at 0, with no upper bound: top 4 with step 8, decreased, gives -4 and
    /// then 0.
    /// </summary>
    void MarginButton_Click(object sender, System.EventArgs e)
    {
        if (sender == topDecreaseButton)
        {
            topMargin -= step;
        }
        if (sender == topIncreaseButton)
        {
            topMargin += step;
        }
        if (sender == bottomDecreaseButton)
        {
            bottomMargin -= step;
        }
        if (sender == bottomIncreaseButton)
        {
            bottomMargin += step;
        }
        if (sender == leftDecreaseButton)
        {
            leftMargin -= step;
        }
        if (sender == leftIncreaseButton)
        {
            leftMargin += step;
        }
        if (sender == rightIncreaseButton)
        {
            rightMargin += step;
        }
        if (sender == rightDecreaseButton)
        {
            rightMargin -= step;
        }
        if (topMargin < 0)
        {
            topMargin = 0;
        }
        if (bottomMargin < 0)
        {
            bottomMargin = 0;
        }
        if (leftMargin < 0)
        {
            leftMargin = 0;
        }
        if (rightMargin < 0)
        {
            rightMargin = 0;
        }
        ShowValues();
        previewPanel.Invalidate();
    }

    /// <summary>
    /// Disables itself first so it fires only once per WriteReport. Update and DoEvents let pending
    /// painting finish before the panel is invalidated, and the repaint then calls DrawFrame.
    /// </summary>
    void RefreshTimer_Tick(object sender, System.EventArgs e)
    {
        refreshTimer.Enabled = false;
        this.Update();
        System.Windows.Forms.Application.DoEvents();
        previewPanel.Invalidate();
    }

    /// <summary>
    /// Maps the scroll value onto 0..totalLength. With totalLength 3000, value 3333 gives exact
    /// 999.9; scale mode 1 truncates this to target 999, otherwise it stays 999.9. Preview then
    /// seeks to firstPosition + target. Because totalLength is a double, the product cannot
    /// overflow int.
    /// </summary>
    void PositionScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
    {
        int position = e.NewValue;
        double exact = position * totalLength / 10000;
        double target = 0;
        if (scaleMode == 1)
        {
            target = (int)exact;
        }
        else
        {
            target = exact;
        }
        MainForm4.Log.Log(string.Format(StringResolver.Resolve(963758669), exact, target, position, 1000, totalLength, position));
        // The label shows the untruncated exact value, not target.
        positionLabel.Text = string.Format(StringResolver.Resolve(963745011), exact.ToString(StringResolver.Resolve(963740890)));
        MainForm4.Sessions.Preview.Seek(firstPosition + target);
        if (scaleMode == 1)
        {
            // In scale mode 1, DrawFrame is called 20 times after each seek before the panel repaints.
            for (int index = 0; index < 20; index++)
            {
                MainForm4.Sessions.Preview.DrawFrame();
            }
        }
        previewPanel.Invalidate();
    }

    /// <summary>
    /// DrawFrame runs first so the rectangle is drawn over the frame. With the 720x576 panel and
    /// all margins at 8, the rectangle is (8, 8, 704, 560).
    /// </summary>
    void PreviewPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        MainForm4.Sessions.Preview.DrawFrame();
        e.Graphics.DrawRectangle(redPen, leftMargin, topMargin, previewPanel.Width - rightMargin - leftMargin, previewPanel.Height - bottomMargin - topMargin);
    }

    /// <summary>
    /// confirmed is set before Close, so a caller reading it once the form has closed sees true.
    /// </summary>
    void ConfirmButton_Click(object sender, System.EventArgs e)
    {
        this.confirmed = true;
        Close();
    }

    /// <summary>
    /// Asks Preview to repaint directly, without going through the panel's Paint handler.
    /// </summary>
    public void RefreshDisplay()
    {
        MainForm4.Sessions.Preview.Repaint();
    }
    #endregion
}
