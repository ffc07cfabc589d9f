using System.Collections.Generic;
using System.IO;

/// <summary>
/// A list of text items, kept in a file one item a line.
/// </summary>
public sealed class CellList
{
    private readonly List<string> items = new List<string>();

    public void Clear()
    {
        items.Clear();
    }

    public void Add(string item)
    {
        items.Add(item);
    }

    public string GetItem(int index)
    {
        return index >= 0 && index < items.Count ? items[index] : string.Empty;
    }

    public int GetCount()
    {
        return items.Count;
    }

    /// <summary>
    /// Appends the lines of the file; a missing file adds nothing.
    /// </summary>
    public void LoadFile(string path)
    {
        if (File.Exists(path))
        {
            items.AddRange(File.ReadAllLines(path));
        }
    }

    /// <summary>
    /// Writes the items to the file, one a line.
    /// </summary>
    public void SaveFile(string path)
    {
        File.WriteAllLines(path, items.ToArray());
    }
}

/// <summary>
/// A single column of values, such as the files of a folder.
/// </summary>
public sealed class ColumnGrid
{
    private readonly List<string> rows = new List<string>();

    public void ClearAll()
    {
        rows.Clear();
    }

    public void AddValue(string value)
    {
        rows.Add(value);
    }

    public void AddToFirstColumn(string value)
    {
        rows.Add(value);
    }

    /// <summary>
    /// Leaves the given value as the only row.
    /// </summary>
    public void ReplaceFirstColumn(string value)
    {
        rows.Clear();
        rows.Add(value);
    }

    public string GetValue(int index)
    {
        return index >= 0 && index < rows.Count ? rows[index] : string.Empty;
    }

    public int GetRowCount()
    {
        return rows.Count;
    }

    /// <summary>
    /// Adds the paths of the folder's files, sorted, with those of its subfolders when recursive.
    /// A missing folder adds nothing.
    /// </summary>
    public void LoadFileInto(string folder, bool recursive)
    {
        if (!Directory.Exists(folder))
        {
            return;
        }
        string[] files = Directory.GetFiles(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        System.Array.Sort(files, System.StringComparer.Ordinal);
        rows.AddRange(files);
    }
}

/// <summary>
/// One track of a title: Kind is 0 for other, 1 for audio and 2 for subtitles.
/// </summary>
public sealed class Slot
{
    public string Name;
    public bool Selected;
    public string Language;
    public int TrackId;
    public string Format;
    public double Size;
    public string SizeText = string.Empty;
    public int Kind;
    public string Codec;
    public int TitleSet;
    public int TitleNumber;

    /// <summary>
    /// Whether the track is audio.
    /// </summary>
    public bool IsAudio { get { return Kind == 1; } }

    /// <summary>
    /// Whether the track is a subtitle.
    /// </summary>
    public bool IsSubtitle { get { return Kind == 2; } }

    /// <summary>
    /// The track's stream id.
    /// </summary>
    public int StreamId { get { return TrackId; } }
}

/// <summary>
/// A preview frame buffer of the backup window.
/// </summary>
public sealed class FrameBuffer
{
}
