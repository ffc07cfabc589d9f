using System;
using System.Collections.Generic;

/// <summary>
/// Reads the audio and subtitle streams of a title with ffprobe.
/// </summary>
public sealed class MacroRunner
{
    public StreamRecordList Records = new StreamRecordList();

    public void Reset()
    {
        Records.Count = 0;
    }

    /// <summary>
    /// One record a stream of the source that is audio or a subtitle. Its name holds the stream
    /// index, kind, language and codec, so a language can be found in it.
    /// </summary>
    public void LoadRecords(string source)
    {
        Records.Count = 0;
        foreach (Dictionary<string, string> row in SourceOptions.Probe(source, "stream=index,codec_type,codec_name,channel_layout:stream_tags=language"))
        {
            string kind = SourceOptions.Value(row, "codec_type");
            if (kind != "audio" && kind != "subtitle")
            {
                continue;
            }
            StreamRecord record = new StreamRecord();
            record.IsAudio = kind == "audio";
            record.IsSubtitle = kind == "subtitle";
            record.Language = SourceOptions.Value(row, "tag:language");
            record.TrackId = TextUtil.ToInt(SourceOptions.Value(row, "index"), -1);
            record.Format = SourceOptions.Value(row, "channel_layout");
            record.Codec = SourceOptions.Value(row, "codec_name");
            record.Name = string.Join(" ", new[] { record.TrackId.ToString(), kind, record.Language, record.Codec, record.Format }).Trim();
            Records.Items[Records.Count++] = record;
        }
    }

    /// <summary>
    /// The title's label: the name of its file.
    /// </summary>
    public string GetTitleLabel(string source, int titleSet, int titleNumber)
    {
        return TextUtil.GetFileName(source);
    }
}

public sealed class StreamRecord
{
    public string Name;
    public bool IsAudio;
    public bool IsSubtitle;
    public string Language;
    public int TrackId;
    public string Format;
    public string Codec;
}

public sealed class StreamRecordList
{
    public int Count;
    public StreamRecord[] Items = new StreamRecord[100];
}
