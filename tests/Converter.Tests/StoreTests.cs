using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class StoreTests : TestSupport
{
    private readonly SessionController sessions = MainForm4.Sessions;

    /// <summary>
    /// Closes the first open window of the given type name once it shows.
    /// </summary>
    private static Timer CloseWhenOpen(string typeName, System.Action<Form> close)
    {
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
            if (form != null)
            {
                timer.Stop();
                close(form);
            }
        };
        timer.Start();
        return timer;
    }

    private string MakeImage(string name)
    {
        string path = Path.Combine(Folder, name + "." + StringResolver.Resolve(963745798));
        File.WriteAllText(path, "data");
        return path;
    }

    [Fact]
    public void ConversionWindowShowsAMessageAndClosesWhenTheDatabaseIsUnreachable()
    {
        File.WriteAllText(Path.Combine(Folder, "file"), string.Empty);
        MainForm4.Paths.DataFolder = Path.Combine(Folder, "file", "data");
        bool shown = false;
        CloseWhenOpen("MessageBoxForm", f => { shown = true; f.Close(); });
        using (MainForm4 main = new MainForm4())
        {
            main.Show();
            Field<Button>(main, "transferButton").PerformClick();
        }
        Assert.True(shown);
        Assert.Empty(Application.OpenForms.OfType<TransferForm>());
    }

    [Fact]
    public void ProfilesComeFromTheDatabaseWithTheDefaultProfileUnderItsKey()
    {
        Assert.True(sessions.IsConfigured());
        CellList entries = new CellList();
        sessions.FillEntries(entries);
        Assert.True(entries.GetCount() > 1);
        Assert.Equal(StringResolver.Resolve(963744404), TextUtil.GetField(1, entries.GetItem(0)));
        Assert.NotEqual(string.Empty, TextUtil.GetField(2, entries.GetItem(0)));
    }

    [Fact]
    public void DirectoriesListShowsTheImageAndKeepsTicksWhenOpenedAgain()
    {
        Assert.True(sessions.IsConfigured());
        string image = MakeImage("movie");
        using (SettingsForm selector = new SettingsForm())
        {
            Assert.False(selector.IsLoaded());
            Assert.True(selector.OpenImage(image));
            Assert.True(selector.IsLoaded() && selector.HasSelection());
            TreeView tree = Field<TreeView>(selector, "treeviewHelp");
            Assert.Equal(image, tree.Nodes[0].Text);
            Assert.Equal(Folder, tree.Nodes[0].Nodes[0].Text);
            Assert.Equal("movie." + StringResolver.Resolve(963745798), tree.SelectedNode.Text);
            CheckedListBox folders = Field<CheckedListBox>(selector, "checkedListInputFormats");
            CheckedListBox files = Field<CheckedListBox>(selector, "checkedListOutputFormats");
            Assert.True(folders.GetItemChecked(0) && files.GetItemChecked(0));
            folders.SetItemChecked(0, false);
            files.SetItemChecked(0, false);
            Assert.False(selector.HasSelection());
        }
        Assert.True(sessions.IsConfigured());
        using (SettingsForm selector = new SettingsForm())
        {
            Assert.True(selector.OpenImage(image));
            Assert.False(Field<CheckedListBox>(selector, "checkedListInputFormats").GetItemChecked(0));
            Assert.False(Field<CheckedListBox>(selector, "checkedListOutputFormats").GetItemChecked(0));
        }
    }

    [Fact]
    public void AnotherSourceReplacesTheStoredOneWithEverythingTicked()
    {
        Assert.True(sessions.IsConfigured());
        string first = MakeImage("first");
        using (SettingsForm selector = new SettingsForm())
        {
            selector.OpenImage(first);
            Field<CheckedListBox>(selector, "checkedListInputFormats").SetItemChecked(0, false);
            Assert.True(selector.OpenImage(MakeImage("second")));
            Assert.True(selector.OpenImage(first));
            Assert.True(selector.HasSelection());
        }
    }

    [Fact]
    public void AnUnknownDriveIsNotLoaded()
    {
        Assert.True(sessions.IsConfigured());
        using (SettingsForm selector = new SettingsForm())
        {
            Assert.False(selector.OpenDrive("none"));
            Assert.False(selector.IsLoaded());
        }
    }

    [Fact]
    public void SavedSourceFilesAreListedBesideTheCurrentKeyTicked()
    {
        Assert.True(sessions.IsConfigured());
        string image = MakeImage("movie");
        sessions.SetCurrentKey(image);
        string separator = StringResolver.Resolve(963747113);
        sessions.SaveSource(image, image + separator + MakeImage("extra"), 0);
        CellList paths = new CellList();
        sessions.FillStringValues(paths);
        Assert.Equal(new[] { image, Path.Combine(Folder, "extra." + StringResolver.Resolve(963745798)) }, new[] { paths.GetItem(0), paths.GetItem(1) });
        sessions.WriteFlag(StringResolver.Resolve(963745551), 1, false);
        ListView view = new ListView();
        sessions.FillListItems(view);
        Assert.True(view.Items[0].Checked);
        Assert.False(view.Items[1].Checked);
    }

    [Fact]
    public void ShowProgressReturnsWhenTheAbortButtonEndsTheWork()
    {
        CloseWhenOpen("ProgressForm2", f => Field<Button>(f, "btnAbort").PerformClick());
        Assert.True(sessions.ShowProgress("text"));
        Assert.Empty(Application.OpenForms.OfType<ProgressForm2>());
    }
}
