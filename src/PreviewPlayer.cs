using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The preview the crop dialog drives: it is handed the dialog's report line by line, and shows
/// the frame of the report's files at a position counted in bytes, taken by ffmpeg and drawn on
/// the window whose handle it was given.
/// </summary>
public sealed class PreviewPlayer
{
    private CellList lines = new CellList();
    private IntPtr handle;
    private Image frame;

    /// <summary>
    /// Starts a new report.
    /// </summary>
    public void Clear()
    {
        lines.Clear();
        frame = null;
    }

    public void AddLine(string line)
    {
        lines.Add(line);
    }

    public void SetWindow(IntPtr window)
    {
        handle = window;
    }

    /// <summary>
    /// Seeks to the position, bytes into the report's files one after the other.
    /// </summary>
    public void Seek(double position)
    {
        for (int index = 0; Find(963740921, index) != null; index++)
        {
            string file = Find(963740921, index);
            long size = TextUtil.GetFileSize(file);
            if (position < size || Find(963740921, index + 1) == null)
            {
                string probe = EncoderSession.Run("ffprobe", "-v error -show_entries format=duration -of default=nw=1 \"" + file + "\"");
                double seconds = EncoderSession.ToDouble(EncoderSession.Value(probe, "duration")) * Math.Min(1, position / Math.Max(1, size));
                frame = Frame(file, seconds) ?? frame;
                return;
            }
            position -= size;
        }
    }

    /// <summary>
    /// The position of the first byte.
    /// </summary>
    public int GetFirstPosition()
    {
        return 0;
    }

    /// <summary>
    /// Draws the frame over the window.
    /// </summary>
    public void DrawFrame()
    {
        Control window = Control.FromHandle(handle);
        if (frame == null || window == null)
        {
            return;
        }
        using (Graphics graphics = Graphics.FromHwnd(handle))
        {
            graphics.DrawImage(frame, window.ClientRectangle);
        }
    }

    /// <summary>
    /// Has the window painted again.
    /// </summary>
    public void Repaint()
    {
        Control window = Control.FromHandle(handle);
        if (window != null)
        {
            window.Invalidate();
        }
    }

    /// <summary>
    /// The value the report line written as string.Format(format, first, value) holds, or null.
    /// </summary>
    private string Find(int format, object first)
    {
        string[] parts = string.Format(StringResolver.Resolve(format), first, "\u0001").Split('\u0001');
        for (int index = 0; index < lines.GetCount(); index++)
        {
            string line = lines.GetItem(index);
            if (line.Length >= parts[0].Length + parts[1].Length && line.StartsWith(parts[0], StringComparison.Ordinal) && line.EndsWith(parts[1], StringComparison.Ordinal))
            {
                return line.Substring(parts[0].Length, line.Length - parts[0].Length - parts[1].Length);
            }
        }
        return null;
    }

    /// <summary>
    /// The source's frame at the time given, taken by ffmpeg; null when there is none.
    /// </summary>
    public static Image Frame(string source, double seconds)
    {
        string file = Path.Combine(MainForm4.WorkFolders.AssureInstancedDirectory(6), "frame.png");
        TextUtil.DeleteFile(file);
        EncoderSession.Run("ffmpeg", "-nostdin -v error -ss " + seconds.ToString(CultureInfo.InvariantCulture) + " -i \"" + source + "\" -frames:v 1 -y \"" + file + "\"");
        return TextUtil.FileExists(file) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(file))) : null;
    }
}
