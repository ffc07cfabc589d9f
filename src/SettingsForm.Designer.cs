using System;
using System.IO;
using System.Windows.Forms;

public sealed partial class SettingsForm
{
    /// <summary>
    /// The source's folders and files: the tree, the folders (titles) and the files of the chosen
    /// folder (tracks). A tick is written back to the database at once.
    /// </summary>
    private void InitilizeComponents()
    {
        this.components = new System.ComponentModel.Container();
        this.groupTempFolder = new System.Windows.Forms.GroupBox();
        this.txtTempFolder = new System.Windows.Forms.TextBox();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.chkPriority = new System.Windows.Forms.CheckBox();
        this.btnCancel = new System.Windows.Forms.Button();
        this.treeviewHelp = new System.Windows.Forms.TreeView();
        this.checkedListInputFormats = new System.Windows.Forms.CheckedListBox();
        this.checkedListOutputFormats = new System.Windows.Forms.CheckedListBox();
        this.groupTempFolder.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.SuspendLayout();
        this.groupTempFolder.Controls.Add(this.txtTempFolder);
        this.groupTempFolder.Location = new System.Drawing.Point(12, 8);
        this.groupTempFolder.Size = new System.Drawing.Size(560, 48);
        this.groupTempFolder.Text = "Source";
        this.txtTempFolder.Location = new System.Drawing.Point(10, 18);
        this.txtTempFolder.ReadOnly = true;
        this.txtTempFolder.Size = new System.Drawing.Size(540, 20);
        this.treeviewHelp.HideSelection = false;
        this.treeviewHelp.Location = new System.Drawing.Point(12, 64);
        this.treeviewHelp.Size = new System.Drawing.Size(270, 300);
        this.groupBox2.Controls.Add(this.checkedListInputFormats);
        this.groupBox2.Controls.Add(this.checkedListOutputFormats);
        this.groupBox2.Controls.Add(this.chkPriority);
        this.groupBox2.Location = new System.Drawing.Point(292, 60);
        this.groupBox2.Size = new System.Drawing.Size(280, 304);
        this.groupBox2.Text = "Folders and files";
        this.checkedListInputFormats.CheckOnClick = true;
        this.checkedListInputFormats.Location = new System.Drawing.Point(10, 18);
        this.checkedListInputFormats.Size = new System.Drawing.Size(125, 244);
        this.checkedListInputFormats.SelectedIndexChanged += delegate { MainForm4.Sessions.FillSecondaryList(checkedListInputFormats, checkedListOutputFormats); };
        this.checkedListInputFormats.ItemCheck += delegate(object sender, ItemCheckEventArgs e) { MainForm4.Sessions.WriteFlag(StringResolver.Resolve(963744907), e.Index, e.NewValue == CheckState.Checked); };
        this.checkedListOutputFormats.CheckOnClick = true;
        this.checkedListOutputFormats.Location = new System.Drawing.Point(145, 18);
        this.checkedListOutputFormats.Size = new System.Drawing.Size(125, 244);
        this.checkedListOutputFormats.ItemCheck += delegate(object sender, ItemCheckEventArgs e) { MainForm4.Sessions.WriteFlag(StringResolver.Resolve(963744989), e.Index, e.NewValue == CheckState.Checked); };
        this.chkPriority.Location = new System.Drawing.Point(10, 272);
        this.chkPriority.Size = new System.Drawing.Size(260, 24);
        this.chkPriority.Text = "Priority";
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(497, 374);
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.Text = "Close";
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(584, 408);
        this.Controls.Add(this.groupTempFolder);
        this.Controls.Add(this.treeviewHelp);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Directories";
        this.groupTempFolder.ResumeLayout(false);
        this.groupTempFolder.PerformLayout();
        this.groupBox2.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Loads the files of the drive shown as name (its combo box text), and chooses as the source
    /// file the drive's file named as the program's title index file, else its first file.
    /// </summary>
    public bool OpenDrive(string drive)
    {
        SourceRows.ClearAll();
        foreach (DriveInfo info in DriveInfo.GetDrives())
        {
            string label = info.IsReady ? info.VolumeLabel : string.Empty;
            if (info.IsReady && drive == string.Format(StringResolver.Resolve(963744442), info.Name, label))
            {
                SourceRows.LoadFileInto(info.RootDirectory.FullName, true);
            }
        }
        string file = SourceRows.GetValue(0);
        for (int i = 0; i < SourceRows.GetRowCount(); i++)
        {
            if (TextUtil.ToLower(TextUtil.GetFileName(SourceRows.GetValue(i))) == TextUtil.ToLower(StringResolver.Resolve(963746096)))
            {
                file = SourceRows.GetValue(i);
            }
        }
        return Open(file);
    }

    /// <summary>
    /// Loads the image file as the source: its folder and the file itself.
    /// </summary>
    public bool OpenImage(string path)
    {
        SourceRows.ReplaceFirstColumn(path);
        return Open(path);
    }

    /// <summary>
    /// Stores the source (keeping the ticks of one stored before), makes it the options' source
    /// file and shows it. Whether it was stored.
    /// </summary>
    private bool Open(string file)
    {
        Title = file;
        if (!MainForm4.Sessions.LoadSource(file, SourceRows))
        {
            return false;
        }
        MainForm4.Options.SetSourceFile(file);
        txtTempFolder.Text = file;
        MainForm4.Sessions.FillTree(treeviewHelp);
        MainForm4.Sessions.LoadCheckLists(checkedListInputFormats, checkedListOutputFormats, file);
        return true;
    }

    public bool IsLoaded()
    {
        return MainForm4.Sessions.ExecuteCount() > 0;
    }

    /// <summary>
    /// Whether a folder of the source is ticked.
    /// </summary>
    public bool HasSelection()
    {
        return IsLoaded() && checkedListInputFormats.CheckedItems.Count > 0;
    }
}
