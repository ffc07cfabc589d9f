using System;

public sealed partial class ProgressForm2
{
    private void InitializeComponent() { throw new NotImplementedException(); }
    public void Prepare() { throw new NotImplementedException(); }
    public void Prepare(string text) { throw new NotImplementedException(); }
    public void Finish() { throw new NotImplementedException(); }
}
