using System;

public sealed class JobQueue
{
    public int bzf() { throw new NotImplementedException(); }
    public string bzg(int job) { throw new NotImplementedException(); }
    public int bzh(int job) { throw new NotImplementedException(); }
    public bool bzi(int job) { throw new NotImplementedException(); }
    public bool bzj(int job) { throw new NotImplementedException(); }
    public void qx(int job) { throw new NotImplementedException(); }
    public string qy(int job) { throw new NotImplementedException(); }
    public void qz() { throw new NotImplementedException(); }
    public string qz(int job) { throw new NotImplementedException(); }
    public string ra(int job) { throw new NotImplementedException(); }
    public string rb(int job) { throw new NotImplementedException(); }
    public string rc(int job) { throw new NotImplementedException(); }
    public string rd(int job) { throw new NotImplementedException(); }
}
