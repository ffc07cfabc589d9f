using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The encoder behind ProgressForm: ffmpeg run with the job's options and -progress. Before
/// Finish the cache holds what BeginJob put in it (0-3 work folders, 4 source size, 5 window flag,
/// 6 codec name, 7 options, 8 output, 9 overwrite flag); from Finish on it holds the progress:
/// 0 pass, 1 output size in hundredths of a percent of the source's, 2 position (hh:mm:ss),
/// 3 percent done in hundredths, 4 bytes written, 5 source size, 6 codec name, 7 and 8 the
/// picture's width and height, 9 status letter and codec name, 10 output file name.
/// </summary>
public sealed class EncoderSession
{
    private List<string> cache = new List<string>();
    private readonly StringBuilder progress = new StringBuilder();
    internal Process process;
    private bool paused;
    private double duration;
    /// <summary>
    /// The job's source and pass, set before BeginJob; Seconds is how far the encode has got.
    /// </summary>
    public string Source = string.Empty;
    public int Pass;
    public double Seconds;
    public int ExitCode;

    public void CacheClear()
    {
        cache.Clear();
    }

    public void CacheUpdate(string value)
    {
        cache.Add(value);
    }

    public string CacheRead(int index)
    {
        return index >= 0 && index < cache.Count ? cache[index] : string.Empty;
    }

    /// <summary>
    /// Takes the progress ffmpeg has written so far into the cache.
    /// </summary>
    public void Refresh()
    {
        string text;
        lock (progress)
        {
            text = progress.ToString();
        }
        if (cache.Count < 11 || text.Length == 0)
        {
            return;
        }
        Seconds = ToDouble(Value(text, "out_time_us")) / 1000000;
        long bytes = (long)ToDouble(Value(text, "total_size"));
        long size = (long)ToDouble(cache[5]);
        cache[1] = (size > 0 ? bytes * 10000 / size : 0).ToString();
        cache[2] = TextUtil.FormatDuration((int)Seconds);
        cache[3] = (Value(text, "progress") == "end" ? 10000 : duration > 0 ? (int)Math.Min(10000, Seconds * 10000 / duration) : 0).ToString();
        cache[4] = bytes.ToString();
    }

    /// <summary>
    /// Runs the encode to its end, pumping window messages meanwhile so the progress window keeps
    /// ticking; ExitCode is ffmpeg's, -1 when it could not start.
    /// </summary>
    public void Finish()
    {
        string[] job = cache.ToArray();
        string probe = Run("ffprobe", "-v error -select_streams v:0 -show_entries stream=width,height:format=duration -of default=nw=1 \"" + Source + "\"");
        duration = ToDouble(Value(probe, "duration"));
        cache = new List<string>(new string[] { Pass.ToString(), "0", TextUtil.FormatDuration(0), "0", "0", job[4], job[6], Value(probe, "width"), Value(probe, "height"), "H" + job[6], TextUtil.GetFileName(job[8]) });
        lock (progress)
        {
            progress.Length = 0;
        }
        ExitCode = -1;
        // A pass stopped before ffmpeg started is not started at all.
        if (MainForm4.Sessions.IsStopped)
        {
            return;
        }
        try
        {
            process = SourceOptions.StartTool("ffmpeg", "-nostdin -nostats -v error -progress pipe:1 " + (job[9] == StringResolver.Resolve(963745688) ? "-y " : "-n ") + job[7] + " \"" + job[8] + "\"");
        }
        catch (Exception e)
        {
            MainForm4.Log.Log(e.Message);
            return;
        }
        process.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e)
        {
            lock (progress)
            {
                progress.Append(e.Data).Append('\n');
            }
        };
        process.BeginOutputReadLine();
        while (!process.HasExited)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        process.WaitForExit();
        ExitCode = process.ExitCode;
        paused = false;
        Refresh();
        cache[9] = "D" + job[6];
    }

    /// <summary>
    /// Stops the running ffmpeg at the first call, lets it go on at the next.
    /// </summary>
    public void TogglePause()
    {
        paused = !paused;
        if (process != null && !process.HasExited)
        {
            Run("kill", (paused ? "-STOP " : "-CONT ") + process.Id);
        }
    }

    /// <summary>
    /// Runs a program to its end and gives what it wrote; a program that cannot start gives "".
    /// </summary>
    internal static string Run(string program, string arguments)
    {
        try
        {
            using (Process child = SourceOptions.StartTool(program, arguments))
            {
                string text = child.StandardOutput.ReadToEnd();
                child.WaitForExit();
                return text;
            }
        }
        catch (Exception e)
        {
            MainForm4.Log.Log(e.Message);
            return string.Empty;
        }
    }

    /// <summary>
    /// The value of the last key=value line for the key, empty when there is none.
    /// </summary>
    internal static string Value(string text, string key)
    {
        int start = ("\n" + text).LastIndexOf("\n" + key + "=", StringComparison.Ordinal);
        if (start < 0)
        {
            return string.Empty;
        }
        string rest = text.Substring(start + key.Length + 1);
        int end = rest.IndexOf('\n');
        return (end < 0 ? rest : rest.Substring(0, end)).Trim();
    }

    internal static double ToDouble(string text)
    {
        double value;
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
    }
}
