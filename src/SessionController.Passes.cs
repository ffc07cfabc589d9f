using System;

/// <summary>
/// The passes of a job: step 1 before them, the passes in ProgressForm, then steps 2 and 3, RemovePassLogs
/// and LogOutputSize. IsStopped tells that the user stopped a pass.
/// </summary>
public sealed partial class SessionController
{
    public bool IsStopped;
    public int FineStepKind;
    public int aix;
    public int aiy;
    public EncoderSession Encoder = new EncoderSession();
    public PreviewPlayer Preview = new PreviewPlayer();

    /// <summary>
    /// A step of the job around its passes: step 1 makes ready (nothing stopped yet, the output's
    /// folder there); each step is logged.
    /// </summary>
    public void RunStep(string job, int step, string output)
    {
        MainForm4.Log.Log(string.Join(" ", step.ToString(), job, output));
        if (step == 1)
        {
            IsStopped = false;
            TextUtil.CreateDirectory(TextUtil.GetDirectory(output));
        }
    }

    /// <summary>
    /// Runs a pass of the job in ProgressForm. The first of two passes only writes the pass log
    /// (kept beside the output); the second, or the only one, writes the output. Answers false
    /// when ffmpeg failed, true when it finished or the user stopped it (IsStopped set).
    /// </summary>
    public bool RunPass(string job, int pass, string options, string output, string codec, bool twoPass)
    {
        string target = output;
        if (twoPass)
        {
            options = options + " -pass " + pass + " -passlogfile \"" + output + "\"";
            if (pass == 1)
            {
                options = options + " -an -f null";
                target = "-";
            }
        }
        Encoder.Source = job;
        Encoder.Pass = pass;
        Encoder.Seconds = 0;
        using (ProgressForm form = new ProgressForm())
        {
            form.LocalizeText();
            form.BeginJob(codec, TextUtil.GetFileSize(job), job, "-i \"" + job + "\" " + options, target, true, true);
            form.ShowDialog();
            form.ReleasePopup();
        }
        return IsStopped || Encoder.ExitCode == 0;
    }

    /// <summary>
    /// Removes the pass logs that two passes leave beside the output.
    /// </summary>
    public void RemovePassLogs(string job, string output)
    {
        TextUtil.DeleteFile(output + "-0.log");
        TextUtil.DeleteFile(output + "-0.log.mbtree");
    }

    /// <summary>
    /// Logs the size of the finished output.
    /// </summary>
    public void LogOutputSize(string job, string output)
    {
        MainForm4.Log.Log(string.Join(" ", output, TextUtil.GetFileSize(output).ToString()));
    }

    /// <summary>
    /// Stops the running pass and tells the callers that the user stopped.
    /// </summary>
    public void Abort()
    {
        IsStopped = true;
        if (Encoder.process != null && !Encoder.process.HasExited)
        {
            Encoder.process.Kill();
        }
    }
}
