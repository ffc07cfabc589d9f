using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The source being read: a file or a folder whose video files are its titles, read by ffprobe,
/// and the preview of one title, drawn from frames that ffmpeg takes.
/// </summary>
public sealed class SourceOptions
{
    public bool IsPreviewOpen;
    public CellList SourceFiles = new CellList();

    private string file = string.Empty;
    private string source = string.Empty;
    private string workFolder = Path.GetTempPath();
    private string ffmpegPath = string.Empty;
    private string titlesFolder;
    private List<string> titles = new List<string>();
    private List<double> durations = new List<double>();
    private IntPtr previewHandle;
    private Image shownFrame;
    private int previewWidth;
    private int previewHeight;
    private double previewLength;

    public void Reset()
    {
        file = string.Empty;
        source = string.Empty;
        titlesFolder = null;
        titles.Clear();
        durations.Clear();
        IsPreviewOpen = false;
    }

    public void LoadFile(string path)
    {
        file = path;
    }

    /// <summary>
    /// Reads the titles of the loaded source: the video files of its folder, in name order.
    /// </summary>
    public void Apply()
    {
        ReadTitles(TextUtil.DirectoryExists(file) ? file : TextUtil.GetDirectory(file));
    }

    private void ReadTitles(string folder)
    {
        titlesFolder = folder;
        titles.Clear();
        durations.Clear();
        ColumnGrid files = new ColumnGrid();
        files.LoadFileInto(folder, false);
        for (int i = 0; i < files.GetRowCount(); i++)
        {
            bool video = false;
            double seconds = 0.0;
            foreach (Dictionary<string, string> row in Probe(files.GetValue(i), "format=duration:stream=codec_type"))
            {
                video |= Value(row, "codec_type") == "video";
                if (row.ContainsKey("duration"))
                {
                    double.TryParse(row["duration"], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
                }
            }
            if (video)
            {
                titles.Add(files.GetValue(i));
                durations.Add(seconds);
            }
        }
    }

    /// <summary>
    /// The file of title number (from 0) of the folder, or an empty string when there is none.
    /// </summary>
    public string GetTitleFile(string folder, int number)
    {
        if (folder != titlesFolder)
        {
            ReadTitles(folder);
        }
        return number >= 0 && number < titles.Count ? titles[number] : string.Empty;
    }

    public void SetSource(string source)
    {
        this.source = source;
    }

    public string GetSource()
    {
        return source;
    }

    /// <summary>
    /// One row a title: its name, its duration and titleSet, titleNumber and file joined by the
    /// separator. Titles shorter than the minimum length are left out unless all are asked for.
    /// </summary>
    public void FillTitleList(ListView list, bool all)
    {
        string separator = StringResolver.Resolve(963747113);
        list.Items.Clear();
        for (int i = 0; i < titles.Count; i++)
        {
            if (!all && durations[i] < MainForm4.Saves.GetMinimumLength())
            {
                continue;
            }
            ListViewItem item = list.Items.Add(TextUtil.GetFileName(titles[i]));
            item.SubItems.Add(TextUtil.FormatDuration((int)durations[i]));
            item.SubItems.Add(0 + separator + i + separator + titles[i]);
        }
    }

    /// <summary>
    /// Lists the files of the source folder that are not titles.
    /// </summary>
    public void FillAuxList(ListView list)
    {
        list.Items.Clear();
        ColumnGrid files = new ColumnGrid();
        files.LoadFileInto(titlesFolder, false);
        for (int i = 0; i < files.GetRowCount(); i++)
        {
            if (!titles.Contains(files.GetValue(i)))
            {
                list.Items.Add(TextUtil.GetFileName(files.GetValue(i)));
            }
        }
    }

    public void OpenPreview(IntPtr handle, int title, string source, int width, int height)
    {
        Control panel = Control.FromHandle(handle);
        if (handle != previewHandle && panel != null)
        {
            // The frame is drawn again whenever the panel repaints, so a window passing over it
            // does not wipe it.
            panel.Paint += delegate(object sender, PaintEventArgs e)
            {
                if (shownFrame != null)
                {
                    e.Graphics.DrawImage(shownFrame, 0, 0, previewWidth, previewHeight);
                }
            };
        }
        previewHandle = handle;
        previewWidth = width;
        previewHeight = height;
        SetSource(source);
        previewLength = 0.0;
        int index = titles.IndexOf(source);
        if (index >= 0)
        {
            previewLength = durations[index];
        }
    }

    /// <summary>
    /// Draws the frame at position frame (0..1000 of the title's length) on the preview panel.
    /// </summary>
    public void SeekFrame(int frame)
    {
        Image picture = PreviewPlayer.Frame(source, previewLength * frame / 1000.0);
        if (picture == null)
        {
            return;
        }
        if (shownFrame != null)
        {
            shownFrame.Dispose();
        }
        shownFrame = picture;
        using (Graphics graphics = Graphics.FromHwnd(previewHandle))
        {
            graphics.DrawImage(shownFrame, 0, 0, previewWidth, previewHeight);
        }
    }

    /// <summary>
    /// Whether ffmpeg can be found.
    /// </summary>
    public bool IsConfigured()
    {
        FindFfmpeg();
        return GetFfmpegPath() != string.Empty;
    }

    public void SetWorkFolder(string folder)
    {
        workFolder = folder;
    }

    public string GetFile()
    {
        return file;
    }

    public void SetSourceFile(string file)
    {
        this.file = file;
    }

    /// <summary>
    /// Closes the preview and reads the titles of the source file's folder.
    /// </summary>
    public void Prepare()
    {
        ClosePreview();
        Apply();
    }

    /// <summary>
    /// The source's files: a file source is its own only file, a folder gives its files.
    /// </summary>
    public void ScanFiles()
    {
        SourceFiles.Clear();
        if (TextUtil.FileExists(file))
        {
            SourceFiles.Add(file);
            return;
        }
        ColumnGrid files = new ColumnGrid();
        files.LoadFileInto(file, false);
        for (int i = 0; i < files.GetRowCount(); i++)
        {
            SourceFiles.Add(files.GetValue(i));
        }
    }

    /// <summary>
    /// Closes the preview, so the next frame opens it again.
    /// </summary>
    public void ClosePreview()
    {
        IsPreviewOpen = false;
        previewHandle = IntPtr.Zero;
    }

    /// <summary>
    /// Looks for ffmpeg in the folders of PATH.
    /// </summary>
    public void FindFfmpeg()
    {
        ffmpegPath = string.Empty;
        foreach (string folder in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
        {
            foreach (string name in new[] { "ffmpeg", "ffmpeg.exe" })
            {
                if (ffmpegPath == string.Empty && folder != string.Empty && TextUtil.FileExists(TextUtil.Combine(folder, name)))
                {
                    ffmpegPath = TextUtil.Combine(folder, name);
                }
            }
        }
    }

    /// <summary>
    /// The path of ffmpeg that FindFfmpeg found, empty when none was.
    /// </summary>
    public string GetFfmpegPath()
    {
        return ffmpegPath;
    }

    internal static string Quote(string path)
    {
        return "\"" + path + "\"";
    }

    /// <summary>
    /// The path of ffprobe (probe) or ffmpeg, ffprobe taken from ffmpeg's folder.
    /// </summary>
    internal static string Tool(bool probe)
    {
        if (MainForm4.Options.GetFfmpegPath() == string.Empty)
        {
            MainForm4.Options.FindFfmpeg();
        }
        string ffmpeg = MainForm4.Options.GetFfmpegPath();
        return probe ? TextUtil.Combine(TextUtil.GetDirectory(ffmpeg), Path.GetFileName(ffmpeg).Replace("ffmpeg", "ffprobe")) : ffmpeg;
    }

    /// <summary>
    /// Starts the program with the arguments, its output redirected.
    /// </summary>
    internal static Process StartTool(string program, string arguments)
    {
        ProcessStartInfo start = new ProcessStartInfo(program, arguments);
        start.UseShellExecute = false;
        start.CreateNoWindow = true;
        start.RedirectStandardOutput = true;
        return Process.Start(start);
    }

    /// <summary>
    /// ffprobe's answer for the entries of the file: one key/value set a line; none when the file
    /// cannot be read.
    /// </summary>
    internal static List<Dictionary<string, string>> Probe(string path, string entries)
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        Process ffprobe = StartTool(Tool(true), "-v quiet -show_entries " + entries + " -of compact=p=0 " + Quote(path));
        string line;
        while ((line = ffprobe.StandardOutput.ReadLine()) != null)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();
            foreach (string pair in line.Split('|'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    row[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
            }
            rows.Add(row);
        }
        ffprobe.WaitForExit();
        return rows;
    }

    internal static string Value(Dictionary<string, string> row, string key)
    {
        string value;
        return row.TryGetValue(key, out value) ? value : string.Empty;
    }
}
