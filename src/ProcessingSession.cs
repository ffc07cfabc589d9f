using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Measures a title's streams and writes a title with its chosen streams, both with the tools
/// that SourceOptions runs.
/// </summary>
public sealed class ProcessingSession
{
    /// <summary>
    /// 2048-byte sectors of the running write: VideoSectors the video's, TrackSectors the tracks'.
    /// </summary>
    public long VideoSectors;
    public long TrackSectors;

    private string titleFile = string.Empty;
    private Process writer;
    private long written;
    private double videoShare;

    public void ReportAndSend()
    {
        VideoSectors = 0;
        TrackSectors = 0;
        written = 0;
    }

    /// <summary>
    /// Picks title number titleNumber (from 1) of the folder; -1 picks none.
    /// </summary>
    public void SelectTitle(string folder, int titleSet, int titleNumber)
    {
        titleFile = MainForm4.Options.GetTitleFile(folder, titleNumber - 1);
    }

    /// <summary>
    /// Sets the record's Weight to the bytes of the title's video and each track's Size to the
    /// bytes of its stream.
    /// </summary>
    public ScanRecord MeasureTracks(ScanRecord record)
    {
        if (titleFile == string.Empty)
        {
            return record;
        }
        Dictionary<int, double> sizes = new Dictionary<int, double>();
        record.Weight = Measure(titleFile, sizes);
        for (int i = 0; i < record.Count; i++)
        {
            double size;
            sizes.TryGetValue(record.Entries[i].TrackId, out size);
            record.Entries[i].Size = size;
            record.Entries[i].SizeText = TextUtil.FormatBytes((long)size);
        }
        return record;
    }

    /// <summary>
    /// The bytes of the file's video packets; sizes gets the bytes of each stream.
    /// </summary>
    private static double Measure(string file, Dictionary<int, double> sizes)
    {
        double video = 0.0;
        foreach (Dictionary<string, string> row in SourceOptions.Probe(file, "packet=stream_index,size,codec_type"))
        {
            int stream = TextUtil.ToInt(SourceOptions.Value(row, "stream_index"), -1);
            double size = TextUtil.ToInt(SourceOptions.Value(row, "size"), 0);
            double sum;
            sizes.TryGetValue(stream, out sum);
            sizes[stream] = sum + size;
            if (SourceOptions.Value(row, "codec_type") == "video")
            {
                video += size;
            }
        }
        return video;
    }

    /// <summary>
    /// Writes title titleNumber of the source folder with its first video stream and the audio
    /// and subtitle streams listed in the ids into folder's title folder, under the title's name.
    /// When the factor is above 1 the video is encoded again at its bitrate divided by the factor.
    /// The tool is ffmpeg's path; window messages are handled while it runs.
    /// </summary>
    public void WriteLogEntry(int titleSet, int titleNumber, string names, string folder, double factor, string source, string label, string extra, string audioNames, string audioIds, string subtitleNames, string subtitleIds, string title, string tool)
    {
        string file = MainForm4.Options.GetTitleFile(source, titleNumber);
        string output = TextUtil.Combine(TextUtil.Combine(folder, StringResolver.Resolve(963745437)), title);
        Dictionary<int, double> sizes = new Dictionary<int, double>();
        double video = Measure(file, sizes);
        string arguments = "-y -v error -nostats -progress pipe:1 -i " + SourceOptions.Quote(file) + " -map 0:v:0";
        double tracks = 0.0;
        foreach (string id in (audioIds + StringResolver.Resolve(963747113) + subtitleIds).Split(StringResolver.Resolve(963747113)[0]))
        {
            if (id != string.Empty)
            {
                arguments += " -map 0:" + id;
                double size;
                sizes.TryGetValue(TextUtil.ToInt(id, -1), out size);
                tracks += size;
            }
        }
        if (factor > 1.0)
        {
            double seconds = 0.0;
            foreach (Dictionary<string, string> row in SourceOptions.Probe(file, "format=duration"))
            {
                double.TryParse(SourceOptions.Value(row, "duration"), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
            }
            video /= factor;
            arguments += " -c:a copy -c:s copy -b:v " + (long)(video * 8.0 / Math.Max(seconds, 0.001));
        }
        else
        {
            arguments += " -c copy";
        }
        videoShare = video + tracks > 0.0 ? video / (video + tracks) : 1.0;
        writer = SourceOptions.StartTool(tool, arguments + " " + SourceOptions.Quote(output));
        writer.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null && e.Data.StartsWith("total_size="))
            {
                long size;
                long.TryParse(e.Data.Substring(11), out size);
                Interlocked.Exchange(ref written, size);
            }
        };
        writer.BeginOutputReadLine();
        while (!writer.HasExited)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        writer.WaitForExit();
        ReadProgress();
    }

    /// <summary>
    /// Splits the bytes ffmpeg has written so far into video and track sectors.
    /// </summary>
    public void ReadProgress()
    {
        long sectors = Interlocked.Read(ref written) / 2048;
        VideoSectors = (long)(sectors * videoShare);
        TrackSectors = sectors - VideoSectors;
    }

    /// <summary>
    /// Closes the export: the title folder gets the index file listing the titles written, so
    /// it can be opened as a source again.
    /// </summary>
    public void SubmitQuery(string folder)
    {
        string titleFolder = TextUtil.Combine(folder, StringResolver.Resolve(963745437));
        ColumnGrid files = new ColumnGrid();
        files.LoadFileInto(titleFolder, false);
        CellList index = new CellList();
        for (int i = 0; i < files.GetRowCount(); i++)
        {
            index.Add(TextUtil.GetFileName(files.GetValue(i)));
        }
        index.SaveFile(TextUtil.Combine(titleFolder, StringResolver.Resolve(963746096)));
    }

    /// <summary>
    /// Stops the running write.
    /// </summary>
    public void FlushBuffer()
    {
        if (writer != null && !writer.HasExited)
        {
            writer.Kill();
        }
    }
}
