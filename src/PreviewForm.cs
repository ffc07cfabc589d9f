using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The progress window's preview popup: the frame of the source where the encode has got to.
/// </summary>
public sealed class PreviewForm : Form
{
    public PreviewForm()
    {
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        ShowInTaskbar = false;
        BackgroundImageLayout = ImageLayout.Stretch;
        FormPainter.ApplyTheme(this);
    }

    public void RefreshTitle()
    {
        Text = MainForm4.Translate(10009);
    }

    public void ApplyVisibility(bool visible, int width, int height)
    {
        if (!visible)
        {
            Hide();
            return;
        }
        ClientSize = new Size(width, height);
        BackgroundImage = PreviewPlayer.Frame(MainForm4.Sessions.Encoder.Source, MainForm4.Sessions.Encoder.Seconds);
        Show();
    }
}
