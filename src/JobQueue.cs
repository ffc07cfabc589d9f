using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The job queue, kept between runs in the user's data folder, one job a line. Jobs count from 1;
/// a number outside the queue gives empty fields. A line's fields: source, codec options, output,
/// profile title, passes.
/// </summary>
public sealed class JobQueue
{
    private readonly List<int> marked = new List<int>();

    private static string FilePath
    {
        get { return Path.Combine(MainForm4.Paths.GetDataFolder(), "queue.txt"); }
    }

    private static CellList Load()
    {
        CellList jobs = new CellList();
        jobs.LoadFile(FilePath);
        return jobs;
    }

    private static string Field(int job, int n)
    {
        CellList jobs = Load();
        return job >= 1 && job <= jobs.GetCount() ? TextUtil.GetField(n, jobs.GetItem(job - 1), StringResolver.Resolve(963747113)) : string.Empty;
    }

    /// <summary>
    /// Adds a job at the end of the queue and gives its number.
    /// </summary>
    public int Add(string source, string options, string output, string title, int passes)
    {
        CellList jobs = Load();
        string separator = StringResolver.Resolve(963747113);
        jobs.Add(source + separator + options + separator + output + separator + title + separator + passes);
        jobs.SaveFile(FilePath);
        return jobs.GetCount();
    }

    public int GetCount()
    {
        return Load().GetCount();
    }

    /// <summary>
    /// The profile title.
    /// </summary>
    public string GetTitle(int job)
    {
        return Field(job, 4);
    }

    /// <summary>
    /// The number of passes: 1, or 2 for a two-pass job.
    /// </summary>
    public int GetPasses(int job)
    {
        return TextUtil.ToInt(Field(job, 5), 0);
    }

    /// <summary>
    /// Whether the job can run: it is in the queue and its source (the first, for a joined one) is
    /// there.
    /// </summary>
    public bool CanRun(int job)
    {
        return TextUtil.FileExists(TextUtil.GetField(1, GetSource(job).Replace("concat:", string.Empty), "|"));
    }

    /// <summary>
    /// Whether the job has two passes, a first that only measures and a second that writes: as
    /// the queue window runs them, every job whose GetPasses is not 1.
    /// </summary>
    public bool IsTwoPass(int job)
    {
        return GetPasses(job) != 1;
    }

    /// <summary>
    /// Marks the job for removal by RemoveMarked().
    /// </summary>
    public void Mark(int job)
    {
        marked.Add(job);
    }

    /// <summary>
    /// The name of the source file.
    /// </summary>
    public string GetSourceName(int job)
    {
        return TextUtil.GetFileName(GetSource(job));
    }

    /// <summary>
    /// Removes the marked jobs; the others keep their order and are numbered again from 1.
    /// </summary>
    public void RemoveMarked()
    {
        CellList jobs = Load();
        CellList kept = new CellList();
        for (int index = 0; index < jobs.GetCount(); index++)
        {
            if (!marked.Contains(index + 1))
            {
                kept.Add(jobs.GetItem(index));
            }
        }
        marked.Clear();
        kept.SaveFile(FilePath);
    }

    /// <summary>
    /// The name of the output file.
    /// </summary>
    public string GetOutputName(int job)
    {
        return TextUtil.GetFileName(GetOutput(job));
    }

    /// <summary>
    /// The source: a file, or files joined by ffmpeg's concat protocol.
    /// </summary>
    public string GetSource(int job)
    {
        return Field(job, 1);
    }

    /// <summary>
    /// The ffmpeg options the job encodes with.
    /// </summary>
    public string GetOptions(int job)
    {
        return Field(job, 2);
    }

    /// <summary>
    /// The output file.
    /// </summary>
    public string GetOutput(int job)
    {
        return Field(job, 3);
    }

    /// <summary>
    /// The codec's name shown while encoding: the profile title.
    /// </summary>
    public string GetCodecName(int job)
    {
        return GetTitle(job);
    }
}
