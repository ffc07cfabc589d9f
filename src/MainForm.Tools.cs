using System;

public sealed partial class MainForm
{
    /// <summary>
    /// Runs the job's tool step in the tool window, which stays until it closes itself. The job's
    /// only number, its passes, goes in as the connections, which the window only keeps.
    /// </summary>
    public void ExecuteJob(int job)
    {
        using (DownloadForm form = new DownloadForm())
        {
            form.ApplyLocalizedText();
            form.StartDownload(MainForm4.Queue.GetSource(job), MainForm4.Queue.GetPasses(job), MainForm4.Queue.GetOutput(job));
            form.ShowDialog();
        }
    }
}
