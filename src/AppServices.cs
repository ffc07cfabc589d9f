using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The program's folders: the program's own (with its data files) and the user's data folder.
/// </summary>
public sealed class AppPaths
{
    /// <summary>
    /// The user's data folder: settings, queue, database, log and work folders.
    /// </summary>
    public string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Converter");

    public string GetBaseFolder()
    {
        return AppDomain.CurrentDomain.BaseDirectory;
    }

    /// <summary>
    /// The user's data folder, created on first use.
    /// </summary>
    public string GetDataFolder()
    {
        Directory.CreateDirectory(DataFolder);
        return DataFolder;
    }

    /// <summary>
    /// The folder of the program's shipped data files.
    /// </summary>
    public string GetDataFilesFolder()
    {
        return Path.Combine(GetBaseFolder(), "data");
    }

    public string GetDatabasePath()
    {
        return Path.Combine(GetDataFolder(), "converter.db");
    }

    /// <summary>
    /// The first line of the first of the files that exists and has one, else the program's
    /// language.
    /// </summary>
    public string GetPreferredLanguage(CellList files)
    {
        for (int i = 0; i < files.GetCount(); i++)
        {
            CellList lines = new CellList();
            lines.LoadFile(files.GetItem(i));
            for (int line = 0; line < lines.GetCount(); line++)
            {
                if (lines.GetItem(line).Trim() != string.Empty)
                {
                    return lines.GetItem(line).Trim();
                }
            }
        }
        return MainForm4.Strings.Language;
    }
}

/// <summary>
/// The user's settings: key=value lines in the data folder over the shipped defaults.
/// </summary>
public sealed class SettingsStore
{
    private Dictionary<string, string> values;

    private string FilePath
    {
        get { return Path.Combine(MainForm4.Paths.GetDataFolder(), "settings.ini"); }
    }

    /// <summary>
    /// The key=value lines of the file, keys and values trimmed; a missing file gives none.
    /// </summary>
    internal static Dictionary<string, string> Read(string path)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (File.Exists(path))
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    result[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
        }
        return result;
    }

    private string Get(string key)
    {
        if (values == null)
        {
            values = Read(Path.Combine(MainForm4.Paths.GetDataFilesFolder(), "defaults.ini"));
            foreach (KeyValuePair<string, string> pair in Read(FilePath))
            {
                values[pair.Key] = pair.Value;
            }
        }
        string value;
        return values.TryGetValue(key, out value) ? value : string.Empty;
    }

    private void Set(string key, string value)
    {
        Get(key);
        Dictionary<string, string> user = Read(FilePath);
        user[key] = value;
        values[key] = value;
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in user)
        {
            lines.Add(pair.Key + "=" + pair.Value);
        }
        File.WriteAllLines(FilePath, lines.ToArray());
    }

    private bool GetFlag(string key)
    {
        return Get(key) == "1";
    }

    private void SetFlag(string key, bool value)
    {
        Set(key, value ? "1" : "0");
    }

    /// <summary>
    /// Titles shorter than this many seconds are left out of the title list.
    /// </summary>
    public int GetMinimumLength()
    {
        return TextUtil.ToInt(Get("MinimumLength"), 0);
    }

    public bool HasCustomProfile()
    {
        return GetFlag("CustomProfile");
    }

    /// <summary>
    /// Whether a finished conversion is announced.
    /// </summary>
    public bool NotifyWhenDone()
    {
        return GetFlag("NotifyWhenDone");
    }

    /// <summary>
    /// Whether a finished queue run is announced.
    /// </summary>
    public bool NotifyWhenQueueDone()
    {
        return GetFlag("NotifyQueueDone");
    }

    /// <summary>
    /// The destination folder of conversions, empty until one is chosen.
    /// </summary>
    public string GetOutputFolder()
    {
        return Get("Destination");
    }

    public string GetDestination()
    {
        return GetOutputFolder();
    }

    public void SaveDestination(string folder)
    {
        Set("Destination", folder);
    }

    public void SaveProfileIndex(int index)
    {
        Set("ProfileIndex", index.ToString());
    }

    /// <summary>
    /// The profile chosen last in the conversion window, -1 before one is chosen.
    /// </summary>
    public int GetProfileIndex()
    {
        return TextUtil.ToInt(Get("ProfileIndex"), 0);
    }

    public bool GetAutoShutdown()
    {
        return GetFlag("AutoShutdown");
    }

    public void SetAutoShutdown(bool value)
    {
        SetFlag("AutoShutdown", value);
    }

    /// <summary>
    /// The ffmpeg options a conversion encodes with, its number of passes and its output's
    /// extension.
    /// </summary>
    public string GetEncodeOptions()
    {
        return Get("EncodeOptions");
    }

    public int GetEncodePasses()
    {
        return TextUtil.ToInt(Get("EncodePasses"), 1);
    }

    public string GetEncodeExtension()
    {
        return Get("EncodeExtension");
    }

    public bool GetAutoStart()
    {
        return GetFlag("AutoStart");
    }

    public void SetAutoStart(bool value)
    {
        SetFlag("AutoStart", value);
    }
}

/// <summary>
/// Numbered work folders under the user's data folder.
/// </summary>
public sealed class WorkFolders
{
    public string Get(int number)
    {
        return Path.Combine(MainForm4.Paths.GetDataFolder(), "work", number.ToString());
    }

    public string AssureInstancedDirectory(int number)
    {
        string folder = Get(number);
        Directory.CreateDirectory(folder);
        return folder;
    }

    public void RemoveInstancedDirectory(int number)
    {
        string folder = Get(number);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }
}

/// <summary>
/// The language file shipped beside the program: id=text lines.
/// </summary>
public sealed class LanguageFile
{
    public string Language = "eng";
    private Dictionary<string, string> texts;

    public string Get(int id)
    {
        if (texts == null)
        {
            texts = SettingsStore.Read(Path.Combine(MainForm4.Paths.GetDataFilesFolder(), Language + ".lng"));
        }
        string text;
        return texts.TryGetValue(id.ToString(), out text) ? text : string.Empty;
    }
}

/// <summary>
/// The log file that Installer writes.
/// </summary>
public sealed class LogWriter
{
    private string path;
    private StreamWriter writer;

    /// <summary>
    /// Points the writer at the log file.
    /// </summary>
    public void SetPath(string file)
    {
        Close();
        path = file;
    }

    /// <summary>
    /// Creates the log file when it is missing.
    /// </summary>
    public void CreateIfMissing()
    {
        if (!File.Exists(path))
        {
            File.WriteAllText(path, string.Empty);
        }
    }

    public FileInfo GetFileInfo()
    {
        return new FileInfo(path);
    }

    /// <summary>
    /// Opens the log for appending.
    /// </summary>
    public void Open()
    {
        if (writer == null)
        {
            writer = new StreamWriter(path, true);
        }
    }

    /// <summary>
    /// Starts a new log file; a non-empty old one is kept beside it with .old added.
    /// </summary>
    public void StartNew()
    {
        Close();
        if (File.Exists(path) && new FileInfo(path).Length > 0)
        {
            File.Delete(path + ".old");
            File.Move(path, path + ".old");
        }
        writer = new StreamWriter(path, false);
    }

    public void WriteLine(string line)
    {
        Open();
        writer.WriteLine(line);
    }

    public void Flush()
    {
        if (writer != null)
        {
            writer.Flush();
        }
    }

    public void Close()
    {
        if (writer != null)
        {
            writer.Close();
            writer = null;
        }
    }
}
