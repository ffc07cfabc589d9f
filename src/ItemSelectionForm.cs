/*
 * Dialog that lists the jobs in MainForm4.Queue as tickable rows and runs them through
 * MainForm4.Sessions. Start hides the form and works through every ticked job that CanRun accepts.
 * Each job runs step 1, then one or two passes, then steps 2 and 3, then RemovePassLogs and
 * LogOutputSize, with sessions flushed before each pass. Delete removes the ticked jobs, and a
 * right-click menu runs only pass 1 or only pass 2 of the selected job. Every path that runs jobs
 * shows the form again and closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Dialog listing the queued jobs. List row i always stands for job number i + 1 in
/// MainForm4.Queue, which counts from 1.
/// </summary>
public sealed class ItemSelectionForm : System.Windows.Forms.Form
{
    System.ComponentModel.Container components;
    private System.Windows.Forms.CheckedListBox itemList;
    private System.Windows.Forms.Label headerLabel;
    /// <summary>
    /// Holds the two pass items. It is not assigned as the list's ContextMenu; ItemList_MouseDown
    /// shows it only under its own condition.
    /// </summary>
    private System.Windows.Forms.ContextMenu itemMenu;
    private System.Windows.Forms.MenuItem firstPassMenuItem;
    private System.Windows.Forms.MenuItem secondPassMenuItem;
    private System.Windows.Forms.Button deleteButton;
    private System.Windows.Forms.Button startButton;
    private System.Windows.Forms.Button checkAllButton;
    private System.Windows.Forms.Button uncheckAllButton;
    /// <summary>
    /// The translated texts replace the designer text, so they have to come after
    /// InitializeComponent. Session state is reset before the list is filled.
    /// </summary>
    public ItemSelectionForm()
    {
        InitializeComponent();
        FormPainter.ApplyTheme(this);
        startButton.Text = MainForm4.Translate(10027);
        deleteButton.Text = MainForm4.Translate(10028);
        checkAllButton.Text = MainForm4.Translate(10029);
        uncheckAllButton.Text = MainForm4.Translate(10030);
        headerLabel.Text = MainForm4.Translate(2001);
        firstPassMenuItem.Text = MainForm4.Translate(2003);
        secondPassMenuItem.Text = MainForm4.Translate(2004);
        MainForm4.Sessions.ResetState();
        RefreshList();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemSelectionForm));
        itemList = new System.Windows.Forms.CheckedListBox();
        headerLabel = new System.Windows.Forms.Label();
        itemMenu = new System.Windows.Forms.ContextMenu();
        firstPassMenuItem = new System.Windows.Forms.MenuItem();
        secondPassMenuItem = new System.Windows.Forms.MenuItem();
        deleteButton = new System.Windows.Forms.Button();
        startButton = new System.Windows.Forms.Button();
        checkAllButton = new System.Windows.Forms.Button();
        uncheckAllButton = new System.Windows.Forms.Button();
        SuspendLayout();
        itemList.CheckOnClick = true;
        itemList.Cursor = System.Windows.Forms.Cursors.Hand;
        itemList.HorizontalScrollbar = true;
        itemList.Location = new System.Drawing.Point(8, 40);
        itemList.Name = StringResolver.Resolve(963758761);
        itemList.Size = new System.Drawing.Size(328, 199);
        itemList.TabIndex = 11;
        itemList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ItemList_MouseDown);
        headerLabel.BackColor = System.Drawing.Color.Honeydew;
        headerLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        headerLabel.Location = new System.Drawing.Point(8, 8);
        headerLabel.Name = StringResolver.Resolve(963758773);
        headerLabel.Size = new System.Drawing.Size(470, 23);
        headerLabel.TabIndex = 12;
        headerLabel.Text = StringResolver.Resolve(963743787);
        itemMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { firstPassMenuItem, secondPassMenuItem });
        firstPassMenuItem.Index = 0;
        firstPassMenuItem.Text = string.Empty;
        firstPassMenuItem.Click += new System.EventHandler(this.FirstPassMenuItem_Click);
        secondPassMenuItem.Index = 1;
        secondPassMenuItem.Text = string.Empty;
        secondPassMenuItem.Click += new System.EventHandler(this.SecondPassMenuItem_Click);
        deleteButton.Cursor = System.Windows.Forms.Cursors.Hand;
        deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        deleteButton.Location = new System.Drawing.Point(352, 40);
        deleteButton.Name = StringResolver.Resolve(963762182);
        deleteButton.Size = new System.Drawing.Size(127, 23);
        deleteButton.TabIndex = 13;
        deleteButton.Text = StringResolver.Resolve(963747056);
        deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
        startButton.Cursor = System.Windows.Forms.Cursors.Hand;
        startButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        startButton.Location = new System.Drawing.Point(352, 248);
        startButton.Name = StringResolver.Resolve(963747827);
        startButton.Size = new System.Drawing.Size(127, 23);
        startButton.TabIndex = 14;
        startButton.Text = StringResolver.Resolve(963747025);
        startButton.Click += new System.EventHandler(this.StartButton_Click);
        checkAllButton.Cursor = System.Windows.Forms.Cursors.Hand;
        checkAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        checkAllButton.Location = new System.Drawing.Point(8, 248);
        checkAllButton.Name = StringResolver.Resolve(963747040);
        checkAllButton.Size = new System.Drawing.Size(127, 23);
        checkAllButton.TabIndex = 15;
        checkAllButton.Text = StringResolver.Resolve(963747636);
        checkAllButton.Click += new System.EventHandler(this.CheckAllButton_Click);
        uncheckAllButton.Cursor = System.Windows.Forms.Cursors.Hand;
        uncheckAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        uncheckAllButton.Location = new System.Drawing.Point(160, 248);
        uncheckAllButton.Name = StringResolver.Resolve(963747014);
        uncheckAllButton.Size = new System.Drawing.Size(127, 23);
        uncheckAllButton.TabIndex = 16;
        uncheckAllButton.Text = StringResolver.Resolve(963743731);
        uncheckAllButton.Click += new System.EventHandler(this.UncheckAllButton_Click);
        BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.ClientSize = new System.Drawing.Size(496, 286);
        Controls.Add(uncheckAllButton);
        Controls.Add(checkAllButton);
        Controls.Add(startButton);
        Controls.Add(deleteButton);
        Controls.Add(headerLabel);
        Controls.Add(itemList);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        Icon = (System.Drawing.Icon)resources.GetObject(StringResolver.Resolve(963747594));
        MaximizeBox = false;
        Name = StringResolver.Resolve(963758725);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = StringResolver.Resolve(963747683);
        ResumeLayout(false);

    }
    void StartButton_Click(object sender, System.EventArgs e)
    {
        // The form stays hidden while jobs run and is made visible again before Close on every
        // exit path below.
        this.Visible = false;
        // Relies on the list rows still matching GetCount() one to one; if the job count grew after
        // RefreshList, GetItemChecked would be asked for a row that does not exist.
        for (int count = MainForm4.Queue.GetCount(), index = 1; index <= count; index++)
        {
            // A job runs only when its row is ticked and CanRun accepts it.
            if (itemList.GetItemChecked(index - 1) && MainForm4.Queue.CanRun(index))
            {
                // Sessions are flushed before each job's step 1 and again before each pass.
                MainForm4.FlushSessions();
                // Jobs with GetPasses == 1 get a single pass (pass 1); all others get pass 1 followed by
                // pass 2.
                if (MainForm4.Queue.GetPasses(index) == 1)
                {
                    MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOutput(index));
                    MainForm4.FlushSessions();
                    if (!MainForm4.Sessions.RunPass(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOptions(index), MainForm4.Queue.GetOutput(index), MainForm4.Queue.GetCodecName(index), MainForm4.Queue.IsTwoPass(index)))
                    {
                        // A failed pass closes the dialog at once, so later jobs are not run and
                        // the NotifyWhenQueueDone() notification below is skipped.
                        this.Visible = true;
                        Close();
                        return;
                    }
                    if (MainForm4.Sessions.IsStopped)
                    {
                        // IsStopped set after a pass stops the whole queue, but unlike a failure it
                        // still falls through to the NotifyWhenQueueDone() check and notification.
                        break;
                    }
                    // Steps 2 and 3, RemovePassLogs and LogOutputSize run only after the last pass of the job
                    // succeeded.
                    MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 2, MainForm4.Queue.GetOutput(index));
                    MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 3, MainForm4.Queue.GetOutput(index));
                    MainForm4.Sessions.RemovePassLogs(MainForm4.Queue.GetSource(index), MainForm4.Queue.GetOutput(index));
                    MainForm4.Sessions.LogOutputSize(MainForm4.Queue.GetSource(index), MainForm4.Queue.GetOutput(index));
                }
                else
                {
                    MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOutput(index));
                    MainForm4.FlushSessions();
                    if (!MainForm4.Sessions.RunPass(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOptions(index), MainForm4.Queue.GetOutput(index), MainForm4.Queue.GetCodecName(index), MainForm4.Queue.IsTwoPass(index)))
                    {
                        this.Visible = true;
                        Close();
                        return;
                    }
                    if (MainForm4.Sessions.IsStopped)
                    {
                        break;
                    }
                    // Flushes again between pass 1 and pass 2. Pass 2 gets the same source,
                    // options, output and codec as pass 1.
                    MainForm4.FlushSessions();
                    if (!MainForm4.Sessions.RunPass(MainForm4.Queue.GetSource(index), 2, MainForm4.Queue.GetOptions(index), MainForm4.Queue.GetOutput(index), MainForm4.Queue.GetCodecName(index), MainForm4.Queue.IsTwoPass(index)))
                    {
                        this.Visible = true;
                        Close();
                        return;
                    }
                    if (MainForm4.Sessions.IsStopped)
                    {
                        break;
                    }
                    MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 2, MainForm4.Queue.GetOutput(index));
                    MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 3, MainForm4.Queue.GetOutput(index));
                    MainForm4.Sessions.RemovePassLogs(MainForm4.Queue.GetSource(index), MainForm4.Queue.GetOutput(index));
                    MainForm4.Sessions.LogOutputSize(MainForm4.Queue.GetSource(index), MainForm4.Queue.GetOutput(index));
                }
            }
        }
        // Reached when the loop ends or breaks on IsStopped, never after a failed pass.
        this.Visible = true;
        if (MainForm4.Saves.NotifyWhenQueueDone())
        {
            ActionNotifier.Notify(ActionKind.JobCompleted, true);
        }
        Close();
    }
    /// <summary>
    /// Rebuilds the rows from Queue. Every job starts ticked, so Start with no changes runs the
    /// whole queue.
    /// </summary>
    void RefreshList()
    {
        // Adding a row and ticking it at index - 1 straight away keeps row positions matched to
        // job numbers.
        itemList.Items.Clear();
        for (int index = 1; index <= MainForm4.Queue.GetCount(); index++)
        {
            string line = string.Format(StringResolver.Resolve(963758746), MainForm4.Queue.GetSourceName(index), MainForm4.Queue.GetTitle(index), MainForm4.Queue.GetOutputName(index));
            itemList.Items.Add(line);
            itemList.SetItemChecked(index - 1, true);
        }
        // All four buttons are enabled only when at least one row exists, so an empty queue cannot
        // be started or deleted from.
        if (itemList.Items.Count > 0)
        {
            startButton.Enabled = true;
            deleteButton.Enabled = true;
            checkAllButton.Enabled = true;
            uncheckAllButton.Enabled = true;
        }
        else
        {
            startButton.Enabled = false;
            deleteButton.Enabled = false;
            checkAllButton.Enabled = false;
            uncheckAllButton.Enabled = false;
        }
        // Update and DoEvents repaint the buttons immediately instead of waiting for the message
        // loop.
        startButton.Update();
        deleteButton.Update();
        checkAllButton.Update();
        uncheckAllButton.Update();
        System.Windows.Forms.Application.DoEvents();
    }
    /// <summary>
    /// Anything other than No goes ahead. Every ticked job is marked first and then removed in a
    /// single RemoveMarked call, so the row-to-job numbers used for marking stay valid while
    /// marking. RefreshList then rebuilds the list and ticks every remaining job.
    /// </summary>
    void DeleteButton_Click(object sender, System.EventArgs e)
    {
        System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
        System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(this, MainForm4.Translate(2002), string.Empty, buttons);
        if (answer == System.Windows.Forms.DialogResult.No)
        {
            return;
        }
        for (int index = 0; index < itemList.Items.Count; index++)
        {
            if (itemList.GetItemChecked(index))
            {
                MainForm4.Queue.Mark(index + 1);
            }
        }
        MainForm4.Queue.RemoveMarked();
        RefreshList();
    }

    /// <summary>
    /// Only changes ticks; the queue is untouched until Start or Delete reads them.
    /// </summary>
    void CheckAllButton_Click(object sender, System.EventArgs e)
    {
        for (int index = 0; index < itemList.Items.Count; index++)
        {
            itemList.SetItemChecked(index, true);
        }
    }

    /// <summary>
    /// Clears every tick, so Start then runs nothing and Delete removes nothing.
    /// </summary>
    void UncheckAllButton_Click(object sender, System.EventArgs e)
    {
        for (int index = 0; index < itemList.Items.Count; index++)
        {
            itemList.SetItemChecked(index, false);
        }
    }

    /// <summary>
    /// Needs a selected row. Unlike Start, it ignores ticks and CanRun, does not run steps 2 and 3,
    /// and closes whatever RunPass returns.
    /// </summary>
    void FirstPassMenuItem_Click(object sender, System.EventArgs e)
    {
        if (itemList.SelectedIndex < 0)
        {
            return;
        }
        this.Visible = false;
        // Runs only pass 1 of the selected job, whatever its GetPasses value.
        int index = itemList.SelectedIndex + 1;
        MainForm4.FlushSessions();
        MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOutput(index));
        MainForm4.Sessions.RunPass(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOptions(index), MainForm4.Queue.GetOutput(index), MainForm4.Queue.GetCodecName(index), MainForm4.Queue.IsTwoPass(index));
        this.Visible = true;
        Close();
    }

    /// <summary>
    /// Runs step 1, then pass 2 and the closing steps for the selected job, skipping pass 1. It
    /// begins with ResetState rather than FlushSessions, and closes regardless of the pass result.
    /// </summary>
    void SecondPassMenuItem_Click(object sender, System.EventArgs e)
    {
        if (itemList.SelectedIndex < 0)
        {
            return;
        }
        this.Visible = false;
        int index = itemList.SelectedIndex + 1;
        MainForm4.Sessions.ResetState();
        MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 1, MainForm4.Queue.GetOutput(index));
        MainForm4.Sessions.RunPass(MainForm4.Queue.GetSource(index), 2, MainForm4.Queue.GetOptions(index), MainForm4.Queue.GetOutput(index), MainForm4.Queue.GetCodecName(index), MainForm4.Queue.IsTwoPass(index));
        MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 2, MainForm4.Queue.GetOutput(index));
        MainForm4.Sessions.RunStep(MainForm4.Queue.GetSource(index), 3, MainForm4.Queue.GetOutput(index));
        MainForm4.Sessions.RemovePassLogs(MainForm4.Queue.GetSource(index), MainForm4.Queue.GetOutput(index));
        MainForm4.Sessions.LogOutputSize(MainForm4.Queue.GetSource(index), MainForm4.Queue.GetOutput(index));
        this.Visible = true;
        Close();
    }
    void ItemList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // The pass menu is offered only for jobs whose GetPasses is not 1, the kind that Start runs with
        // two passes. With no selection this asks GetPasses(0).
        if (e.Button == System.Windows.Forms.MouseButtons.Right && MainForm4.Queue.GetPasses(itemList.SelectedIndex + 1) != 1)
        {
            // Shows the menu at the click point, in the list's own coordinates.
            itemMenu.Show(itemList, new System.Drawing.Point(e.X, e.Y));
        }
    }
}
