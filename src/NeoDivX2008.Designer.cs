using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Management;
using System.Globalization;
using System.Diagnostics;

public sealed class TransferForm : System.Windows.Forms.Form
{
	public MainForm Library;
	public ProgressForm2 Progress;

	///<summary>
	///Required designer variable.
	///</summary>
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Button directoriesButton;
	private System.Windows.Forms.Button browseImageButton;
	private System.Windows.Forms.TextBox imageTextBox;
	private System.Windows.Forms.RadioButton imageRadioButton;
	private System.Windows.Forms.RadioButton driveRadioButton;
	private System.Windows.Forms.Button optionsButton;
	private System.Windows.Forms.ComboBox titlesComboBox;
	private System.Windows.Forms.Button browseDestinationButton;
	private System.Windows.Forms.TextBox destinationTextBox;
	private System.Windows.Forms.ComboBox drivesComboBox;
	private System.Windows.Forms.Button startButton;
	private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
	private System.Windows.Forms.OpenFileDialog openFileDialog;
	private System.Windows.Forms.Button startToolButton;
	private RoundedGroupBox glassPanelSource;
	private RoundedGroupBox glassPanelOptions;
	private RoundedGroupBox glassPanelPourcent;
	public CellList Entries = new CellList();
	public CellList Pending = new CellList();
	public CellList Archive = new CellList();
	public SettingsForm Selector = new SettingsForm();
	public ColumnGrid Files = new ColumnGrid();
	public ColumnGrid Candidates = new ColumnGrid();

	public TransferForm() {
		InitializeComponent();
		FormPainter.ApplyTheme( this );
		glassPanelSource.Text = MainForm4.Translate( 1001 );
		driveRadioButton.Text = MainForm4.Translate( 1002 );
		imageRadioButton.Text = MainForm4.Translate( 1003 );
		browseImageButton.Text = MainForm4.Translate( 10003 );
		directoriesButton.Text = MainForm4.Translate( 10032 );
		glassPanelOptions.Text = MainForm4.Translate( 1004 );
		optionsButton.Text = MainForm4.Translate( 10033 );
		glassPanelPourcent.Text = MainForm4.Translate( 1005 );
		browseDestinationButton.Text = MainForm4.Translate( 10003 );
		startButton.Text = MainForm4.Translate( 10005 );
		startToolButton.Text = MainForm4.Translate( 10021 );
		imageTextBox.Text = string.Empty;
		destinationTextBox.Text = string.Empty;
		if( !MainForm4.Sessions.IsConfigured() ) {
			MessageBox.Show( MainForm4.Translate( 101 ) + StringResolver.Resolve( 963744318 ) + MainForm4.Translate( 102 ) + StringResolver.Resolve( 963744310 ) );
			Close();
			return;
		}
		if( !MainForm4.Options.IsConfigured() ) {
			MessageBox.Show( MainForm4.Translate( 101 ) + StringResolver.Resolve( 963744318 ) + MainForm4.Translate( 102 ) + StringResolver.Resolve( 963744263 ) );
			Close();
			return;
		}
		Library = new MainForm();
		Library.RefreshAll();
		driveRadioButton.Checked = true;
		MainForm4.Log.Log( StringResolver.Resolve( 963744276 ) );
	} //end TransferForm

	private void optionRadioButton_CheckedChanged( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963744355 ) );
		if( driveRadioButton.Checked ) {
			ReloadSources();
			imageTextBox.Enabled = false;
			browseImageButton.Enabled = false;
			drivesComboBox.Enabled = true;
			startToolButton.Visible = false;
			return;
		}
		ProcessSourceFile();
		imageTextBox.Enabled = true;
		browseImageButton.Enabled = true;
		drivesComboBox.Enabled = false;
		startToolButton.Visible = true;
	} //end optionRadioButton_CheckedChanged

	private void browseImageButton_Click( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963744349 ) );
		openFileDialog.Filter = MainForm4.Translate( 1012 );
		if( openFileDialog.ShowDialog() != DialogResult.OK )
			return;
		if( !TextUtil.FileExists( openFileDialog.FileName ) )
			return;
		string extension = TextUtil.ToLower( TextUtil.GetExtension( openFileDialog.FileName ) );
		if( extension != StringResolver.Resolve( 963745798 ) && extension != StringResolver.Resolve( 963745891 ) )
			return;
		imageTextBox.Text = openFileDialog.FileName;
		browseImageButton.Enabled = false;
		ProcessSourceFile();
		browseImageButton.Enabled = true;
	} //end browseImageButton_Click

	public void LoadDrives() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963744426 ) );
		drivesComboBox.Items.Clear();
		DriveInfo[] drives = DriveInfo.GetDrives();
		int firstWithDisc = -1;
		foreach( DriveInfo drive in drives ) {
			if( drive.DriveType != DriveType.CDRom )
				continue;
			string label = string.Empty;
			if( drive.IsReady )
				label = drive.VolumeLabel;
			drivesComboBox.Items.Add( string.Format( StringResolver.Resolve( 963744442 ), drive.Name, label ) );
			if( label != string.Empty && firstWithDisc == -1 )
				firstWithDisc = drivesComboBox.Items.Count - 1;
		}
		if( drivesComboBox.Items.Count > 0 ) {
			if( firstWithDisc >= 0 && firstWithDisc < drivesComboBox.Items.Count ) {
				drivesComboBox.SelectedIndex = firstWithDisc;
				return;
			}
			drivesComboBox.SelectedIndex = 0;
		}
	} //end LoadDrives

	public void LoadCategories() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963744394 ) );
		titlesComboBox.Items.Clear();
		if( MainForm4.Saves.HasCustomProfile() )
			titlesComboBox.Items.Add( MainForm4.Translate( 1013 ) );
		MainForm4.Sessions.FillEntries( Entries );
		string defaultKey = StringResolver.Resolve( 963744404 );
		int defaultIndex = 0;
		for( int index = 0; index < Entries.GetCount(); index++ ) {
			MainForm4.Log.Log( string.Format( StringResolver.Resolve( 963744489 ), index, Entries.GetCount(), Entries.GetItem( index ) ) );
			string entry = Entries.GetItem( index );
			string key = TextUtil.GetField( 1, entry, StringResolver.Resolve( 963747113 ) );
			string title = TextUtil.GetField( 2, entry, StringResolver.Resolve( 963747113 ) );
			titlesComboBox.Items.Add( title );
			if( TextUtil.ToLower( key ) == TextUtil.ToLower( defaultKey ) )
				defaultIndex = titlesComboBox.Items.Count - 1;
		}
		if( titlesComboBox.Items.Count > 0 )
			titlesComboBox.SelectedIndex = MainForm4.Saves.GetProfileIndex() >= 0 && MainForm4.Saves.GetProfileIndex() < titlesComboBox.Items.Count ? MainForm4.Saves.GetProfileIndex() : defaultIndex;
	} //end LoadCategories

	private void browseDestinationButton_Click( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963744456 ) );
		if( TextUtil.DirectoryExists( destinationTextBox.Text ) )
			folderBrowserDialog.SelectedPath = destinationTextBox.Text;
		if( folderBrowserDialog.ShowDialog() != DialogResult.OK )
			return;
		destinationTextBox.Text = folderBrowserDialog.SelectedPath;
		MainForm4.Saves.SaveDestination( destinationTextBox.Text );
	} //end browseDestinationButton_Click

	public bool IsInputValid() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963744471 ) );
		if( driveRadioButton.Checked && drivesComboBox.SelectedIndex < 0 )
			return false;
		if( imageRadioButton.Checked && !TextUtil.FileExists( imageTextBox.Text ) )
			return false;
		if( driveRadioButton.Checked && !Selector.IsLoaded() ) {
			MessageBox.Show( MainForm4.Translate( 1011 ) + StringResolver.Resolve( 963744318 ) + MainForm4.Translate( 10006 ) );
			return false;
		}
		if( titlesComboBox.SelectedIndex < 0 ) {
			MessageBox.Show( MainForm4.Translate( 1006 ) + StringResolver.Resolve( 963744318 ) + MainForm4.Translate( 10006 ) );
			return false;
		}
		if( !TextUtil.DirectoryExists( destinationTextBox.Text ) ) {
			MessageBox.Show( MainForm4.Translate( 1007 ) + StringResolver.Resolve( 963744318 ) + MainForm4.Translate( 10006 ) );
			return false;
		}
		return true;
	} //end IsInputValid

	private void directoriesButton_Click( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743008 ) );
		this.Visible = false;
		directoriesButton.Enabled = false;
		if( driveRadioButton.Checked ) {
			if( drivesComboBox.SelectedIndex < 0 || !Selector.OpenDrive( drivesComboBox.Items[drivesComboBox.SelectedIndex].ToString() ) ) {
				MainForm4.Log.Log( StringResolver.Resolve( 963742984 ) );
				directoriesButton.Enabled = true;
				this.Visible = true;
				return;
			}
			Selector.ShowDialog();
		}
		if( imageRadioButton.Checked ) {
			bool exists = TextUtil.FileExists( imageTextBox.Text );
			string extension = TextUtil.GetExtension( imageTextBox.Text );
			string lowered = TextUtil.ToLower( extension );
			MainForm4.Log.Log( string.Format( StringResolver.Resolve( 963743085 ), Convert.ToInt64( exists ), imageTextBox.Text, extension, lowered ) );
			if( exists && lowered == StringResolver.Resolve( 963745798 ) ) {
				if( !Selector.OpenImage( imageTextBox.Text ) ) {
					MainForm4.Log.Log( StringResolver.Resolve( 963743099 ) );
					directoriesButton.Enabled = true;
					this.Visible = true;
					return;
				}
				Selector.ShowDialog();
			}
		}
		directoriesButton.Enabled = true;
		this.Visible = true;
	} //end directoriesButton_Click

	private void startButton_Click( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743043 ) );
		if( !IsInputValid() )
			return;
		this.Enabled = false;
		Application.DoEvents();
		if( driveRadioButton.Checked )
			ImportFiles();
		if( imageRadioButton.Checked )
			ApplyDirect();
		this.Enabled = true;
		Application.DoEvents();
	} //end startButton_Click

	public void ImportFiles() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743145 ) );
		if( Selector.HasSelection() ) {
			this.Visible = false;
			string workFolder = TextUtil.Combine( destinationTextBox.Text, StringResolver.Resolve( 963743162 ) );
			TextUtil.CreateDirectory( workFolder );
			MainForm4.Options.SetWorkFolder( workFolder );
			string sourceFile = TextUtil.Combine( TextUtil.GetDirectory( MainForm4.Options.GetFile() ), StringResolver.Resolve( 963746096 ) );
			string targetFile = TextUtil.Combine( workFolder, StringResolver.Resolve( 963746096 ) );
			File.Copy( sourceFile, targetFile, true );
			Files.LoadFileInto( workFolder, true );
			string selected = string.Empty;
			for( int index = 0; index < Files.GetRowCount(); index++ ) {
				string path = Files.GetValue( index );
				string extension = TextUtil.GetExtension( path );
				if( TextUtil.ToLower( extension ) == StringResolver.Resolve( 963745798 ) )
					selected = path;
			}
			if( selected == string.Empty ) {
				this.Visible = true;
				return;
			}
			MainForm4.Options.SetSourceFile( selected );
			MainForm4.Options.Prepare();
			MainForm4.Options.ScanFiles();
			Library.LoadTrackList();
			int job = 0;
			this.Visible = false;
			Library.BuildJob( ref job, destinationTextBox.Text, 0 );
			Library.FinishJob( job );
			if( MainForm4.Saves.NotifyWhenDone() )
				ActionNotifier.Notify( ActionKind.JobCompleted, true );
			this.Enabled = true;
			Close();
			this.Visible = true;
			return;
		}
		int jobId = 0;
		this.Visible = false;
		Library.BuildJob( ref jobId, destinationTextBox.Text, 1 );
		Library.FinishJob( jobId );
		if( MainForm4.Saves.NotifyWhenDone() )
			ActionNotifier.Notify( ActionKind.JobCompleted, true );
		this.Visible = true;
		this.Enabled = true;
		Close();
	} //end ImportFiles

	public void ApplyDirect() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743116 ) );
		int job = 0;
		this.Visible = false;
		Library.BuildJob( ref job, destinationTextBox.Text, 0 );
		Library.FinishJob( job );
		if( MainForm4.Saves.NotifyWhenDone() )
			ActionNotifier.Notify( ActionKind.JobCompleted, true );
		this.Visible = true;
		this.Enabled = true;
		Close();
	} //end ApplyDirect

	private void drivesComboBox_SelectedIndexChanged( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743129 ) );
		this.Enabled = false;
		MainForm4.Log.Log( string.Format( StringResolver.Resolve( 963743222 ), drivesComboBox.SelectedIndex ) );
		if( drivesComboBox.SelectedIndex >= 0 ) {
			Selector.OpenDrive( drivesComboBox.Items[drivesComboBox.SelectedIndex].ToString() );
			if( Selector.IsLoaded() ) {
				SaveSelection( 1, StringResolver.Resolve( 963745798 ) );
				Library.LoadFileState( drivesComboBox.Items[drivesComboBox.SelectedIndex].ToString() );
			}
		}
		this.Enabled = true;
	} //end drivesComboBox_SelectedIndexChanged

	private void optionsButton_Click( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963742762 ) );
		if( driveRadioButton.Checked && drivesComboBox.SelectedIndex < 0 )
			return;
		if( imageRadioButton.Checked && !TextUtil.FileExists( imageTextBox.Text ) )
			return;
		if( !Selector.IsLoaded() )
			return;
		this.Visible = false;
		this.Enabled = false;
		MainForm4.Sessions.FillEntries( Entries );
		string profileKey = string.Empty;
		for( int index = 0; index < Entries.GetCount(); index++ ) {
			string entry = Entries.GetItem( index );
			string key = TextUtil.GetField( 1, entry, StringResolver.Resolve( 963747113 ) );
			string title = TextUtil.GetField( 2, entry, StringResolver.Resolve( 963747113 ) );
			if( titlesComboBox.Items[titlesComboBox.SelectedIndex].ToString() == title )
				profileKey = TextUtil.ToLower( key );
		}
		if( profileKey == StringResolver.Resolve( 963742770 ) || profileKey == StringResolver.Resolve( 963744404 ) || profileKey == StringResolver.Resolve( 963742727 ) ) {
			MainForm4.Log.Log( string.Format( StringResolver.Resolve( 963742744 ) ) );
			string sourceName = StringResolver.Resolve( 963742844 );
			if( driveRadioButton.Checked && drivesComboBox.Items.Count > 0 && drivesComboBox.SelectedIndex < drivesComboBox.Items.Count )
				sourceName = drivesComboBox.Items[drivesComboBox.SelectedIndex].ToString();
			if( imageRadioButton.Checked && imageTextBox.Text != string.Empty )
				sourceName = TextUtil.GetFileName( imageTextBox.Text );
			Library.SetInitialValues( sourceName, profileKey );
			MainForm4.Log.Log( string.Format( StringResolver.Resolve( 963742833 ) ) );
			Library.ShowDialog();
		}
		this.Enabled = true;
		this.Visible = true;
	} //end optionsButton_Click

	private void optionsComboBox_SelectedIndexChanged( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963742805 ) );
		Library.SelectMatchingSource( titlesComboBox.Items[titlesComboBox.SelectedIndex].ToString() );
		MainForm4.Saves.SaveProfileIndex( titlesComboBox.SelectedIndex );
	} //end optionsComboBox_SelectedIndexChanged

	public string NextAvailableFileName() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963742860 ) );
		string outputFolder = MainForm4.Saves.GetOutputFolder();
		string candidate = string.Empty;
		int number = 1;
		while( true ) {
			candidate = TextUtil.Combine( outputFolder, string.Format( StringResolver.Resolve( 963742865 ), number.ToString( StringResolver.Resolve( 963745426 ) ) ) );
			if( !TextUtil.DirectoryExists( candidate ) )
				break;
			Candidates.ClearAll();
			Candidates.LoadFileInto( candidate, true );
			if( Candidates.GetRowCount() <= 0 )
				break;
			number++;
		}
		TextUtil.CreateDirectory( candidate );
		return candidate;
	} //end NextAvailableFileName

	public void ReloadSources() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963742951 ) );
		bool wasVisible = false;
		if( this.Visible ) {
			this.Visible = false;
			wasVisible = true;
		}
		Progress = new ProgressForm2();
		Progress.Show();
		Progress.Invalidate();
		Application.DoEvents();
		MainForm4.Log.Log( StringResolver.Resolve( 963742960 ) );
		LoadDrives();
		MainForm4.Log.Log( StringResolver.Resolve( 963742940 ) );
		LoadCategories();
		destinationTextBox.Text = MainForm4.Saves.GetDestination();
		try {
			Progress.Hide();
			Progress.Dispose();
		} catch {
		}
		if( wasVisible )
			this.Visible = true;
	} //end ReloadSources

	public void ProcessSourceFile() {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743531 ) );
		if( !TextUtil.FileExists( imageTextBox.Text ) )
			return;
		if( this.Visible )
			this.Visible = false;
		Progress = new ProgressForm2();
		Progress.Show();
		Progress.Invalidate();
		Application.DoEvents();
		this.Enabled = false;
		string extension = TextUtil.ToLower( TextUtil.GetExtension( imageTextBox.Text ) );
		if( extension == StringResolver.Resolve( 963745798 ) || extension == StringResolver.Resolve( 963745891 ) ) {
			Selector.OpenImage( imageTextBox.Text );
			if( Selector.IsLoaded() ) {
				if( extension == StringResolver.Resolve( 963745798 ) ) {
					SaveSelection( 0, StringResolver.Resolve( 963745798 ) );
					Library.LoadFromPath( imageTextBox.Text );
				}
				if( extension == StringResolver.Resolve( 963745891 ) ) {
					SaveSelection( 0, StringResolver.Resolve( 963745891 ) );
					Library.LoadFromPath( imageTextBox.Text );
				}
			}
		}
		this.Enabled = true;
		try {
			Progress.Hide();
			Progress.Dispose();
		} catch {
		}
		if( !this.Visible )
			this.Visible = true;
	} //end ProcessSourceFile

	private void compileButton_Click( object sender, EventArgs e ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743543 ) );
		if( !IsInputValid() )
			return;
		this.Enabled = false;
		Application.DoEvents();
		if( driveRadioButton.Checked )
			return;
		int job = 0;
		Library.BuildJob( ref job, destinationTextBox.Text, 0 );
		Library.ExecuteJob( job );
		this.Enabled = true;
		Close();
		Application.DoEvents();
	} //end compileButton_Click

	public void SaveSelection( int mode, string kind ) {
		MainForm4.Log.LogSection( StringResolver.Resolve( 963743519 ) );
		if( kind == StringResolver.Resolve( 963745798 ) ) {
			MainForm4.Options.ScanFiles();
			string joined = string.Empty;
			for( int index = 0; index < MainForm4.Options.SourceFiles.GetCount(); index++ )
				joined = joined + MainForm4.Options.SourceFiles.GetItem( index ) + StringResolver.Resolve( 963747113 );
			if( joined.Length > 0 )
				joined = joined.Substring( 0, joined.Length - 1 );
			MainForm4.Sessions.SaveSource( MainForm4.Options.GetFile(), joined, mode );
		}
		if( kind == StringResolver.Resolve( 963745891 ) ) {
			MainForm4.Options.SourceFiles.Clear();
			ColumnGrid listing = new ColumnGrid();
			listing.ReplaceFirstColumn( imageTextBox.Text );
			for( int index = 0; index < listing.GetRowCount(); index++ ) {
				if( TextUtil.FileExists( listing.GetValue( index ) ) && TextUtil.GetFileSize( listing.GetValue( index ) ) > 0L )
					MainForm4.Options.SourceFiles.Add( listing.GetValue( index ) );
			}
			string joined = string.Empty;
			for( int index = 0; index < MainForm4.Options.SourceFiles.GetCount(); index++ )
				joined = joined + MainForm4.Options.SourceFiles.GetItem( index ) + StringResolver.Resolve( 963747113 );
			if( joined.Length > 0 )
				joined = joined.Substring( 0, joined.Length - 1 );
			MainForm4.Sessions.SaveSource( string.Empty, joined, mode );
		}
	} //end SaveSelection

	///<summary>
	///Clean up any resources being used.
	///</summary>
	protected override void Dispose(bool disposing) {
		if( disposing && ( components != null ) )
			components.Dispose();
		base.Dispose(disposing);
	} //end Dispose

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	void InitializeComponent(){
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof(TransferForm) );
		this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
		this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.glassPanelPourcent = new RoundedGroupBox();
		this.browseDestinationButton = new System.Windows.Forms.Button();
		this.destinationTextBox = new System.Windows.Forms.TextBox();
		this.startButton = new System.Windows.Forms.Button();
		this.startToolButton = new System.Windows.Forms.Button();
		this.glassPanelOptions = new RoundedGroupBox();
		this.optionsButton = new System.Windows.Forms.Button();
		this.titlesComboBox = new System.Windows.Forms.ComboBox();
		this.glassPanelSource = new RoundedGroupBox();
		this.directoriesButton = new System.Windows.Forms.Button();
		this.drivesComboBox = new System.Windows.Forms.ComboBox();
		this.browseImageButton = new System.Windows.Forms.Button();
		this.imageTextBox = new System.Windows.Forms.TextBox();
		this.imageRadioButton = new System.Windows.Forms.RadioButton();
		this.driveRadioButton = new System.Windows.Forms.RadioButton();
		this.glassPanelPourcent.SuspendLayout();
		this.glassPanelOptions.SuspendLayout();
		this.glassPanelSource.SuspendLayout();
		this.SuspendLayout();
		// 
		// glassPanelPourcent
		// 
		this.glassPanelPourcent.BackColor = System.Drawing.Color.Transparent;
		this.glassPanelPourcent.Controls.Add( this.browseDestinationButton );
		this.glassPanelPourcent.Controls.Add( this.destinationTextBox );
		this.glassPanelPourcent.Controls.Add( this.startButton );
		this.glassPanelPourcent.Controls.Add( this.startToolButton );
		this.glassPanelPourcent.CornerRadius( 10F );
		this.glassPanelPourcent.DashPattern( new float[] {
    5F,
    5F} );
		this.glassPanelPourcent.ForeColor = System.Drawing.Color.White;
		this.glassPanelPourcent.GradientAngle( 90F );
		this.glassPanelPourcent.GradientStartColor( System.Drawing.Color.DeepSkyBlue );
		this.glassPanelPourcent.GradientEndColor( System.Drawing.Color.Fuchsia );
		this.glassPanelPourcent.FillColor( System.Drawing.Color.White );
		this.glassPanelPourcent.BorderColor( System.Drawing.Color.DodgerBlue );
		this.glassPanelPourcent.BorderWidth( 5 );
		this.glassPanelPourcent.GradientType( RoundedGroupBox.GradientType2.Linear );
		this.glassPanelPourcent.BorderDashStyle( System.Drawing.Drawing2D.DashStyle.Solid );
		this.glassPanelPourcent.Location = new System.Drawing.Point(12, 339);
		this.glassPanelPourcent.MinimumSize = new System.Drawing.Size(158, 0);
		this.glassPanelPourcent.Name = "glassPanelPourcent";
		this.glassPanelPourcent.Size = new System.Drawing.Size(570, 151);
		this.glassPanelPourcent.TabIndex = 7;
		this.glassPanelPourcent.TabStop = false;
		this.glassPanelPourcent.Text = "  Mp4toMvCD";
		// 
		// browseDestinationButton
		// 
		this.browseDestinationButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.browseDestinationButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.browseDestinationButton.Location = new System.Drawing.Point( 483, 57 );
		this.browseDestinationButton.Name = "browseDestinationButton";
		this.browseDestinationButton.Size = new System.Drawing.Size( 75, 23 );
		this.browseDestinationButton.TabIndex = 1;
		this.browseDestinationButton.Text = "Refresh";
		this.browseDestinationButton.Click += new System.EventHandler( this.browseDestinationButton_Click );
		// 
		// destinationTextBox
		// 
		this.destinationTextBox.Location = new System.Drawing.Point( 14, 57 );
		this.destinationTextBox.Name = "destinationTextBox";
		this.destinationTextBox.ReadOnly = true;
		this.destinationTextBox.Size = new System.Drawing.Size( 440, 20 );
		this.destinationTextBox.TabIndex = 0;
		this.destinationTextBox.Text = "Your compiled file(s) will be copied to the destination path.";
		// 
		// startButton
		// 
		this.startButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.startButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.startButton.Location = new System.Drawing.Point( 14, 100 );
		this.startButton.Name = "startButton";
		this.startButton.Size = new System.Drawing.Size( 152, 23 );
		this.startButton.TabIndex = 3;
		this.startButton.Text = "Start";
		this.startButton.Click += new System.EventHandler( this.startButton_Click );
		// 
		// startToolButton
		// 
		this.startToolButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.startToolButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.startToolButton.Location = new System.Drawing.Point( 217, 100 );
		this.startToolButton.Name = "startToolButton";
		this.startToolButton.Size = new System.Drawing.Size( 152, 23 );
		this.startToolButton.TabIndex = 4;
		this.startToolButton.Text = "Start";
		this.startToolButton.Click += new System.EventHandler( this.compileButton_Click );
		// 
		// glassPanelOptions
		// 
		this.glassPanelOptions.BackColor = System.Drawing.Color.Transparent;
		this.glassPanelOptions.Controls.Add( this.optionsButton );
		this.glassPanelOptions.Controls.Add( this.titlesComboBox );
		this.glassPanelOptions.CornerRadius( 10F );
		this.glassPanelOptions.DashPattern( new float[] {
    5F,
    5F} );
		this.glassPanelOptions.ForeColor = System.Drawing.Color.White;
		this.glassPanelOptions.GradientAngle( 90F );
		this.glassPanelOptions.GradientStartColor( System.Drawing.Color.DeepSkyBlue );
		this.glassPanelOptions.GradientEndColor( System.Drawing.Color.Fuchsia );
		this.glassPanelOptions.FillColor( System.Drawing.Color.White );
		this.glassPanelOptions.BorderColor( System.Drawing.Color.DodgerBlue );
		this.glassPanelOptions.BorderWidth( 5 );
		this.glassPanelOptions.GradientType( RoundedGroupBox.GradientType2.Linear );
		this.glassPanelOptions.BorderDashStyle( System.Drawing.Drawing2D.DashStyle.Solid );
		this.glassPanelOptions.Location = new System.Drawing.Point( 12, 224 );
		this.glassPanelOptions.MinimumSize = new System.Drawing.Size( 158, 0 );
		this.glassPanelOptions.Name = "glassPanelOptions";
		this.glassPanelOptions.Size = new System.Drawing.Size( 570, 109 );
		this.glassPanelOptions.TabIndex = 6;
		this.glassPanelOptions.TabStop = false;
		this.glassPanelOptions.Text = "   Options";
		// 
		// optionsButton
		// 
		this.optionsButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.optionsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.optionsButton.Location = new System.Drawing.Point( 241, 75 );
		this.optionsButton.Name = "optionsButton";
		this.optionsButton.Size = new System.Drawing.Size( 128, 23 );
		this.optionsButton.TabIndex = 1;
		this.optionsButton.Text = "Browse";
		this.optionsButton.Click += new System.EventHandler( this.optionsButton_Click );
		// 
		// titlesComboBox
		// 
		this.titlesComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
		this.titlesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.titlesComboBox.Location = new System.Drawing.Point( 14, 48 );
		this.titlesComboBox.Name = "titlesComboBox";
		this.titlesComboBox.Size = new System.Drawing.Size( 544, 21 );
		this.titlesComboBox.TabIndex = 0;
		this.titlesComboBox.SelectedIndexChanged += new System.EventHandler( this.optionsComboBox_SelectedIndexChanged );
		// 
		// glassPanelSource
		// 
		this.glassPanelSource.BackColor = System.Drawing.Color.Transparent;
		this.glassPanelSource.Controls.Add( this.directoriesButton );
		this.glassPanelSource.Controls.Add( this.drivesComboBox );
		this.glassPanelSource.Controls.Add( this.browseImageButton );
		this.glassPanelSource.Controls.Add( this.driveRadioButton );
		this.glassPanelSource.Controls.Add( this.imageTextBox );
		this.glassPanelSource.Controls.Add( this.imageRadioButton );
		this.glassPanelSource.CornerRadius( 10F );
		this.glassPanelSource.DashPattern( new float[] {
    5F,
    5F} );
		this.glassPanelSource.ForeColor = System.Drawing.Color.White;
		this.glassPanelSource.GradientAngle( 90F );
		this.glassPanelSource.GradientStartColor( System.Drawing.Color.DeepSkyBlue );
		this.glassPanelSource.GradientEndColor( System.Drawing.Color.Fuchsia );
		this.glassPanelSource.FillColor( System.Drawing.Color.White );
		this.glassPanelSource.BorderColor( System.Drawing.Color.DodgerBlue );
		this.glassPanelSource.BorderWidth( 5 );
		this.glassPanelSource.GradientType( RoundedGroupBox.GradientType2.Linear );
		this.glassPanelSource.BorderDashStyle( System.Drawing.Drawing2D.DashStyle.Solid );
		this.glassPanelSource.Location = new System.Drawing.Point( 12, 12 );
		this.glassPanelSource.MinimumSize = new System.Drawing.Size( 158, 0 );
		this.glassPanelSource.Name = "glassPanelSource";
		this.glassPanelSource.Size = new System.Drawing.Size( 570, 206 );
		this.glassPanelSource.TabIndex = 5;
		this.glassPanelSource.TabStop = false;
		this.glassPanelSource.Text = "  Source";
		// 
		// directoriesButton
		// 
		this.directoriesButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.directoriesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.directoriesButton.Location = new System.Drawing.Point( 241, 175 );
		this.directoriesButton.Name = "directoriesButton";
		this.directoriesButton.Size = new System.Drawing.Size( 128, 23 );
		this.directoriesButton.TabIndex = 4;
		this.directoriesButton.Text = "Directorie(s) List...";
		this.directoriesButton.Click += new System.EventHandler( this.directoriesButton_Click );
		// 
		// drivesComboBox
		// 
		this.drivesComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
		this.drivesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.drivesComboBox.Location = new System.Drawing.Point( 14, 80 );
		this.drivesComboBox.Name = "drivesComboBox";
		this.drivesComboBox.Size = new System.Drawing.Size( 544, 21 );
		this.drivesComboBox.TabIndex = 5;
		this.drivesComboBox.SelectedIndexChanged += new System.EventHandler( this.drivesComboBox_SelectedIndexChanged );
		// 
		// browseImageButton
		// 
		this.browseImageButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.browseImageButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.browseImageButton.Location = new System.Drawing.Point( 483, 134 );
		this.browseImageButton.Name = "browseImageButton";
		this.browseImageButton.Size = new System.Drawing.Size( 75, 23 );
		this.browseImageButton.TabIndex = 3;
		this.browseImageButton.Text = "Convert...";
		this.browseImageButton.Click += new System.EventHandler( this.browseImageButton_Click );
		// 
		// imageTextBox
		// 
		this.imageTextBox.Location = new System.Drawing.Point( 14, 137 );
		this.imageTextBox.Name = "imageTextBox";
		this.imageTextBox.ReadOnly = true;
		this.imageTextBox.Size = new System.Drawing.Size( 451, 20 );
		this.imageTextBox.TabIndex = 2;
		this.imageTextBox.Text = "c:\\myIsoFormat.iso";
		// 
		// imageRadioButton
		// 
		this.imageRadioButton.BackColor = System.Drawing.Color.Transparent;
		this.imageRadioButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.imageRadioButton.Location = new System.Drawing.Point( 14, 107 );
		this.imageRadioButton.Name = "imageRadioButton";
		this.imageRadioButton.Size = new System.Drawing.Size( 536, 24 );
		this.imageRadioButton.TabIndex = 1;
		this.imageRadioButton.Text = "I want to select an isofile... (Note: An isofile can be created from your physica" +
			"l DVD.)";
		this.imageRadioButton.UseVisualStyleBackColor = false;
		this.imageRadioButton.CheckedChanged += new System.EventHandler( this.optionRadioButton_CheckedChanged );
		// 
		// driveRadioButton
		// 
		this.driveRadioButton.BackColor = System.Drawing.Color.Transparent;
		this.driveRadioButton.Cursor = System.Windows.Forms.Cursors.Hand;
		this.driveRadioButton.Location = new System.Drawing.Point( 14, 50 );
		this.driveRadioButton.Name = "driveRadioButton";
		this.driveRadioButton.Size = new System.Drawing.Size( 544, 24 );
		this.driveRadioButton.TabIndex = 0;
		this.driveRadioButton.Text = "I want to use available drive...  (Only the drives with DVD with video files will" +
			" appear.)";
		this.driveRadioButton.UseVisualStyleBackColor = false;
		this.driveRadioButton.CheckedChanged += new System.EventHandler( this.optionRadioButton_CheckedChanged );
		// 
		// TransferForm
		// 
		this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
		this.ClientSize = new System.Drawing.Size( 595, 502 );
		this.Controls.Add( this.glassPanelPourcent );
		this.Controls.Add( this.glassPanelOptions );
		this.Controls.Add( this.glassPanelSource );
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
		this.MaximizeBox = false;
		this.Name = "X2008";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "NeoDivX2008";
		this.glassPanelPourcent.ResumeLayout( false );
		this.glassPanelPourcent.PerformLayout();
		this.glassPanelOptions.ResumeLayout( false );
		this.glassPanelSource.ResumeLayout( false );
		this.glassPanelSource.PerformLayout();
		this.ResumeLayout( false );

	} //end InitializeComponent
	#endregion

} //end TransferForm

[global::System.CodeDom.Compiler.GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0" )]
[global::System.Diagnostics.DebuggerNonUserCode]
internal sealed class ImageResources {
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;
    internal ImageResources() {}
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if( object.ReferenceEquals( resourceMan, null ) ) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager( "NeoDivX2008.OneD", typeof( ImageResources ).Assembly );
            resourceMan = temp;
        }
        return resourceMan;
    } //end GetResourceManager
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    } //end GetCulture
    internal static void SetCulture( global::System.Globalization.CultureInfo value ) {
        resourceCulture = value;
    } //end SetCulture
    internal static global::System.Drawing.Bitmap GetBitmap01() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963770976 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap01
    internal static global::System.Drawing.Bitmap GetBitmap02() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963770951 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap02
    internal static global::System.Drawing.Bitmap GetBitmap03() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963771048 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap03
    internal static global::System.Drawing.Bitmap GetBitmap04() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963771020 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap04
    internal static global::System.Drawing.Bitmap GetBitmap05() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963771026 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap05
    internal static global::System.Drawing.Bitmap GetBitmap06() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963771126 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap06
    internal static global::System.Drawing.Bitmap GetBitmap07() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963771093 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap07
    internal static global::System.Drawing.Bitmap GetBitmap08() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769657 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap08
    internal static global::System.Drawing.Bitmap GetBitmap09() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769603 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap09
    internal static global::System.Drawing.Bitmap GetBitmap10() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769700 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap10
    internal static global::System.Drawing.Bitmap GetBitmap11() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769678 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap11
    internal static global::System.Drawing.Bitmap GetBitmap12() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769686 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap12
    internal static global::System.Drawing.Bitmap GetBitmap13() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769785 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap13
    internal static global::System.Drawing.Bitmap GetBitmap14() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769756 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap14
    internal static global::System.Drawing.Bitmap GetBitmap15() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769825 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap15
    internal static global::System.Drawing.Bitmap GetBitmap16() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769797 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap16
    internal static global::System.Drawing.Bitmap GetBitmap17() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769387 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap17
    internal static global::System.Drawing.Bitmap GetBitmap18() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769359 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap18
    internal static global::System.Drawing.Bitmap GetBitmap19() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769362 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap19
    internal static global::System.Drawing.Bitmap GetBitmap20() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769462 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap20
    internal static global::System.Drawing.Bitmap GetBitmap21() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769432 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap21
    internal static global::System.Drawing.Bitmap GetBitmap22() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769533 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap22
    internal static global::System.Drawing.Bitmap GetBitmap23() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769479 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap23
    internal static global::System.Drawing.Bitmap GetBitmap24() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769583 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap24
    internal static global::System.Drawing.Bitmap GetBitmap25() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769590 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap25
    internal static global::System.Drawing.Bitmap GetBitmap26() {
        object obj = GetResourceManager().GetObject( StringResolver.Resolve( 963769547 ), resourceCulture );
        return ( ( global::System.Drawing.Bitmap )( obj ) );
    } //end GetBitmap26
} //end ImageResources
