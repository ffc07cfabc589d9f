using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Points the program's data folder at a new temporary folder, so each test starts from the
/// shipped defaults, and pumps window messages for the windows a test opens.
/// </summary>
public abstract class TestSupport : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "converter-tests-" + Guid.NewGuid().ToString("N"));

    protected TestSupport()
    {
        Directory.CreateDirectory(Folder);
        // Mono's file dialog stops on a message box when the desktop folder is missing.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        MainForm4.Paths.DataFolder = Path.Combine(Folder, "data");
        MainForm4.Saves = new SettingsStore();
    }

    public virtual void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch { }
    }

    /// <summary>
    /// Pumps messages until the condition holds or the time runs out.
    /// </summary>
    protected static bool WaitFor(Func<bool> condition, int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    /// <summary>
    /// Calls the form's event handler of that name as a click or tick would.
    /// </summary>
    protected static void Click(object form, string handler)
    {
        form.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    protected static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
    }
}
