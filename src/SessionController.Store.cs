using System;

public sealed partial class SessionController
{
    public bool IsConfigured() { throw new NotImplementedException(); }
    public void FillEntries(CellList entries) { throw new NotImplementedException(); }
    public void SaveSource(string file, string files, int mode) { throw new NotImplementedException(); }
}
