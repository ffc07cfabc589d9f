/*
 * Opens the main window and checks that it shows the four button captions in order and has the
 * title Converter.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MainWindowTests : TestSupport
{
    [Fact]
    public void MainWindowShowsItsFourButtonsWithCaptionsFromTheLanguageFile()
    {
        using (MainForm4 form = new MainForm4())
        {
            form.Show();
            // OfType keeps the order of the Controls collection, so the captions are compared in
            // order.
            string[] captions = form.Controls.OfType<Button>().Select(b => b.Text).ToArray();
            Assert.Equal(new[] { "Convert...", "Title and track backup...", "Job queue...", "Merge files..." }, captions);
            Assert.Equal("Converter", form.Text);
        }
    }
}
