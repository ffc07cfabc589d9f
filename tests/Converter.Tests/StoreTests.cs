/*
 * Checks the conversion window and the source selector against the stored settings and the profile
 * database, through the session controller on MainForm4. Modal dialogs and message boxes are
 * handled by WhenOpen, which polls the open forms every half second and acts once on the first
 * visible match. It must be armed before the click that blocks. Persistence is tested by creating
 * a fresh SettingsStore and a new window, then reading the value back.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class StoreTests : TestSupport
{
    /// <summary>
    /// The static controller from MainForm4, read once when the test instance is built.
    /// </summary>
    private readonly SessionController sessions = MainForm4.Sessions;

    /// <summary>
    /// Runs act on the first visible window of the given type name once it shows.
    /// </summary>
    private static void WhenOpen(string typeName, System.Action<Form> act)
    {
        Timer timer = new Timer { Interval = 500 };
        timer.Tick += delegate
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
            if (form != null)
            {
                timer.Stop();
                // The timer stops before act runs, so act fires once even if act opens another
                // modal loop that keeps pumping ticks.
                act(form);
            }
        };
        timer.Start();
    }

    private static void Click(Form form, string name)
    {
        // With a Form argument this overload is chosen over TestSupport's handler-name Click. It
        // finds a button by its caption, such as Open or OK.
        form.Controls.OfType<Button>().First(b => b.Text == name).PerformClick();
    }

    private string MakeImage(string name)
    {
        string path = Path.Combine(Folder, name + "." + StringResolver.Resolve(963745798));
        // The content doesn't matter; only the extension is tested.
        File.WriteAllText(path, "data");
        return path;
    }

    /// <summary>
    /// The conversion window with the image source chosen through its file dialog.
    /// </summary>
    private TransferForm ChooseImage(string path)
    {
        TransferForm form = new TransferForm();
        form.Show();
        Field<RadioButton>(form, "imageRadioButton").Checked = true;
        Field<OpenFileDialog>(form, "openFileDialog").InitialDirectory = Folder;
        WhenOpen("DialogForm", dialog =>
        {
            // The file dialog's editable combo box is its file-name field. Typing the full path
            // there and pressing Open picks that file.
            dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Click(dialog, "Open");
        });
        // This is armed after WhenOpen because the browse click blocks in the dialog until the
        // dialog is answered.
        Field<Button>(form, "browseImageButton").PerformClick();
        return form;
    }

    /// <summary>
    /// Whether the conversion window, opened from the main window, shows a message and closes.
    /// </summary>
    private static bool ClosesWithAMessage()
    {
        bool shown = false;
        // The box is closed from the timer so that the blocking transfer click can return.
        WhenOpen("MessageBoxForm", f => { shown = true; f.Close(); });
        using (MainForm4 main = new MainForm4())
        {
            main.Show();
            Field<Button>(main, "transferButton").PerformClick();
        }
        // The window passes only when the message appeared and no TransferForm is left open
        // afterwards.
        return shown && !Application.OpenForms.OfType<TransferForm>().Any();
    }

    [Fact]
    public void ConversionWindowShowsAMessageAndClosesWhenFfmpegOrTheDatabaseIsMissing()
    {
        string path = System.Environment.GetEnvironmentVariable("PATH");
        // Pointing PATH at the test folder hides ffmpeg. The finally block restores PATH so later
        // tests find ffmpeg again.
        System.Environment.SetEnvironmentVariable("PATH", Folder);
        try
        {
            Assert.True(ClosesWithAMessage());
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("PATH", path);
        }
        File.WriteAllText(Path.Combine(Folder, "file"), string.Empty);
        // A data folder under a plain file can't be created, so the database can't be found.
        MainForm4.Paths.DataFolder = Path.Combine(Folder, "file", "data");
        Assert.True(ClosesWithAMessage());
    }

    [Fact]
    public void ProfileListHoldsTheDatabaseProfilesAndRemembersTheChosenOne()
    {
        // With the custom profile listed first, the default profile is still the one chosen.
        typeof(SettingsStore).GetMethod("SetFlag", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainForm4.Saves, new object[] { "CustomProfile", true });
        using (TransferForm form = new TransferForm())
        {
            CellList entries = new CellList();
            sessions.FillEntries(entries);
            // Field 1 of the first database entry must match that resolved string.
            Assert.True(StringResolver.Resolve(963744404) == TextUtil.GetField(1, entries.GetItem(0)));
            ComboBox profiles = Field<ComboBox>(form, "titlesComboBox");
            Assert.True(entries.GetCount() > 1);
            // The combo box holds one entry more than the database, the translated text 1013 at
            // index 0.
            Assert.Equal(entries.GetCount() + 1, profiles.Items.Count);
            Assert.Equal(MainForm4.Translate(1013), profiles.Items[0]);
            // With no choice saved yet, the selected text is field 2 of the first database entry.
            Assert.Equal(TextUtil.GetField(2, entries.GetItem(0)), profiles.Text);
            profiles.SelectedIndex = 2;
        }
        // A new store reloads the settings from disk, which proves that choosing index 2 was
        // saved.
        MainForm4.Saves = new SettingsStore();
        using (TransferForm form = new TransferForm())
        {
            Assert.Equal(2, Field<ComboBox>(form, "titlesComboBox").SelectedIndex);
        }
    }

    [Fact]
    public void ImageFileWithTheProgramsImageExtensionIsAcceptedAndAnotherIsRefused()
    {
        string other = Path.Combine(Folder, "movie.other");
        File.WriteAllText(other, "data");
        using (TransferForm form = ChooseImage(other))
        {
            // A refused file leaves the text box empty and the selector unloaded.
            Assert.Equal(string.Empty, Field<TextBox>(form, "imageTextBox").Text);
            Assert.False(form.Selector.IsLoaded());
        }
        string image = MakeImage("movie");
        using (TransferForm form = ChooseImage(image))
        {
            Assert.True(image == Field<TextBox>(form, "imageTextBox").Text);
            Assert.True(form.Selector.IsLoaded());
            Assert.True(image == MainForm4.Options.GetFile());
            ListView files = new ListView();
            sessions.FillListItems(files);
            Assert.True(TextUtil.GetFileName(image) == files.Items[0].Text);
        }
    }

    [Fact]
    public void DirectoriesListShowsTheImagesFolderAndFileAndKeepsATickWhenOpenedAgain()
    {
        string image = MakeImage("movie");
        using (TransferForm form = ChooseImage(image))
        {
            string[] shown = null;
            WhenOpen("SettingsForm", selector =>
            {
                TreeView tree = Field<TreeView>(selector, "treeSource");
                shown = new[] { tree.Nodes[0].Text, tree.Nodes[0].Nodes[0].Text, tree.SelectedNode.Text };
                // The first track is unticked before Cancel; the second opening checks that this
                // tick is kept.
                Field<CheckedListBox>(selector, "checkedListTracks").SetItemChecked(0, false);
                Field<Button>(selector, "btnCancel").PerformClick();
            });
            Field<Button>(form, "directoriesButton").PerformClick();
            // The tree's root is the image path, its first child is the folder, and the selected
            // node is the file name.
            Assert.True(new[] { image, Folder, TextUtil.GetFileName(image) }.SequenceEqual(shown));
            bool[] ticks = null;
            WhenOpen("SettingsForm", selector =>
            {
                ticks = new[] { Field<CheckedListBox>(selector, "checkedListTitles").GetItemChecked(0), Field<CheckedListBox>(selector, "checkedListTracks").GetItemChecked(0) };
                Field<Button>(selector, "btnCancel").PerformClick();
            });
            Field<Button>(form, "directoriesButton").PerformClick();
            Assert.Equal(new[] { true, false }, ticks);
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
            Field<CheckedListBox>(selector, "checkedListTitles").SetItemChecked(0, false);
            // With the first title unticked, HasSelection is false.
            Assert.False(selector.HasSelection());
            Assert.True(selector.OpenImage(MakeImage("second")));
            // Opening another image and then the first one again replaces the stored selection, so
            // everything is ticked again.
            Assert.True(selector.OpenImage(first));
            Assert.True(selector.HasSelection());
        }
    }

    [Fact]
    public void AnUnknownDriveIsNotLoadedAndDirectoriesListWithNoDriveKeepsTheWindow()
    {
        Assert.True(sessions.IsConfigured());
        using (SettingsForm selector = new SettingsForm())
        {
            // An unknown drive name loads nothing, and the tree filled afterwards has no nodes.
            Assert.False(selector.OpenDrive("none"));
            Assert.False(selector.IsLoaded());
        }
        TreeView tree = new TreeView();
        sessions.FillTree(tree);
        Assert.Empty(tree.Nodes);
        using (TransferForm form = new TransferForm())
        {
            form.Show();
            Field<Button>(form, "directoriesButton").PerformClick();
            // With no drive, the click must neither hide the window nor leave its button disabled.
            Assert.True(form.Visible && Field<Button>(form, "directoriesButton").Enabled);
        }
    }

    [Fact]
    public void AnImportWhoseWorkFolderHoldsNoImageShowsTheWindowAgain()
    {
        using (TransferForm form = ChooseImage(MakeImage("movie")))
        {
            string index = Path.Combine(Folder, StringResolver.Resolve(963746096));
            File.WriteAllText(index, "index");
            // The source is pointed at a lone index file in a folder holding no image, so the
            // import has nothing to read.
            MainForm4.Options.SetSourceFile(index);
            Field<TextBox>(form, "destinationTextBox").Text = Folder;
            form.ImportFiles();
            Assert.True(form.Visible);
        }
    }

    [Fact]
    public void ChosenDestinationIsShownAgainAfterARestart()
    {
        using (TransferForm form = new TransferForm())
        {
            form.Show();
            // SelectedPath is preset, so answering OK in the dialog keeps this folder as the
            // destination.
            Field<FolderBrowserDialog>(form, "folderBrowserDialog").SelectedPath = Folder;
            WhenOpen("DialogForm", dialog => Click(dialog, "OK"));
            Field<Button>(form, "browseDestinationButton").PerformClick();
        }
        MainForm4.Saves = new SettingsStore();
        using (TransferForm form = new TransferForm())
        {
            Assert.Equal(Folder, Field<TextBox>(form, "destinationTextBox").Text);
        }
    }

    [Fact]
    public void SavedSourceFilesAreListedBesideTheCurrentKeyAndKeepTheirTicks()
    {
        Assert.True(sessions.IsConfigured());
        string image = MakeImage("movie");
        sessions.SetCurrentKey(image);
        // The saved value joins two image paths with the resolved one-character separator.
        sessions.SaveSource(image, image + StringResolver.Resolve(963747113) + MakeImage("extra"), 0);
        CellList paths = new CellList();
        sessions.FillStringValues(paths);
        // FillStringValues splits the saved value back into the two paths, in their order.
        Assert.True(paths.GetItem(0) == image && paths.GetItem(1) == Path.Combine(Folder, "extra." + StringResolver.Resolve(963745798)));
        // Clearing flag 1 unticks the second listed file while the first stays ticked.
        sessions.WriteFlag(StringResolver.Resolve(963745551), 1, false);
        ListView view = new ListView();
        sessions.FillListItems(view);
        Assert.Equal(new[] { true, false }, new[] { view.Items[0].Checked, view.Items[1].Checked });
    }

    [Fact]
    public void ShowProgressReturnsWhenTheAbortButtonEndsTheWork()
    {
        // The abort click ends the blocking ShowProgress, which returns true and closes its
        // window.
        WhenOpen("ProgressForm2", f => Field<Button>(f, "btnAbort").PerformClick());
        Assert.True(sessions.ShowProgress("text"));
        Assert.Empty(Application.OpenForms.OfType<ProgressForm2>());

        // A result code set while the work runs brings up one message, not one a pass.
        int boxes = 0;
        // The result code is set once the progress window shows, and the answer timer counts the
        // message boxes that follow.
        WhenOpen("ProgressForm2", f => sessions.SetResultCode(1));
        Timer answer = new Timer { Interval = 100 };
        answer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                boxes++;
                box.DialogResult = DialogResult.OK;
            }
            // Because && binds tighter than ||, this stops once a box has come and gone or once
            // more than two have appeared. It then aborts the progress window so that ShowProgress
            // returns.
            if (boxes > 0 && box == null || boxes > 2)
            {
                answer.Stop();
                Field<Button>(Application.OpenForms.OfType<ProgressForm2>().First(), "btnAbort").PerformClick();
            }
        };
        answer.Start();
        Assert.True(sessions.ShowProgress("text"));
        Assert.Equal(1, boxes);
    }
}
