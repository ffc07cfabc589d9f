/*
 * Lets the user build a checked list of files, then turns the checked entries and a chosen output
 * path into a ColumnGrid that the caller reads after the form closes. AddFile appends each
 * accepted file, ClearList empties the list after a yes/no question, and MergeFiles fills
 * mergeList from the checked entries, adds the output path and closes the form. The constructor
 * overwrites the designer captions with translated text, so it must run after InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Design;

public sealed class FileSelectionForm : Form
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private CheckedListBox fileList;
    private Button addButton;
    private Button clearButton;
    private Button mergeButton;

    private OpenFileDialog openDialog;
    private SaveFileDialog saveDialog;

    /// <summary>
    /// Public so the caller can read the result once the form has closed; MergeFiles clears it on
    /// every run, so only the last merge is kept.
    /// </summary>
    public ColumnGrid mergeList = new ColumnGrid();

    

    public FileSelectionForm()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        // Needs the controls that InitializeComponent creates; the translated captions replace the
        // designer texts.
        FormPainter.ApplyTheme(this);
        addButton.Text=MainForm4.Translate(10016);
        clearButton.Text=MainForm4.Translate(10028);
        mergeButton.Text=MainForm4.Translate(10018);

        
    }

    private void AddFile(Object sender,EventArgs e)
    {
        openDialog.Filter=MainForm4.Translate(11002);

        if (openDialog.ShowDialog(this)!=DialogResult.OK)
        {
            return;
        }

		// A file whose lower-cased extension does not match the resolved value is
		// dropped without a message.
		if (TextUtil.ToLower(TextUtil.GetExtension(openDialog.FileName))!=StringResolver.Resolve(963762237))
        {
            return;    
        }

        // New entries start checked, so they take part in the next merge unless unchecked; adding
        // the same path twice gives two entries.
        fileList.Items.Add(openDialog.FileName,true);

    }

    private void ClearList(Object sender,EventArgs e)
    {
        // ErrorReporter takes its prompt and buttons through static properties, so both must be
        // set before Ask.
        ErrorReporter.Prompt=MainForm4.Translate(2002);
        ErrorReporter.Buttons=MessageChoice.YesNo; 

        MessageChoice result = ErrorReporter.Ask(this);

        if (result!=MessageChoice.Yes)
        {
            return;
        }

        fileList.Items.Clear();
    }

    private void MergeFiles(Object sender,EventArgs e)
    {
        if (saveDialog.ShowDialog(this)!=DialogResult.OK)
        {
            return;
        }

        string outputFile=saveDialog.FileName;

		// Whatever extension the user typed is replaced by the fixed resolved one.
		outputFile=TextUtil.ChangeExtension(outputFile,StringResolver.Resolve(963745891));

        mergeList.ClearAll();     

        // Checked entries are added in list order; with none checked, mergeList still receives the
        // output path below.
        for (int i=0;i<fileList.Items.Count; ++i)
        {
            if (fileList.GetItemChecked(i))
            {
                mergeList.AddValue(fileList.Items[i].ToString());
            }
        }

        mergeList.AddToFirstColumn(outputFile);

        // The form closes straight away; the result stays in mergeList.
        Close();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSelectionForm));
        this.fileList = new System.Windows.Forms.CheckedListBox();
        this.addButton = new System.Windows.Forms.Button();
        this.clearButton = new System.Windows.Forms.Button();
        this.mergeButton = new System.Windows.Forms.Button();
        this.openDialog = new System.Windows.Forms.OpenFileDialog();
        this.saveDialog = new System.Windows.Forms.SaveFileDialog();
        this.SuspendLayout();
        // 
        // fileList
        // 
        this.fileList.Location = new System.Drawing.Point(8, 8);
        this.fileList.Name = StringResolver.Resolve(963747744);
        this.fileList.Size = new System.Drawing.Size(424, 244);
        this.fileList.TabIndex = 0;
        // 
        // addButton
        // 
        this.addButton.Cursor = System.Windows.Forms.Cursors.Hand;
        this.addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.addButton.Location = new System.Drawing.Point(448, 8);
        this.addButton.Name = StringResolver.Resolve(963762230);
        this.addButton.Size = new System.Drawing.Size(120, 23);
        this.addButton.TabIndex = 1;
        this.addButton.Text = StringResolver.Resolve(963747056);
        this.addButton.Click += new System.EventHandler(AddFile);
        // 
        // clearButton
        // 
        this.clearButton.Cursor = System.Windows.Forms.Cursors.Hand;
        this.clearButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.clearButton.Location = new System.Drawing.Point(448, 40);
        this.clearButton.Name = StringResolver.Resolve(963762182);
        this.clearButton.Size = new System.Drawing.Size(120, 23);
        this.clearButton.TabIndex = 2;
        this.clearButton.Text = StringResolver.Resolve(963747025);
        this.clearButton.Click += new System.EventHandler(ClearList);
        // 
        // mergeButton
        // 
        this.mergeButton.Cursor = System.Windows.Forms.Cursors.Hand;
        this.mergeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.mergeButton.Location = new System.Drawing.Point(448, 232);
        this.mergeButton.Name = StringResolver.Resolve(963762192);
        this.mergeButton.Size = new System.Drawing.Size(120, 23);
        this.mergeButton.TabIndex = 3;
        this.mergeButton.Text = StringResolver.Resolve(963747636);
        this.mergeButton.Click += new System.EventHandler(MergeFiles);
        // 
        // FileSelectionForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.ClientSize = new System.Drawing.Size(578, 266);
        this.Controls.Add(this.mergeButton);
        this.Controls.Add(this.clearButton);
        this.Controls.Add(this.addButton);
        this.Controls.Add(this.fileList);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringResolver.Resolve(963747594))));
        this.MaximizeBox = false;
        this.Name = StringResolver.Resolve(963762275);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringResolver.Resolve(963747683);
        this.ResumeLayout(false);
    }
	#endregion
}
