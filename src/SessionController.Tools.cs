using System;

public sealed partial class SessionController
{
    public ProcessRunner Process = new ProcessRunner();

    public string GetToolPath() { throw new NotImplementedException(); }
}
