using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs an outside program: the first argument added is the program, the others its arguments.
/// </summary>
public sealed class ProcessRunner
{
    private readonly List<string> arguments = new List<string>();
    private readonly List<string> received = new List<string>();
    private List<string> lines = new List<string>();

    public void Clear()
    {
        arguments.Clear();
    }

    public void AddArgument(string argument)
    {
        arguments.Add(argument);
    }

    /// <summary>
    /// Starts the program without waiting; the lines it writes are kept for ReadOutput.
    /// </summary>
    public void Start()
    {
        lock (received)
        {
            received.Clear();
        }
        lines = new List<string>();
        Process process = Launch(true);
        if (process != null)
        {
            Read(process.StandardOutput);
            Read(process.StandardError);
        }
    }

    /// <summary>
    /// Runs the program to its end, pumping window messages meanwhile so timers go on ticking.
    /// </summary>
    public void Run()
    {
        Process process = Launch(false);
        while (process != null && !process.HasExited)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Takes in the lines the started program has written so far.
    /// </summary>
    public void ReadOutput()
    {
        lock (received)
        {
            lines = new List<string>(received);
        }
    }

    /// <summary>
    /// The line at the given index counted back from the newest (0), empty when there is none.
    /// </summary>
    public string GetOutputLine(int index)
    {
        return index >= 0 && index < lines.Count ? lines[lines.Count - 1 - index] : string.Empty;
    }

    /// <summary>
    /// A program that cannot be started is logged and gives null.
    /// </summary>
    private Process Launch(bool keepOutput)
    {
        StringBuilder argumentLine = new StringBuilder();
        for (int i = 1; i < arguments.Count; i++)
        {
            argumentLine.Append(i > 1 ? " \"" : "\"").Append(arguments[i].Replace("\"", "\\\"")).Append('"');
        }
        Process process = new Process();
        process.StartInfo.FileName = arguments.Count > 0 ? arguments[0] : string.Empty;
        process.StartInfo.Arguments = argumentLine.ToString();
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.CreateNoWindow = true;
        // Kept away from the console, so a program that reads keys (ffmpeg) does not take them.
        process.StartInfo.RedirectStandardInput = true;
        process.StartInfo.RedirectStandardOutput = keepOutput;
        process.StartInfo.RedirectStandardError = keepOutput;
        try
        {
            process.Start();
            return process;
        }
        catch (Exception e)
        {
            MainForm4.Log.Log(e.Message);
            return null;
        }
    }

    /// <summary>
    /// Keeps the stream's lines, ended by a line feed or a carriage return alone, as they come.
    /// </summary>
    private void Read(StreamReader reader)
    {
        Thread thread = new Thread(delegate ()
        {
            StringBuilder line = new StringBuilder();
            int c;
            do
            {
                c = reader.Read();
                if (c != -1 && c != '\r' && c != '\n')
                {
                    line.Append((char)c);
                }
                else if (line.Length > 0)
                {
                    lock (received)
                    {
                        received.Add(line.ToString());
                    }
                    line.Length = 0;
                }
            }
            while (c != -1);
        });
        thread.IsBackground = true;
        thread.Start();
    }
}
