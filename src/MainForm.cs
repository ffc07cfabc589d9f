using System;
using System.Windows.Forms;

public sealed partial class MainForm : Form
{
    public void RefreshAll() { throw new NotImplementedException(); }
    public void LoadFileState(string drive) { throw new NotImplementedException(); }
    public void LoadFromPath(string path) { throw new NotImplementedException(); }
    public void LoadTrackList() { throw new NotImplementedException(); }
    public void SetInitialValues(string sourceName, string profileKey) { throw new NotImplementedException(); }
    public void SelectMatchingSource(string title) { throw new NotImplementedException(); }
    public void BuildJob(ref int job, string destination, int mode) { throw new NotImplementedException(); }
    public void FinishJob(int job) { throw new NotImplementedException(); }
}
