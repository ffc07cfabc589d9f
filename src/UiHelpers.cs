using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Both the button sets that ErrorReporter offers and the answers it returns.
/// </summary>
public enum MessageChoice
{
    YesNo,
    YesNoCancel,
    YesNoAbort,
    Warning,
    Yes,
    No,
    Cancel,
    Abort
}

/// <summary>
/// Shows a message box with the buttons set in Buttons and the text in Prompt, and returns the
/// answer. YesNoAbort offers Yes, No and Cancel, and its Cancel answers Abort.
/// </summary>
public static class ErrorReporter
{
    public static MessageChoice Buttons = MessageChoice.YesNo;
    public static string Prompt = string.Empty;

    public static MessageChoice Ask(IWin32Window owner)
    {
        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
        MessageBoxIcon icon = MessageBoxIcon.Question;
        if (Buttons == MessageChoice.YesNoCancel || Buttons == MessageChoice.YesNoAbort)
        {
            buttons = MessageBoxButtons.YesNoCancel;
        }
        if (Buttons == MessageChoice.Warning)
        {
            buttons = MessageBoxButtons.OK;
            icon = MessageBoxIcon.Warning;
        }
        return ToChoice(MessageBox.Show(owner, Prompt, Application.ProductName, buttons, icon));
    }

    internal static MessageChoice ToChoice(DialogResult result)
    {
        switch (result)
        {
            case DialogResult.No:
                return MessageChoice.No;
            case DialogResult.Cancel:
                return Buttons == MessageChoice.YesNoAbort ? MessageChoice.Abort : MessageChoice.Cancel;
            case DialogResult.Abort:
                return MessageChoice.Abort;
            default:
                return MessageChoice.Yes;
        }
    }
}

public enum ActionKind
{
    JobCompleted = 8
}

/// <summary>
/// Tells the user that something finished: a log line, and a sound when asked.
/// </summary>
public static class ActionNotifier
{
    public static void Notify(ActionKind kind, bool sound)
    {
        MainForm4.Log.Log(kind.ToString());
        if (sound)
        {
            System.Media.SystemSounds.Asterisk.Play();
        }
    }
}

/// <summary>
/// Gives every window the program's background colour.
/// </summary>
public static class FormPainter
{
    public static void ApplyTheme(Form form)
    {
        form.BackColor = SystemColors.GradientInactiveCaption;
    }
}

/// <summary>
/// Keeps a button's original caption, enables and disables it, and shows a tip over it.
/// </summary>
public sealed class ControlStateTracker
{
    private Control control;
    private string caption;

    public void Attach(Form owner, Control target, int delaySeconds, string tip)
    {
        control = target;
        caption = target.Text;
        ToolTip toolTip = new ToolTip();
        toolTip.InitialDelay = delaySeconds * 1000;
        toolTip.SetToolTip(target, tip);
    }

    public void SetEnabled(bool enabled)
    {
        control.Enabled = enabled;
        control.Update();
    }

    public void Reset()
    {
        control.Text = caption;
    }
}

/// <summary>
/// Writes a caption out one more character at each call until it is whole.
/// </summary>
public sealed class TextDegrader
{
    private readonly string text;
    private int shown;

    public TextDegrader(Form owner, string text)
    {
        this.text = text;
    }

    public string Degrade()
    {
        if (shown < text.Length)
        {
            shown++;
        }
        return text.Substring(0, shown);
    }
}
