using System;

public sealed partial class FolderSelectForm
{
    public string SelectedPath = string.Empty;

    private void InitializeComponent() { throw new NotImplementedException(); }
    public void Prepare() { throw new NotImplementedException(); }
}
