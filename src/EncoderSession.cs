using System;

public sealed class EncoderSession
{
    public void CacheClear() { throw new NotImplementedException(); }
    public void CacheUpdate(string value) { throw new NotImplementedException(); }
    public string CacheRead(int index) { throw new NotImplementedException(); }
    public void Refresh() { throw new NotImplementedException(); }
    public void Finish() { throw new NotImplementedException(); }
    public void TogglePause() { throw new NotImplementedException(); }
}
