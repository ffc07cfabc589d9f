using System;

public sealed class PreviewPlayer
{
    public void zz() { throw new NotImplementedException(); }
    public void zk(string line) { throw new NotImplementedException(); }
    public void zk(IntPtr handle) { throw new NotImplementedException(); }
    public void zk(double position) { throw new NotImplementedException(); }
    public int cax() { throw new NotImplementedException(); }
    public void aae() { throw new NotImplementedException(); }
    public void aaf() { throw new NotImplementedException(); }
}
