using System;

public sealed partial class SettingsForm
{
    private void InitilizeComponents() { throw new NotImplementedException(); }
    public bool OpenDrive(string drive) { throw new NotImplementedException(); }
    public bool OpenImage(string path) { throw new NotImplementedException(); }
    public bool IsLoaded() { throw new NotImplementedException(); }
    public bool HasSelection() { throw new NotImplementedException(); }
}
