/*
 * MainForm4 holds, as static fields, the objects every window shares: settings, language strings,
 * sessions, source options and the job queue. Other windows reach these objects through
 * MainForm4's static members. The main window itself is a column of four buttons, each opening a
 * modal window. The merge button also passes the file dialog's merge list to MergeFiles once that
 * dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The program's main window, and the hub of the objects that every window shares.
/// </summary>
public sealed partial class MainForm4 : Form
{
    /// <summary>
    /// These are created once, on first use of the class, and shared by every window, so assigning
    /// a new object here changes it for all of them.
    /// </summary>
    public static AppPaths Paths = new AppPaths();
    public static LanguageFile Strings = new LanguageFile();
    public static SettingsStore Saves = new SettingsStore();
    public static WorkFolders WorkFolders = new WorkFolders();
    public static Installer Log = new Installer();
    public static SessionController Sessions = new SessionController();
    public static SourceOptions Options = new SourceOptions();
    public static JobQueue Queue = new JobQueue();

    private Button transferButton;
    private Button backupButton;
    private Button queueButton;
    private Button mergeButton;

    public static string Translate(int id)
    {
        return Strings.Get(id);
    }

    /// <summary>
    /// Lets the windows catch up before a pass starts.
    /// </summary>
    public static void FlushSessions()
    {
        // Pending messages are handled on the calling thread, so click and timer handlers can run
        // before this call returns.
        Application.DoEvents();
    }

    public MainForm4()
    {
        transferButton = AddButton(5002, 0, delegate
        {
            // A window that closed itself in its constructor is disposed already.
            TransferForm form = new TransferForm();
            if (!form.IsDisposed)
            {
                form.ShowDialog(this);
            }
        });
        backupButton = AddButton(5003, 1, delegate { new MainForm2().ShowDialog(this); });
        queueButton = AddButton(5004, 2, delegate { new ItemSelectionForm().ShowDialog(this); });
        mergeButton = AddButton(5005, 3, delegate
        {
            FileSelectionForm form = new FileSelectionForm();
            form.ShowDialog(this);
            // MergeFiles returns when the list has fewer than two rows, so an empty list writes no
            // file.
            MergeFiles(form.mergeList);
        });
        Text = Translate(5001);
        ClientSize = new Size(296, 160);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        FormPainter.ApplyTheme(this);
    }

    private Button AddButton(int captionId, int row, EventHandler click)
    {
        Button button = new Button();
        button.Text = Translate(captionId);
        // Rows are 36 pixels apart: row 3 starts at 12 + 3 * 36 = 120 and ends at 148, which fits
        // the client height of 160.
        button.Location = new Point(16, 12 + row * 36);
        button.Size = new Size(264, 28);
        button.Click += click;
        Controls.Add(button);
        return button;
    }
}
