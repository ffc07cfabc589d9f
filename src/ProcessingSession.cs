using System;

public sealed class ProcessingSession
{
    public long minValue;
    public long maxValue;

    public void ReportAndSend() { throw new NotImplementedException(); }
    public void LoadSignalRow(string folder, int titleSet, int titleNumber) { throw new NotImplementedException(); }
    public ScanRecord BuildResultSet(ScanRecord record) { throw new NotImplementedException(); }
    public void WriteLogEntry(int titleSet, int titleNumber, string names, string folder, double factor, string target, string label, string extra, string audioNames, string audioIds, string subtitleNames, string subtitleIds, string title, string options) { throw new NotImplementedException(); }
    public void ReadProgress() { throw new NotImplementedException(); }
    public void SubmitQuery(string folder) { throw new NotImplementedException(); }
    public void FlushBuffer() { throw new NotImplementedException(); }
}
