using System;
using System.IO;
using System.Windows.Forms;

public sealed partial class SettingsForm
{
    /// <summary>
    /// The source's folders and files: the tree, the folders (titles) and the files of the chosen
    /// folder (tracks). A tick is written back to the database at once.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.groupSource = new System.Windows.Forms.GroupBox();
        this.txtSource = new System.Windows.Forms.TextBox();
        this.groupFoldersAndFiles = new System.Windows.Forms.GroupBox();
        this.chkPriority = new System.Windows.Forms.CheckBox();
        this.btnCancel = new System.Windows.Forms.Button();
        this.treeSource = new System.Windows.Forms.TreeView();
        this.checkedListTitles = new System.Windows.Forms.CheckedListBox();
        this.checkedListTracks = new System.Windows.Forms.CheckedListBox();
        this.groupSource.SuspendLayout();
        this.groupFoldersAndFiles.SuspendLayout();
        this.SuspendLayout();
        this.groupSource.Controls.Add(this.txtSource);
        this.groupSource.Location = new System.Drawing.Point(12, 8);
        this.groupSource.Size = new System.Drawing.Size(560, 48);
        this.groupSource.Text = "Source";
        this.txtSource.Location = new System.Drawing.Point(10, 18);
        this.txtSource.ReadOnly = true;
        this.txtSource.Size = new System.Drawing.Size(540, 20);
        this.treeSource.HideSelection = false;
        this.treeSource.Location = new System.Drawing.Point(12, 64);
        this.treeSource.Size = new System.Drawing.Size(270, 300);
        this.groupFoldersAndFiles.Controls.Add(this.checkedListTitles);
        this.groupFoldersAndFiles.Controls.Add(this.checkedListTracks);
        this.groupFoldersAndFiles.Controls.Add(this.chkPriority);
        this.groupFoldersAndFiles.Location = new System.Drawing.Point(292, 60);
        this.groupFoldersAndFiles.Size = new System.Drawing.Size(280, 304);
        this.groupFoldersAndFiles.Text = "Folders and files";
        this.checkedListTitles.CheckOnClick = true;
        this.checkedListTitles.Location = new System.Drawing.Point(10, 18);
        this.checkedListTitles.Size = new System.Drawing.Size(125, 244);
        this.checkedListTitles.SelectedIndexChanged += delegate { MainForm4.Sessions.FillSecondaryList(checkedListTitles, checkedListTracks); };
        this.checkedListTitles.ItemCheck += delegate(object sender, ItemCheckEventArgs e) { MainForm4.Sessions.WriteFlag(StringResolver.Resolve(963744907), e.Index, e.NewValue == CheckState.Checked); };
        this.checkedListTracks.CheckOnClick = true;
        this.checkedListTracks.Location = new System.Drawing.Point(145, 18);
        this.checkedListTracks.Size = new System.Drawing.Size(125, 244);
        this.checkedListTracks.ItemCheck += delegate(object sender, ItemCheckEventArgs e) { MainForm4.Sessions.WriteFlag(StringResolver.Resolve(963744989), e.Index, e.NewValue == CheckState.Checked); };
        this.chkPriority.Location = new System.Drawing.Point(10, 272);
        this.chkPriority.Size = new System.Drawing.Size(260, 24);
        this.chkPriority.Text = "Priority";
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(497, 374);
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.Text = "Close";
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(584, 408);
        this.Controls.Add(this.groupSource);
        this.Controls.Add(this.treeSource);
        this.Controls.Add(this.groupFoldersAndFiles);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Directories";
        this.groupSource.ResumeLayout(false);
        this.groupSource.PerformLayout();
        this.groupFoldersAndFiles.ResumeLayout(false);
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
        txtSource.Text = file;
        MainForm4.Sessions.FillTree(treeSource);
        MainForm4.Sessions.LoadCheckLists(checkedListTitles, checkedListTracks, file);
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
        return IsLoaded() && checkedListTitles.CheckedItems.Count > 0;
    }
}
