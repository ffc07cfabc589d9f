using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The backup window's source dialog: a folder typed or browsed for, and the audio language
/// whose tracks are ticked first.
/// </summary>
public sealed partial class FolderSelectForm
{
    /// <summary>
    /// The folder chosen, empty when the dialog was cancelled or closed.
    /// </summary>
    public string SelectedPath = string.Empty;

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        labelAudio = new Label();
        checkedListAudio = new CheckedListBox();
        labelFolder = new Label();
        txtFolder = new TextBox();
        buttonOk = new Button();
        btnCancel = new Button();
        folderBrowserDialog = new FolderBrowserDialog();
        SuspendLayout();
        labelFolder.Location = new Point(12, 12);
        labelFolder.Size = new Size(330, 16);
        txtFolder.Location = new Point(12, 30);
        txtFolder.Size = new Size(330, 20);
        txtFolder.TabIndex = 0;
        labelAudio.Location = new Point(12, 60);
        labelAudio.Size = new Size(330, 16);
        checkedListAudio.Location = new Point(12, 78);
        checkedListAudio.Size = new Size(330, 49);
        checkedListAudio.TabIndex = 1;
        buttonOk.Location = new Point(186, 136);
        buttonOk.Size = new Size(75, 23);
        buttonOk.TabIndex = 2;
        buttonOk.Click += buttonOk_Click;
        btnCancel.Location = new Point(267, 136);
        btnCancel.Size = new Size(75, 23);
        btnCancel.TabIndex = 3;
        btnCancel.Click += btnCancel_Click;
        AcceptButton = buttonOk;
        CancelButton = btnCancel;
        ClientSize = new Size(354, 171);
        Controls.Add(labelFolder);
        Controls.Add(txtFolder);
        Controls.Add(labelAudio);
        Controls.Add(checkedListAudio);
        Controls.Add(buttonOk);
        Controls.Add(btnCancel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Clears the choice and shows the preferred audio language.
    /// </summary>
    public void Prepare()
    {
        SelectedPath = string.Empty;
        txtFolder.Text = string.Empty;
        CellList files = new CellList();
        files.Add(TextUtil.Combine(MainForm4.Paths.GetBaseFolder(), StringResolver.Resolve(963763889)));
        checkedListAudio.Items.Clear();
        checkedListAudio.Items.Add(MainForm4.Paths.GetPreferredLanguage(files), true);
    }

    /// <summary>
    /// Takes the folder typed in; without one, asks for it first.
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
        if (!TextUtil.DirectoryExists(txtFolder.Text) && folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
        {
            txtFolder.Text = folderBrowserDialog.SelectedPath;
        }
        if (TextUtil.DirectoryExists(txtFolder.Text))
        {
            SelectedPath = txtFolder.Text;
            Close();
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        SelectedPath = string.Empty;
        Close();
    }
}
