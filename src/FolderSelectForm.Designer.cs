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
        label1 = new Label();
        checkedListAudio = new CheckedListBox();
        label3 = new Label();
        txtOpfscFile = new TextBox();
        buttonOk = new Button();
        btnCancel = new Button();
        folderBrowserDialog1 = new FolderBrowserDialog();
        SuspendLayout();
        label3.Location = new Point(12, 12);
        label3.Size = new Size(330, 16);
        txtOpfscFile.Location = new Point(12, 30);
        txtOpfscFile.Size = new Size(330, 20);
        txtOpfscFile.TabIndex = 0;
        label1.Location = new Point(12, 60);
        label1.Size = new Size(330, 16);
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
        Controls.Add(label3);
        Controls.Add(txtOpfscFile);
        Controls.Add(label1);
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
        txtOpfscFile.Text = string.Empty;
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
        if (!TextUtil.DirectoryExists(txtOpfscFile.Text) && folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
        {
            txtOpfscFile.Text = folderBrowserDialog1.SelectedPath;
        }
        if (TextUtil.DirectoryExists(txtOpfscFile.Text))
        {
            SelectedPath = txtOpfscFile.Text;
            Close();
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        SelectedPath = string.Empty;
        Close();
    }
}
