using System;

public sealed class QueryRunner
{
    public void Open(int number, string key) { throw new NotImplementedException(); }
    public void Connect(string databasePath, string language) { throw new NotImplementedException(); }
    public void Close() { throw new NotImplementedException(); }
    public void ClearParameters() { throw new NotImplementedException(); }
    public void AddParameter(string value) { throw new NotImplementedException(); }
    public int RunCount() { throw new NotImplementedException(); }
    public int RunQuery() { throw new NotImplementedException(); }
    public void LoadFirst() { throw new NotImplementedException(); }
    public int RowCount() { throw new NotImplementedException(); }
    public string GetRow(int index) { throw new NotImplementedException(); }
    public string GetItem(int index) { throw new NotImplementedException(); }
    public string GetField(int index, string separator) { throw new NotImplementedException(); }
    public void Enqueue() { throw new NotImplementedException(); }
    public void LoadItems() { throw new NotImplementedException(); }
    public void SelectTitles() { throw new NotImplementedException(); }
    public void SelectTracks() { throw new NotImplementedException(); }
    public void LoadPriority() { throw new NotImplementedException(); }
    public void LoadFiles() { throw new NotImplementedException(); }
    public void UpdateFlag() { throw new NotImplementedException(); }
    public void Seek(int index) { throw new NotImplementedException(); }
    public void Commit() { throw new NotImplementedException(); }
    public void LoadSettings() { throw new NotImplementedException(); }
    public void LoadOptions() { throw new NotImplementedException(); }
    public void LoadChoices() { throw new NotImplementedException(); }
    public void SaveOption() { throw new NotImplementedException(); }
    public void BeginTransaction() { throw new NotImplementedException(); }
    public void EndTransaction() { throw new NotImplementedException(); }
    public void LoadOutputFiles() { throw new NotImplementedException(); }
    public void Execute(IntPtr handle) { throw new NotImplementedException(); }
    public void SelectRow(int row) { throw new NotImplementedException(); }
    public void SaveAmount() { throw new NotImplementedException(); }
    public void Reset() { throw new NotImplementedException(); }
}
