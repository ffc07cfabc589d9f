using System;

public sealed class ProcessRunner
{
    public void Clear() { throw new NotImplementedException(); }
    public void AddArgument(string argument) { throw new NotImplementedException(); }
    public void Start() { throw new NotImplementedException(); }
    public void Run() { throw new NotImplementedException(); }
    public void ReadOutput() { throw new NotImplementedException(); }
    public string GetOutputLine(int index) { throw new NotImplementedException(); }
}
