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

    /// <summary>
    /// The progress window owns the popup for the whole job, so a user's close only hides it.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            Hide();
        }
        base.OnFormClosing(e);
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
