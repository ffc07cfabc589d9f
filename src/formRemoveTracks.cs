/*
 * Holds the code-side halves of several WinForms dialogs plus two plain containers for scan
 * records. Each form constructor builds its controls with InitializeComponent and applies the
 * shared FormPainter theme. FilterForm and FolderSelectForm then replace control captions with
 * strings translated by numeric id. ScanRecord stores up to 100 Slot entries and ScanBatch up to
 * 1000 ScanRecord references, each appending at Count and then advancing it. ProgressForm2 exposes
 * IsRunning, which SessionController.ShowProgress polls to know when the window has finished.
 */
using System;
using System.Windows.Forms;

internal sealed partial class FilterForm : System.Windows.Forms.Form
{
	public bool IsModified;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.GroupBox groupTracks;

	private System.Windows.Forms.ComboBox comboTracks;

	private System.Windows.Forms.CheckBox checkStartProcessingNow;

	private System.Windows.Forms.CheckBox checkEmbedded;

	private System.Windows.Forms.CheckedListBox checkedListTracks;

	private System.Windows.Forms.Label labelTracks;

	private System.Windows.Forms.Button btnRemoveSelected;

	private System.Windows.Forms.Button buttonAdd;

	private System.Windows.Forms.Button buttonCancel;

	private System.Windows.Forms.RadioButton radioAudioTracks;

	private System.Windows.Forms.RadioButton radioSubtitleTracks;

	private System.Windows.Forms.RadioButton radioOthers;

	/// <summary>
	/// Fixed array of 20 strings, all null until assigned.
	/// </summary>
	public string[] Labels = new string[20];

	public FilterForm() : base()
	{
		// Must run before the caption assignments below, because it creates the controls they set.
		InitializeComponent();
		FormPainter.ApplyTheme(this);
		// Each caption comes from MainForm4.Translate by numeric id, replacing the designer text.
		buttonAdd.Text = MainForm4.Translate(10023);
		btnRemoveSelected.Text = MainForm4.Translate(10022);
		buttonCancel.Text = MainForm4.Translate(10001);
		radioAudioTracks.Text = MainForm4.Translate(3018);
		radioSubtitleTracks.Text = MainForm4.Translate(3019);
		radioOthers.Text = MainForm4.Translate(3020);
		checkEmbedded.Text = MainForm4.Translate(3017);
		checkStartProcessingNow.Text = MainForm4.Translate(3021);
	}

	/// <summary>
	/// The component container is disposed only when disposing is true, not from a finalizer, and
	/// then the base form releases its own resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}

public sealed partial class FolderSelectForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Label labelAudio;

	private System.Windows.Forms.CheckedListBox checkedListAudio;

	private System.Windows.Forms.Label labelFolder;

	private System.Windows.Forms.TextBox txtFolder;

	private System.Windows.Forms.Button buttonOk;

	private System.Windows.Forms.Button btnCancel;

	private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

	public FolderSelectForm() : base()
	{
		InitializeComponent();
		FormPainter.ApplyTheme(this);
		// Captions are translated by id after theming, so they replace the designer text.
		btnCancel.Text = MainForm4.Translate(10024);
		buttonOk.Text = MainForm4.Translate(10003);
		labelAudio.Text = MainForm4.Translate(3023);
		labelFolder.Text = MainForm4.Translate(3022);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}

public sealed partial class SettingsForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.GroupBox groupSource;

	private System.Windows.Forms.TextBox txtSource;

	private System.Windows.Forms.GroupBox groupFoldersAndFiles;

	private System.Windows.Forms.CheckBox chkPriority;

	private System.Windows.Forms.Button btnCancel;

	private System.Windows.Forms.TreeView treeSource;

	private System.Windows.Forms.CheckedListBox checkedListTitles;

	private System.Windows.Forms.CheckedListBox checkedListTracks;

	public string Title;

	/// <summary>
	/// Each of the three public grids starts empty when the form is created.
	/// </summary>
	public ColumnGrid SourceRows = new ColumnGrid();

	public ColumnGrid TargetRows = new ColumnGrid();

	public ColumnGrid ExcludedRows = new ColumnGrid();

	public SettingsForm() : base()
	{
		InitializeComponent();
		FormPainter.ApplyTheme(this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}

/// <summary>
/// Holds one scanned record and its Slot entries in a fixed array, filled from index 0 by AddEntry.
/// </summary>
public sealed class ScanRecord
{
	public int Count;
	public double Weight;
	public string Name;
	public string Code;
	public bool IsActive;
	public double Ratio;
	public string Label;
	/// <summary>
	/// Capacity is fixed at 100; the 101st AddEntry throws IndexOutOfRangeException from the array
	/// itself.
	/// </summary>
	public Slot[] Entries = new Slot[100];
	public ScanRecord()
	{
		Count = 0;
		Weight = 0d;
		IsActive = false;
	}

	/// <summary>
	/// Unlike the constructor, Reset also clears Ratio and Label and swaps in a new empty Entries
	/// array; Name and Code keep their values.
	/// </summary>
	public void Reset()
	{
		Count = 0;
		Weight = 0d;
		Ratio = 0d;
		IsActive = false;
		Label = string.Empty;
		Entries = new Slot[100];
	}

	public void AddEntry(string name, bool selected, string language, int trackId, string format, double size, int kind, string codec, int titleSet, int titleNumber)
	{
		// Count serves as the slot index and is then incremented, so entries fill 0, 1, 2 in
		// order.
		Entries[Count++] = new Slot { Name = name, Selected = selected, Language = language, TrackId = trackId, Format = format, Size = size, Kind = kind, Codec = codec, TitleSet = titleSet, TitleNumber = titleNumber };
	}
}

public sealed partial class ProgressForm2 : System.Windows.Forms.Form
{
	/// <summary>
	/// Polled by SessionController.ShowProgress, which keeps pumping events while it is true.
	/// </summary>
	public bool IsRunning;
	public int Step;
	public int Total;

	public int Done;
	public string Status;

	public double Progress;

	public int Errors;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Timer timerElapsedTime;

	private System.Windows.Forms.Timer timerIdleTime;

	private System.Windows.Forms.Label labelWorkingMP1File;

	private System.Windows.Forms.Label labelMP1File;

	private System.Windows.Forms.Label labelDuration;

	private System.Windows.Forms.Label labelDuration2;

	private System.Windows.Forms.Label labelDetectingTracks;

	private System.Windows.Forms.Label lblAudioTrackInfo;

	private System.Windows.Forms.Label lblExtractingVideo;

	private System.Windows.Forms.Label lblExtractingAudio;

	private System.Windows.Forms.Label labelExtractedFramesValue;

	private System.Windows.Forms.Label lblEncodingVideo;

	private System.Windows.Forms.Label lblMultiplexingAudioVideo;

	private System.Windows.Forms.Label labelMP2File;

	private System.Windows.Forms.Label labelMP3File;

	private System.Windows.Forms.Label labelMPEG4File;

	private System.Windows.Forms.Label labelOgmFile;

	private System.Windows.Forms.Label labelMKVFile;

	private System.Windows.Forms.Label labelAVIFile;

	private System.Windows.Forms.Label labelStatusBar;

	private System.Windows.Forms.Label labelCreatingFolders;

	private System.Windows.Forms.Label labelIndex;

	private System.Windows.Forms.Label labelElapsed;

	private System.Windows.Forms.Label labelElapsedValue;

	private System.Windows.Forms.Label labelIdle;

	private System.Windows.Forms.Label labelIdleValue;

	private System.Windows.Forms.Label labelPercent;

	private System.Windows.Forms.Label labelErrors;

	private System.Windows.Forms.ProgressBar progressBar1;

	private System.Windows.Forms.Button btnAbort;

	public ProgressForm2() : base()
	{
		InitializeComponent();
		FormPainter.ApplyTheme(this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}

/// <summary>
/// Appends record references into a fixed array of 1000; Clear only resets Count, so old references
/// stay until later Add calls overwrite them.
/// </summary>
public sealed class ScanBatch
{
	public int Count;
	public ScanRecord[] Items = new ScanRecord[1000];
	public ScanBatch()
	{
		Count = 0;
	}

	public void Clear()
	{
		Count = 0;
	}

	public void Add(ScanRecord record)
	{
		// Stores at Count and then increments it; adding a 1001st record throws
		// IndexOutOfRangeException.
		Items[Count++] = record;
	}
}
