using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class FilterForm
{
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        groupTracks = new GroupBox();
        radioAudioTracks = new RadioButton();
        radioSubtitleTracks = new RadioButton();
        radioOthers = new RadioButton();
        labelTracks = new Label();
        comboTracks = new ComboBox();
        checkedListTracks = new CheckedListBox();
        checkEmbedded = new CheckBox();
        checkStartProcessingNow = new CheckBox();
        buttonAdd = new Button();
        btnRemoveSelected = new Button();
        buttonCancel = new Button();
        groupTracks.SuspendLayout();
        SuspendLayout();
        groupTracks.Location = new Point(8, 8);
        groupTracks.Size = new Size(384, 48);
        radioAudioTracks.Location = new Point(8, 16);
        radioAudioTracks.Size = new Size(120, 24);
        radioAudioTracks.Checked = true;
        radioSubtitleTracks.Location = new Point(132, 16);
        radioSubtitleTracks.Size = new Size(120, 24);
        radioOthers.Location = new Point(256, 16);
        radioOthers.Size = new Size(120, 24);
        groupTracks.Controls.Add(radioAudioTracks);
        groupTracks.Controls.Add(radioSubtitleTracks);
        groupTracks.Controls.Add(radioOthers);
        labelTracks.Location = new Point(8, 68);
        labelTracks.Size = new Size(120, 16);
        comboTracks.DropDownStyle = ComboBoxStyle.DropDownList;
        comboTracks.Location = new Point(132, 64);
        comboTracks.Size = new Size(260, 21);
        checkedListTracks.CheckOnClick = true;
        checkedListTracks.Location = new Point(8, 92);
        checkedListTracks.Size = new Size(384, 124);
        checkEmbedded.Location = new Point(8, 222);
        checkEmbedded.Size = new Size(384, 24);
        checkStartProcessingNow.Location = new Point(8, 248);
        checkStartProcessingNow.Size = new Size(384, 24);
        buttonAdd.FlatStyle = FlatStyle.System;
        buttonAdd.Location = new Point(8, 280);
        buttonAdd.Size = new Size(120, 23);
        buttonAdd.DialogResult = DialogResult.OK;
        btnRemoveSelected.FlatStyle = FlatStyle.System;
        btnRemoveSelected.Location = new Point(140, 280);
        btnRemoveSelected.Size = new Size(120, 23);
        buttonCancel.FlatStyle = FlatStyle.System;
        buttonCancel.Location = new Point(272, 280);
        buttonCancel.Size = new Size(120, 23);
        buttonCancel.DialogResult = DialogResult.Cancel;
        ClientSize = new Size(400, 312);
        Controls.Add(groupTracks);
        Controls.Add(labelTracks);
        Controls.Add(comboTracks);
        Controls.Add(checkedListTracks);
        Controls.Add(checkEmbedded);
        Controls.Add(checkStartProcessingNow);
        Controls.Add(buttonAdd);
        Controls.Add(btnRemoveSelected);
        Controls.Add(buttonCancel);
        AcceptButton = buttonAdd;
        CancelButton = buttonCancel;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        groupTracks.ResumeLayout(false);
        ResumeLayout(false);
    }
}
