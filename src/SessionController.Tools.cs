using System;

public sealed partial class SessionController
{
    public ProcessRunner Process = new ProcessRunner();

    /// <summary>
    /// The tool the tool window runs: ffmpeg, found on the path.
    /// </summary>
    public string GetToolPath()
    {
        return "ffmpeg";
    }
}
