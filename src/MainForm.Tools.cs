using System;

public sealed partial class MainForm
{
    public void ExecuteJob(int job) { throw new NotImplementedException(); }
}
