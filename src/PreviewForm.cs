using System;
using System.Windows.Forms;

public sealed class PreviewForm : Form
{
    public void RefreshTitle() { throw new NotImplementedException(); }
    public void ApplyVisibility(bool visible, int width, int height) { throw new NotImplementedException(); }
}
