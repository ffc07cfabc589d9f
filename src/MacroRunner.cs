using System;

public sealed class MacroRunner
{
    public StreamRecordList Records = new StreamRecordList();

    public void Start() { throw new NotImplementedException(); }
    public void LoadRecords(string source) { throw new NotImplementedException(); }
    public string QueryField(string source, int titleSet, int titleNumber) { throw new NotImplementedException(); }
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
