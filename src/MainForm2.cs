/*
 * Lets a user choose a source folder, lists its titles in PageList with each title's tracks in
 * EntryList, and shows a size total and compression percentage against a target size.
 * SourceButton_Click runs RebuildPageData, which fills PageEntries with one ScanRecord per
 * PageList row. Only after that does it set IsReady, and most event handlers ignore input until
 * then. Selecting a row calls SelectPage, which copies that row's entries into EntryList and
 * forces a preview frame through MainForm4.Options. Export copies the checked titles into
 * ExportBatchData for DownloadProgressForm. HuffmanTree builds a 9-bit lookup table with subtables
 * from code lengths and decodes symbols from a BitReader.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

public sealed class MainForm2 : Form
{
    public string InputPath;

    public string OutputFolder;

    /// <summary>
    /// PageList row whose entries are shown in EntryList. SelectPage sets it to -1 while it refills
    /// the list, so EntryList_ItemCheck ignores check events raised by that refill.
    /// </summary>
    public int ActiveItemIndex;

    /// <summary>
    /// False until a source has been loaded; the selection, check, timer and slider handlers return
    /// early while it is false.
    /// </summary>
    public bool IsReady;

    /// <summary>
    /// Last frame passed to ShowFrame. Setting it to -1 makes the next request count as a new
    /// frame.
    /// </summary>
    public int ShownFrame;

    public int PreviousIndex;

    /// <summary>
    /// Title number parsed from field 2 of the selected row's info text and passed to OpenPreview.
    /// </summary>
    public int SelectedTitleNumber;

    /// <summary>
    /// Makes the first ShowFrame call forced and marks the preview as closed before it opens.
    /// </summary>
    public bool IsFirstRun;

    /// <summary>
    /// Counts preview openings; ShowFrame reloads the options file through CommitCurrentFile once
    /// this passes 10.
    /// </summary>
    public int PreviewOpenCount;

    private TextDegrader titleDegrader;

    private IContainer components;

    private Panel previewPanel;

    private TreeView treeView;

    private ListBox logListBox;

    public ListView PageList;

    public ListView EntryList;

    private ColumnHeader titleColumn;

    private ColumnHeader durationColumn;

    private ColumnHeader trackColumn;

    private FolderBrowserDialog folderBrowserDialog;

    private Timer refreshTimer;

    private ColumnHeader sizeColumn;

    private ListView auxList;

    private ColumnHeader auxNameColumn;

    private ColumnHeader auxValueColumn;

    private Label summaryLabel;

    private Label targetSizeLabel;

    private TextBox targetSizeTextBox;

    private OpenFileDialog openFileDialog;

    private Button sourceButton;

    private Button exportButton;

    private Slider positionSlider;

    public FrameBuffer PrimaryBuffer = new FrameBuffer();

    public FrameBuffer SecondaryBuffer = new FrameBuffer();

    /// <summary>
    /// Indexed by PageList row, so there is room for 200 rows; RebuildPageData replaces each slot,
    /// and later edits go into the Selected flags of its entries.
    /// </summary>
    public ScanRecord[] PageEntries = new ScanRecord[200];

    /// <summary>
    /// Cleared and refilled on each export with the ScanRecords of the checked titles.
    /// </summary>
    public ScanBatch ExportBatchData = new ScanBatch();

    public ColumnGrid FrameList = new ColumnGrid();

    public ColumnGrid TempList = new ColumnGrid();

    public ColumnGrid FileCache = new ColumnGrid();

    public ColumnGrid PathList = new ColumnGrid();

    public CellList LanguageFiles = new CellList();

    public CellList StateB = new CellList();

    private ControlStateTracker sourceButtonTracker = new ControlStateTracker();

    private ControlStateTracker exportButtonTracker = new ControlStateTracker();

    public MainForm2()
    {
        InitializeComponent();
        FormPainter.ApplyTheme(this);
        titleDegrader = new TextDegrader(this, StringResolver.Resolve(963747683));
        TextUtil.Trace(StringResolver.Resolve(963764083));
        // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make the form paint through an
        // off-screen buffer.
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        UpdateStyles();
        sourceButton.Text = StringResolver.Resolve(963764138);
        exportButton.Text = StringResolver.Resolve(963764150);
        // Both buttons are attached with the same arguments, so they share the same tracker setup.
        sourceButtonTracker.Attach(this, sourceButton, 3, StringResolver.Resolve(963764098));
        exportButtonTracker.Attach(this, exportButton, 3, StringResolver.Resolve(963764098));
        PreviewOpenCount = 0;
        TextUtil.Trace(StringResolver.Resolve(963764119));
        TextUtil.Trace(StringResolver.Resolve(963764192));
        ActiveItemIndex = 0;
        IsReady = false;
        titleColumn.Text = StringResolver.Resolve(963764210);
        durationColumn.Text = StringResolver.Resolve(963764166);
        trackColumn.Text = StringResolver.Resolve(963764186);
        sizeColumn.Text = StringResolver.Resolve(963763758);
        summaryLabel.Text = string.Empty;
        // The first ShowFrame after loading opens the preview, because this flag forces it.
        IsFirstRun = true;
        positionSlider.Value(0);
        targetSizeLabel.Text = StringResolver.Resolve(963763773);
        targetSizeTextBox.Text = StringResolver.Resolve(963763715);
        PreviousIndex = -1;
        SelectedTitleNumber = -1;
        StateB.Clear();
    }

    public static string TextForIndex(int index)
    {
        // Delegates to the shared string table held by MainForm4.
        return MainForm4.Strings.Get(index);
    }

    /// <summary>
    /// SelectedIndexChanged also fires when a row is deselected; with MultiSelect off, the loop
    /// finds at most one row, and a count of zero means nothing is selected.
    /// </summary>
    private void PageList_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!IsReady)
        {
            return;
        }
        int selectedIndex = 0;
        int selectedCount = 0;
        foreach (ListViewItem item in PageList.SelectedItems)
        {
            selectedIndex = item.Index;
            selectedCount++;
        }
        if (selectedCount <= 0)
        {
            return;
        }
        SelectPage(selectedIndex);
    }

    /// <summary>
    /// Returns at once for the page already shown, so re-selecting a row does not rebuild the list
    /// or reopen the preview.
    /// </summary>
    public void SelectPage(int page)
    {
        if (ActiveItemIndex == page)
        {
            return;
        }
        ActiveItemIndex = -1;
        ShownFrame = -1;
        EntryList.Items.Clear();
        for (int i = 0; i < PageEntries[page].Count; i++)
        {
            // A page whose first entry has title set or number -1 (the placeholder RebuildPageData
            // adds when no tracks were found) puts no rows into EntryList.
            if (PageEntries[page].Entries[0].TitleSet != -1 && PageEntries[page].Entries[0].TitleNumber != -1)
            {
                ListViewItem entryItem = EntryList.Items.Add(PageEntries[page].Entries[i].Name);
                entryItem.SubItems.Add(PageEntries[page].Entries[i].SizeText);
                entryItem.Checked = PageEntries[page].Entries[i].Selected;
            }
        }
        ActiveItemIndex = page;
        // Column 2 of the row holds delimited info; field 3 is the source and field 2 is the title
        // number, and an unparsable number becomes 0.
        string info = PageList.Items[page].SubItems[2].Text;
        MainForm4.Options.SetSource(TextUtil.GetField(3, info, StringResolver.Resolve(963747113)));
        int number = TextUtil.ToInt(TextUtil.GetField(2, info, StringResolver.Resolve(963747113)), 0);
        SelectedTitleNumber = number;
        logListBox.Items.Add(string.Format(StringResolver.Resolve(963763732), number));
        positionSlider.Value(0);
        MainForm4.Options.IsPreviewOpen = false;
        // Closing the preview above makes this forced frame reopen it for the new source.
        ShowFrame(0, true);
        RecalculateSummary();
    }

    /// <summary>
    /// Copies the new check state into the active page's entry, so checkboxes keep their state when
    /// the user switches pages. e.Index matches the entry index because SelectPage adds rows in
    /// entry order.
    /// </summary>
    private void EntryList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        if (e.Index < 0)
        {
            return;
        }
        if (ActiveItemIndex < 0)
        {
            return;
        }
        if (e.NewValue == CheckState.Checked)
        {
            PageEntries[ActiveItemIndex].Entries[e.Index].Selected = true;
        }
        else
        {
            PageEntries[ActiveItemIndex].Entries[e.Index].Selected = false;
        }
    }

    /// <summary>
    /// Sums, in MiB (bytes / 1048576), the Weight of each checked, real page plus the Size of its
    /// selected entries. It then sets compression = (1 - target / total) * 100, clamped to 0..100.
    /// For example, a total of 8964 MiB with a target of 4482 gives 50%, and a total of 3000 gives
    /// a negative value that is clamped to 0.
    /// </summary>
    public void RecalculateSummary()
    {
        double totalSize = 0.0;
        for (int page = 0; page < PageList.Items.Count; page++)
        {
            if (PageList.Items[page].Checked)
            {
                if (PageEntries[page].Entries[0].TitleSet != -1 && PageEntries[page].Entries[0].TitleNumber != -1)
                {
                    totalSize += PageEntries[page].Weight / 1048576.0;
                }
                for (int entry = 0; entry < PageEntries[page].Count; entry++)
                {
                    // While ActiveItemIndex is -1, during a page switch or right after loading,
                    // entry sizes are left out of the total.
                    if (PageEntries[page].Entries[entry].Selected && ActiveItemIndex >= 0 && PageEntries[page].Entries[0].TitleSet != -1
                        && PageEntries[page].Entries[0].TitleNumber != -1)
                    {
                        totalSize += PageEntries[page].Entries[entry].Size / 1048576.0;
                    }
                }
            }
        }
        // Non-numeric or non-positive text becomes 1, so the percentage is then close to 100 for
        // any non-empty selection.
        double targetSize = TextUtil.ToInt(targetSizeTextBox.Text, 0);
        if (targetSize <= 0.0)
        {
            targetSize = 1.0;
        }
        double compression = 0.0;
        // With nothing selected the total is 0; this guard keeps the percentage at 0 instead of
        // dividing by zero.
        if (totalSize != 0.0)
        {
            compression = (1.0 - targetSize / totalSize) * 100.0;
        }
        if (compression < 0.0)
        {
            compression = 0.0;
        }
        if (compression > 100.0)
        {
            compression = 100.0;
        }
        summaryLabel.Text = string.Format(StringResolver.Resolve(963763818), StringResolver.Resolve(963763826), compression.ToString(StringResolver.Resolve(963745426)),
            totalSize.ToString(StringResolver.Resolve(963745070)));
        summaryLabel.Update();
    }

    /// <summary>
    /// Checking a box on a row other than the active one also selects that row, which raises
    /// SelectedIndexChanged and so calls SelectPage.
    /// </summary>
    private void PageList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        if (!IsReady)
        {
            return;
        }
        if (e.Index != ActiveItemIndex)
        {
            PageList.Items[e.Index].Selected = true;
        }
    }

    /// <summary>
    /// Runs once per second (Interval 1000), so entry check changes, which do not recalculate on
    /// their own, reach the summary label within a second.
    /// </summary>
    private void RefreshTimer_Tick(object sender, EventArgs e)
    {
        if (!IsReady)
        {
            return;
        }
        RecalculateSummary();
    }

    /// <summary>
    /// Keeps the target size within 0..9999 by rewriting out-of-range text. Rewriting Text raises
    /// this handler again, and the rewritten value then passes both checks.
    /// </summary>
    private void TargetSizeTextBox_TextChanged(object sender, EventArgs e)
    {
        int size = TextUtil.ToInt(targetSizeTextBox.Text, 4482);
        if (size < 0)
        {
            size = 4482;
            targetSizeTextBox.Text = StringResolver.Resolve(963763715);
        }
        if (size > 9999)
        {
            size = 9999;
            targetSizeTextBox.Text = StringResolver.Resolve(963763887);
        }
    }

    /// <summary>
    /// Runs the same reset, load and apply steps that begin RebuildPageData, against the same file
    /// under InputPath.
    /// </summary>
    public void CommitCurrentFile()
    {
        MainForm4.Options.Reset();
        MainForm4.Options.LoadFile(TextUtil.Combine(InputPath, StringResolver.Resolve(963746096)));
        MainForm4.Options.Apply();
    }

    /// <summary>
    /// Empties FileCache and, if the temp subfolder exists, loads it into FileCache and deletes
    /// each value it holds. Each failed deletion is ignored, so one stuck file does not stop the
    /// rest. Both subfolders are then created, and a failure there is also ignored.
    /// </summary>
    public void CleanTempFiles(string folder)
    {
        FileCache.ClearAll();
        string tempFolder = TextUtil.Combine(folder, StringResolver.Resolve(963745437));
        string workFolder = TextUtil.Combine(folder, StringResolver.Resolve(963763872));
        if (TextUtil.DirectoryExists(tempFolder))
        {
            FileCache.LoadFileInto(tempFolder, false);
            for (int i = 0; i < FileCache.GetRowCount(); i++)
            {
                try
                {
                    TextUtil.DeleteFile(FileCache.GetValue(i));
                }
                catch
                {
                }
            }
        }
        try
        {
            TextUtil.CreateDirectory(tempFolder);
            TextUtil.CreateDirectory(workFolder);
        }
        catch
        {
        }
    }

    private void SourceButton_Click(object sender, EventArgs e)
    {
        FolderSelectForm dialog = new FolderSelectForm();
        dialog.Prepare();
        dialog.ShowDialog();
        dialog.Dispose();
        // An empty path means the dialog was dismissed without a choice, and the current data is
        // left as it is.
        if (dialog.SelectedPath == string.Empty)
        {
            return;
        }
        sourceButtonTracker.SetEnabled(false);
        sourceButtonTracker.Reset();
        // DoEvents lets the disabled button and other pending messages repaint before the long
        // rebuild blocks the UI thread.
        Application.DoEvents();
        InputPath = dialog.SelectedPath;
        Application.DoEvents();
        ProgressForm2 progress = new ProgressForm2();
        progress.Show();
        RebuildPageData();
        // Setting -1 before enabling IsReady makes the SelectPage triggered below differ from the
        // current page, so it always fills EntryList.
        ActiveItemIndex = -1;
        IsReady = true;
        int longestDuration = 0;
        int longestIndex = 0;
        for (int i = 0; i < PageList.Items.Count; i++)
        {
            string duration = PageList.Items[i].SubItems[1].Text;
            // Reads two characters at positions 1, 4 and 7 of the duration text, which fits an
            // hh:mm:ss layout counted from 1. For example, 01:23:45 gives 3600 + 1380 + 45 = 5025
            // seconds.
            int seconds = TextUtil.ToInt(TextUtil.Mid(duration, 1, 2), 0) * 3600 + TextUtil.ToInt(TextUtil.Mid(duration, 4, 2), 0) * 60 +
                TextUtil.ToInt(TextUtil.Mid(duration, 7, 2), 0);
            // The strict comparison keeps the first of equally long titles; if every duration
            // parses as 0, row 0 is chosen.
            if (seconds > longestDuration)
            {
                longestDuration = seconds;
                longestIndex = i;
            }
        }
        // With no titles, the progress window is closed, the button is re-enabled and the form is
        // made visible before returning.
        if (PageList.Items.Count <= 0)
        {
            progress.Hide();
            progress.Dispose();
            sourceButtonTracker.SetEnabled(true);
            Visible = true;
            ShowInTaskbar = true;
            return;
        }
        // IsReady is already true, so selecting this row runs SelectPage and checking it runs
        // PageList_ItemCheck; the recalculation then includes the new check.
        PageList.Items[longestIndex].Selected = true;
        PageList.Items[longestIndex].Checked = true;
        RecalculateSummary();
        progress.Hide();
        progress.Dispose();
        sourceButtonTracker.SetEnabled(true);
    }

    /// <summary>
    /// Repeat requests for the same frame are skipped, except on the first run. A call that is not
    /// forced only records the frame. A forced call opens the preview if it is marked closed, seeks
    /// to the frame, and after more than 10 openings resets the count and reloads the options file.
    /// </summary>
    public void ShowFrame(int frame, bool force)
    {
        if (ShownFrame == frame && !IsFirstRun)
        {
            return;
        }
        ShownFrame = frame;
        if (IsFirstRun)
        {
            force = true;
            MainForm4.Options.IsPreviewOpen = false;
            IsFirstRun = false;
        }
        if (force)
        {
            if (!MainForm4.Options.IsPreviewOpen)
            {
                MainForm4.Options.OpenPreview(previewPanel.Handle, SelectedTitleNumber, MainForm4.Options.GetSource(), previewPanel.Width, previewPanel.Height);
                MainForm4.Options.IsPreviewOpen = true;
                PreviewOpenCount++;
            }
            MainForm4.Options.SeekFrame(frame);
            if (PreviewOpenCount > 10)
            {
                PreviewOpenCount = 0;
                CommitCurrentFile();
            }
        }
    }

    /// <summary>
    /// Rebuilds every ScanRecord from the source. For each row it parses the info fields, loads the
    /// runner's records for that source and uses EntryList as a scratch list of their names. Each
    /// track becomes an entry with kind 0, 1 for audio or 2 for subtitle (subtitle wins if both
    /// flags are set). The first non-subtitle track whose normalized name contains the preferred
    /// language is selected.
    /// </summary>
    public void RebuildPageData()
    {
        MacroRunner runner = new MacroRunner();
        runner.Reset();
        MainForm4.Options.Reset();
        MainForm4.Options.LoadFile(TextUtil.Combine(InputPath, StringResolver.Resolve(963746096)));
        MainForm4.Options.Apply();
        MainForm4.Options.FillTitleList(PageList, true);
        MainForm4.Options.FillAuxList(auxList);
        for (int i = 0; i < PageList.Items.Count; i++)
        {
            PageList.Items[i].Checked = false;
        }
        string languageFile = TextUtil.Combine(MainForm4.Paths.GetBaseFolder(), StringResolver.Resolve(963763889));
        LanguageFiles.Clear();
        LanguageFiles.Add(languageFile);
        string preferredLanguage = TextUtil.Normalize(MainForm4.Paths.GetPreferredLanguage(LanguageFiles));
        for (int page = 0; page < PageList.Items.Count; page++)
        {
            string info = PageList.Items[page].SubItems[2].Text;
            string source = TextUtil.GetField(3, info, StringResolver.Resolve(963747113));
            int titleSet = TextUtil.ToInt(TextUtil.GetField(1, info, StringResolver.Resolve(963747113)), 0);
            int titleNumber = TextUtil.ToInt(TextUtil.GetField(2, info, StringResolver.Resolve(963747113)), 0);
            // Parses the same field 3 as the source string; this value is used only in the log
            // line.
            int sourceNumber = TextUtil.ToInt(TextUtil.GetField(3, info, StringResolver.Resolve(963747113)), 0);
            MainForm4.Log.Log(string.Format(StringResolver.Resolve(963763914), page, info, titleSet, titleNumber, sourceNumber));
            MainForm4.Options.SetSource(source);
            runner.LoadRecords(MainForm4.Options.GetSource());
            string label = runner.GetTitleLabel(MainForm4.Options.GetSource(), titleSet, titleNumber);
            EntryList.Items.Clear();
            for (int record = 0; record < runner.Records.Count; record++)
            {
                EntryList.Items.Add(runner.Records.Items[record].Name);
            }
            PageEntries[page] = new ScanRecord();
            PageEntries[page].Reset();
            PageEntries[page].Label = label;
            bool lookingForDefault = true;
            bool defaultFound = false;
            for (int track = 0; track < EntryList.Items.Count; track++)
            {
                ListViewItem trackItem = EntryList.Items[track];
                string trackName = TextUtil.Normalize(trackItem.Text);
                bool selected = false;
                int kind = 0;
                if (runner.Records.Items[track].IsAudio)
                {
                    kind = 1;
                }
                if (runner.Records.Items[track].IsSubtitle)
                {
                    kind = 2;
                }
                if (trackName.IndexOf(preferredLanguage) != -1 && lookingForDefault && kind != 2)
                {
                    defaultFound = true;
                    selected = true;
                    lookingForDefault = false;
                }
                else
                {
                    selected = false;
                }
                PageEntries[page].AddEntry(trackItem.Text, selected, runner.Records.Items[track].Language, runner.Records.Items[track].TrackId, runner.Records.Items[track].Format, 0.0,
                    kind, runner.Records.Items[track].Codec, titleSet, titleNumber);
            }
            // A source without tracks gets one placeholder entry with -1 title set and number;
            // SelectPage, RecalculateSummary and export all skip such pages.
            if (EntryList.Items.Count <= 0)
            {
                PageEntries[page].AddEntry(string.Empty, false, string.Empty, -1, string.Empty, 0.0, -1, string.Empty, -1,
                    -1);
                PageEntries[page].Entries[0].Size = 0.0;
            }
            // If no track matched the preferred language, the first entry is selected instead.
            if (!defaultFound && PageEntries[page].Count > 0)
            {
                PageEntries[page].Entries[0].Selected = true;
            }
        }
        ProcessingSession session = new ProcessingSession();
        session.ReportAndSend();
        for (int page = 0; page < PageList.Items.Count; page++)
        {
            if (PageEntries[page].Entries[0].TitleSet != -1)
            {
                // The session receives title set and number plus 1, while the placeholder passes
                // -1 for both. MeasureTracks returns the record that replaces the page's slot.
                session.SelectTitle(InputPath, PageEntries[page].Entries[0].TitleSet + 1, PageEntries[page].Entries[0].TitleNumber + 1);
            }
            else
            {
                session.SelectTitle(InputPath, -1, -1);
            }
            PageEntries[page] = session.MeasureTracks(PageEntries[page]);
        }
        // Clears the scratch rows so that EntryList is empty until SelectPage fills it.
        EntryList.Items.Clear();
    }

    /// <summary>
    /// Export goes ahead only if at least one checked, real page has a selected entry of kind 1;
    /// otherwise the click does nothing. The batch below needs only a checked, real page with at
    /// least one entry, so once one page qualifies, checked pages without such a track are included
    /// too.
    /// </summary>
    private void ExportButton_Click(object sender, EventArgs e)
    {
        int exportableCount = 0;
        for (int page = 0; page < PageList.Items.Count; page++)
        {
            if (PageList.Items[page].Checked && PageEntries[page].Entries[0].TitleSet != -1
                && PageEntries[page].Entries[0].TitleNumber != -1)
            {
                int selectedTracks = 0;
                for (int entry = 0; entry < PageEntries[page].Count; entry++)
                {
                    if (PageEntries[page].Entries[entry].Selected && PageEntries[page].Entries[entry].Kind == 1)
                    {
                        selectedTracks++;
                    }
                }
                if (selectedTracks != 0)
                {
                    exportableCount++;
                }
            }
        }
        if (exportableCount <= 0)
        {
            return;
        }
        int targetSize = TextUtil.ToInt(targetSizeTextBox.Text, -1);
        // The same 0..9999 range enforced by TargetSizeTextBox_TextChanged; unparsable text
        // becomes -1 and so triggers the warning.
        if (targetSize < 0 || targetSize > 9999)
        {
            ErrorReporter.Buttons = MessageChoice.Warning;
            ErrorReporter.Prompt = StringResolver.Resolve(963762444);
            ErrorReporter.Ask(this);
            return;
        }
        if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        OutputFolder = folderBrowserDialog.SelectedPath;
        TextUtil.CreateDirectory(OutputFolder);
        ExportBatchData.Clear();
        for (int page = 0; page < PageList.Items.Count; page++)
        {
            if (PageList.Items[page].Checked && PageEntries[page].Count >= 1
                && PageEntries[page].Entries[0].TitleSet != -1 && PageEntries[page].Entries[0].TitleNumber != -1)
            {
                ExportBatchData.Add(PageEntries[page]);
            }
        }
        // The form is hidden and repainted before the temp cleanup and the modal progress dialog,
        // then shown again after the dialog closes.
        Visible = false;
        Update();
        Application.DoEvents();
        CleanTempFiles(OutputFolder);
        DownloadProgressForm progressForm = new DownloadProgressForm();
        progressForm.Start(ExportBatchData, -1, OutputFolder, 1.77, InputPath);
        progressForm.ShowDialog();
        try
        {
            progressForm.Dispose();
        }
        catch
        {
        }
        Visible = true;
    }

    /// <summary>
    /// Slider values 0..1000 (set in InitializeComponent) are passed as frame numbers, always
    /// forced.
    /// </summary>
    private void PositionSlider_ValueChanged(object sender, EventArgs e)
    {
        if (!IsReady)
        {
            return;
        }
        ShowFrame(positionSlider.Value(), true);
        Application.DoEvents();
    }

    /// <summary>
    /// Fires every 1 ms and sets the form caption to whatever the degrader returns; the degrader
    /// was built with the initial caption text.
    /// </summary>
    private void TitleTimer_Tick(object sender, EventArgs e)
    {
        Text = titleDegrader.Degrade();
    }

    /// <summary>
    /// Designer-style layout. treeView, logListBox and auxList are placed at x 808 or more, beyond
    /// the 699-pixel client width, so they are off-screen while still holding items. The two timers
    /// start enabled at 1000 ms and 1 ms.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        Timer titleTimer;
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm2));
        treeView = new TreeView();
        previewPanel = new Panel();
        logListBox = new ListBox();
        PageList = new ListView();
        titleColumn = new ColumnHeader();
        durationColumn = new ColumnHeader();
        EntryList = new ListView();
        trackColumn = new ColumnHeader();
        sizeColumn = new ColumnHeader();
        folderBrowserDialog = new FolderBrowserDialog();
        refreshTimer = new Timer(components);
        auxList = new ListView();
        auxNameColumn = new ColumnHeader();
        auxValueColumn = new ColumnHeader();
        summaryLabel = new Label();
        targetSizeLabel = new Label();
        targetSizeTextBox = new TextBox();
        openFileDialog = new OpenFileDialog();
        sourceButton = new Button();
        exportButton = new Button();
        positionSlider = new Slider();
        titleTimer = new Timer(components);
        SuspendLayout();
        treeView.Location = new System.Drawing.Point(824, 88);
        treeView.Name = StringResolver.Resolve(963747496);
        treeView.Size = new System.Drawing.Size(112, 97);
        treeView.TabIndex = 2;
        previewPanel.BackColor = Color.Black;
        previewPanel.BorderStyle = BorderStyle.Fixed3D;
        previewPanel.Location = new System.Drawing.Point(362, 292);
        previewPanel.Name = StringResolver.Resolve(963741051);
        previewPanel.Size = new System.Drawing.Size(326, 188);
        previewPanel.TabIndex = 4;
        logListBox.Location = new System.Drawing.Point(824, 192);
        logListBox.Name = StringResolver.Resolve(963762543);
        logListBox.Size = new System.Drawing.Size(144, 95);
        logListBox.TabIndex = 6;
        PageList.BackColor = SystemColors.GradientInactiveCaption;
        PageList.CheckBoxes = true;
        ListView.ColumnHeaderCollection pageColumns = PageList.Columns;
        ColumnHeader[] pageHeaders = new ColumnHeader[2];
        pageHeaders[0] = titleColumn;
        pageHeaders[1] = durationColumn;
        pageColumns.AddRange(pageHeaders);
        PageList.Cursor = Cursors.Hand;
        PageList.Font = new Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        PageList.ForeColor = Color.Black;
        PageList.FullRowSelect = true;
        PageList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        PageList.HideSelection = false;
        PageList.Location = new System.Drawing.Point(12, 63);
        PageList.MultiSelect = false;
        PageList.Name = StringResolver.Resolve(963762556);
        PageList.Size = new System.Drawing.Size(344, 417);
        PageList.TabIndex = 9;
        PageList.UseCompatibleStateImageBehavior = false;
        PageList.View = View.Details;
        PageList.SelectedIndexChanged += PageList_SelectedIndexChanged;
        PageList.ItemCheck += PageList_ItemCheck;
        titleColumn.Width = 173;
        durationColumn.Width = 161;
        EntryList.BackColor = SystemColors.GradientInactiveCaption;
        EntryList.CheckBoxes = true;
        ListView.ColumnHeaderCollection entryColumns = EntryList.Columns;
        ColumnHeader[] entryHeaders = new ColumnHeader[2];
        entryHeaders[0] = trackColumn;
        entryHeaders[1] = sizeColumn;
        entryColumns.AddRange(entryHeaders);
        EntryList.Cursor = Cursors.Hand;
        EntryList.Font = new Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        EntryList.ForeColor = Color.Black;
        EntryList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        EntryList.Location = new System.Drawing.Point(362, 63);
        EntryList.Name = StringResolver.Resolve(963762507);
        EntryList.Size = new System.Drawing.Size(326, 200);
        EntryList.TabIndex = 10;
        EntryList.UseCompatibleStateImageBehavior = false;
        EntryList.View = View.Details;
        EntryList.ItemCheck += EntryList_ItemCheck;
        trackColumn.Width = 189;
        sizeColumn.TextAlign = HorizontalAlignment.Right;
        sizeColumn.Width = 103;
        refreshTimer.Enabled = true;
        refreshTimer.Interval = 1000;
        refreshTimer.Tick += RefreshTimer_Tick;
        ListView.ColumnHeaderCollection auxColumns = auxList.Columns;
        ColumnHeader[] auxHeaders = new ColumnHeader[2];
        auxHeaders[0] = auxNameColumn;
        auxHeaders[1] = auxValueColumn;
        auxColumns.AddRange(auxHeaders);
        auxList.Location = new System.Drawing.Point(808, 312);
        auxList.Name = StringResolver.Resolve(963762519);
        auxList.Size = new System.Drawing.Size(121, 97);
        auxList.TabIndex = 14;
        auxList.UseCompatibleStateImageBehavior = false;
        auxList.View = View.List;
        summaryLabel.BackColor = Color.Transparent;
        summaryLabel.BorderStyle = BorderStyle.FixedSingle;
        summaryLabel.Font = new Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        summaryLabel.Location = new System.Drawing.Point(12, 493);
        summaryLabel.Name = StringResolver.Resolve(963762592);
        summaryLabel.Size = new System.Drawing.Size(344, 20);
        summaryLabel.TabIndex = 47;
        summaryLabel.Text = StringResolver.Resolve(963743848);
        summaryLabel.TextAlign = ContentAlignment.MiddleCenter;
        targetSizeLabel.BackColor = Color.Transparent;
        targetSizeLabel.BorderStyle = BorderStyle.FixedSingle;
        targetSizeLabel.Font = new Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        targetSizeLabel.Location = new System.Drawing.Point(362, 493);
        targetSizeLabel.Name = StringResolver.Resolve(963762608);
        targetSizeLabel.Size = new System.Drawing.Size(208, 20);
        targetSizeLabel.TabIndex = 54;
        targetSizeLabel.Text = StringResolver.Resolve(963743848);
        targetSizeTextBox.BackColor = SystemColors.Window;
        targetSizeTextBox.BorderStyle = BorderStyle.FixedSingle;
        targetSizeTextBox.Location = new System.Drawing.Point(616, 492);
        targetSizeTextBox.Name = StringResolver.Resolve(963762591);
        targetSizeTextBox.Size = new System.Drawing.Size(72, 20);
        targetSizeTextBox.TabIndex = 55;
        targetSizeTextBox.TextChanged += TargetSizeTextBox_TextChanged;
        sourceButton.Location = new System.Drawing.Point(12, 22);
        sourceButton.Name = StringResolver.Resolve(963762667);
        sourceButton.Size = new System.Drawing.Size(75, 23);
        sourceButton.TabIndex = 67;
        sourceButton.Text = StringResolver.Resolve(963762667);
        sourceButton.UseVisualStyleBackColor = true;
        sourceButton.Click += SourceButton_Click;
        exportButton.Location = new System.Drawing.Point(551, 22);
        exportButton.Name = StringResolver.Resolve(963762682);
        exportButton.Size = new System.Drawing.Size(75, 23);
        exportButton.TabIndex = 71;
        exportButton.Text = StringResolver.Resolve(963762682);
        exportButton.UseVisualStyleBackColor = true;
        exportButton.Click += ExportButton_Click;
        positionSlider.BorderColor(Color.DimGray);
        positionSlider.FillColor(Color.White);
        positionSlider.Orientation(Orientation.Horizontal);
        positionSlider.ThumbStyle(ProgressMarker.Rounded);
        positionSlider.Location = new System.Drawing.Point(362, 269);
        positionSlider.Maximum(1000);
        positionSlider.TickPlacement(ProgressMode.Standard);
        positionSlider.Minimum(0);
        positionSlider.Name = StringResolver.Resolve(963762629);
        positionSlider.Size = new System.Drawing.Size(326, 17);
        positionSlider.TabIndex = 72;
        positionSlider.ThumbColor(Color.Black);
        positionSlider.HighlightColor(Color.Azure);
        positionSlider.ThumbSize(25);
        positionSlider.Value(25);
        positionSlider.AddValueChanged(PositionSlider_ValueChanged);
        titleTimer.Enabled = true;
        titleTimer.Interval = 1;
        titleTimer.Tick += TitleTimer_Tick;
        base.ClientSize = new System.Drawing.Size(699, 522);
        base.Controls.Add(positionSlider);
        base.Controls.Add(exportButton);
        base.Controls.Add(sourceButton);
        base.Controls.Add(targetSizeTextBox);
        base.Controls.Add(targetSizeLabel);
        base.Controls.Add(summaryLabel);
        base.Controls.Add(auxList);
        base.Controls.Add(EntryList);
        base.Controls.Add(logListBox);
        base.Controls.Add(previewPanel);
        base.Controls.Add(treeView);
        base.Controls.Add(PageList);
        base.Font = new Font(StringResolver.Resolve(963747660), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.Icon = (Icon)resources.GetObject(StringResolver.Resolve(963747594));
        base.MaximizeBox = false;
        base.Name = StringResolver.Resolve(963762640);
        base.Opacity = 0.9;
        base.StartPosition = FormStartPosition.CenterScreen;
        Text = StringResolver.Resolve(963747683);
        ResumeLayout(performLayout: false);
        PerformLayout();
    }
}
/// <summary>
/// Each table entry is a short: the low 4 bits hold the code length and the higher bits hold the
/// symbol. A negative entry instead points to a subtable for codes longer than 9 bits, with the
/// subtable's bit count in the low 4 bits. The first 512 entries are indexed by 9 input bits read
/// least-significant first.
/// </summary>
public sealed class HuffmanTree
{
    /// <summary>
    /// Longest code length allowed; it also sizes the per-length count arrays.
    /// </summary>
    private static int MaxBitLength;

    private short[] tree;

    public static HuffmanTree FixedLiteralTree;

    public static HuffmanTree FixedDistanceTree;

    /// <summary>
    /// Builds the DEFLATE fixed codes once: literal lengths 8, 9, 7 and 8 for ranges 0-143,
    /// 144-255, 256-279 and 280-287, and 32 distance codes of length 5. Any failure is rethrown as
    /// a ConfigurationException.
    /// </summary>
    static HuffmanTree()
    {
        MaxBitLength = 15;
        try
        {
            byte[] codeLengths = new byte[288];
            int i = 0;
            while (i < 144)
            {
                codeLengths[i++] = 8;
            }
            while (i < 256)
            {
                codeLengths[i++] = 9;
            }
            while (i < 280)
            {
                codeLengths[i++] = 7;
            }
            while (i < 288)
            {
                codeLengths[i++] = 8;
            }
            FixedLiteralTree = new HuffmanTree(codeLengths);
            codeLengths = new byte[32];
            i = 0;
            while (i < 32)
            {
                codeLengths[i++] = 5;
            }
            FixedDistanceTree = new HuffmanTree(codeLengths);
        }
        catch (Exception)
        {
            throw new ConfigurationException(StringResolver.Resolve(963767131));
        }
    }

    public HuffmanTree(byte[] codeLengths)
    {
        BuildTree(codeLengths);
    }

    /// <summary>
    /// Assigns canonical codes, each kept left-aligned in 16 bits (code &lt;&lt; (16 - bits)).
    /// Codes of up to 9 bits fill the 512-entry main table directly; longer codes share a 9-bit
    /// prefix entry that points to a subtable.
    /// </summary>
    private void BuildTree(byte[] codeLengths)
    {
        int[] lengthCounts = new int[MaxBitLength + 1];
        int[] nextCode = new int[MaxBitLength + 1];
        for (int i = 0; i < codeLengths.Length; i++)
        {
            int bits = codeLengths[i];
            if (bits > 0)
            {
                lengthCounts[bits]++;
            }
        }
        int code = 0;
        int treeSize = 512;
        for (int bits = 1; bits <= MaxBitLength; bits++)
        {
            nextCode[bits] = code;
            code += lengthCounts[bits] << 16 - bits;
            // For lengths of 10 or more, start and end count the 9-bit prefixes those codes cover,
            // and each prefix adds 2^(bits - 9) subtable slots. For 15 bits, a span of 3 prefixes
            // adds 3 × 64 = 192 slots.
            if (bits >= 10)
            {
                int start = nextCode[bits] & 130944;
                int end = code & 130944;
                treeSize += (end - start >> 16 - bits);
            }
        }
        tree = new short[treeSize];
        int treePointer = 512;
        // Walks back down from the longest length, undoing the code totals, and gives each 9-bit
        // prefix (a step of 128 in left-aligned form) a subtable pointer. The pointer then moves
        // on by the subtable's size.
        for (int bits = MaxBitLength; bits >= 10; bits--)
        {
            int end = code & 130944;
            code -= lengthCounts[bits] << 16 - bits;
            int start = code & 130944;
            for (int i = start; i < end; i += 128)
            {
                // Indexes are bit-reversed because the reader supplies code bits least-significant
                // first.
                tree[BitReverser.Reverse(i)] = (short)(-treePointer << 4 | bits);
                treePointer += 1 << bits - 9;
            }
        }
        for (int symbol = 0; symbol < codeLengths.Length; symbol++)
        {
            int bits = codeLengths[symbol];
            if (bits != 0)
            {
                code = nextCode[bits];
                int reversedCode = BitReverser.Reverse(code);
                // A short code fills every main-table slot whose low bits match it, stepping by 1
                // << bits; a 7-bit code, for example, fills 512 / 128 = 4 slots.
                if (bits <= 9)
                {
                    do
                    {
                        tree[reversedCode] = (short)(symbol << 4 | bits);
                        reversedCode += 1 << bits;
                    }
                    while (reversedCode < 512);
                }
                else
                {
                    // The subtable is found by the low 9 reversed bits, and the remaining bits
                    // (reversedCode >> 9) index inside it, stepping until the subtable's 1 <<
                    // maxbits range is covered.
                    int subTree = tree[reversedCode & 0x1FF];
                    int subTreeLength = 1 << (subTree & 0xF);
                    subTree = -(subTree >> 4);
                    do
                    {
                        tree[subTree | (reversedCode >> 9)] = (short)(symbol << 4 | bits);
                        reversedCode += 1 << bits;
                    }
                    while (reversedCode < subTreeLength);
                }
                // Moves to the next canonical code of this length, one step in left-aligned form.
                nextCode[bits] = code + (1 << 16 - bits);
            }
        }
    }

    /// <summary>
    /// Peeks 9 bits and returns a direct entry's symbol after dropping its length. A subtable entry
    /// needs a second peek of its full bit count. A negative peek is treated as too few buffered
    /// bits, so the lookup retries with whatever is available and accepts the symbol only if its
    /// length fits. Otherwise it returns -1 without consuming input.
    /// </summary>
    public int Decode(BitReader input)
    {
        int lookahead, symbol, subTree, subBits, available;
        if ((lookahead = input.PeekBits(9)) >= 0)
        {
            short entry = tree[lookahead];
            symbol = entry;
            if (entry >= 0)
            {
                input.DropBits(symbol & 0xF);
                return symbol >> 4;
            }
            subTree = -(symbol >> 4);
            subBits = symbol & 0xF;
            if ((lookahead = input.PeekBits(subBits)) >= 0)
            {
                symbol = tree[subTree | (lookahead >> 9)];
                input.DropBits(symbol & 0xF);
                return symbol >> 4;
            }
            available = input.AvailableBits();
            lookahead = input.PeekBits(available);
            symbol = tree[subTree | (lookahead >> 9)];
            if ((symbol & 0xF) <= available)
            {
                input.DropBits(symbol & 0xF);
                return symbol >> 4;
            }
            return -1;
        }
        // With fewer than 9 bits buffered, the main table is indexed by those bits alone, and a
        // subtable pointer or an over-long code gives -1.
        int remaining = input.AvailableBits();
        lookahead = input.PeekBits(remaining);
        symbol = tree[lookahead];
        if (symbol >= 0 && (symbol & 0xF) <= remaining)
        {
            input.DropBits(symbol & 0xF);
            return symbol >> 4;
        }
        return -1;
    }
}
