using System;

public sealed partial class SessionController
{
    public ProcessRunner Process = new ProcessRunner();

    /// <summary>
    /// The tool the tool window runs: ffmpeg, as the source options find it.
    /// </summary>
    public string GetToolPath()
    {
        return SourceOptions.Tool(false);
    }
}
