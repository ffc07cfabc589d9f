using System;
using System.Collections.Generic;

public sealed partial class SessionController
{
    /// <summary>
    /// Whether the database connects. Each call connects anew, to the database the data folder
    /// holds now.
    /// </summary>
    public bool IsConfigured()
    {
        try
        {
            Connect();
            return true;
        }
        catch (Exception exception)
        {
            MainForm4.Log.Log(exception.Message);
            return false;
        }
    }

    /// <summary>
    /// The profiles, one key, title and encode options joined with the separator each.
    /// </summary>
    public void FillEntries(CellList entries)
    {
        Query.LoadProfiles();
        entries.Clear();
        for (int i = 0; i < Query.RowCount(); i++)
        {
            entries.Add(Query.GetItem(i));
        }
    }

    /// <summary>
    /// Stores the source's files (paths joined with the separator) as the files list, by their
    /// names within the folder of the current key, each ticked until a tick is written.
    /// </summary>
    public void SaveSource(string file, string files, int mode)
    {
        string list = StringResolver.Resolve(963745558);
        Query.ClearParameters();
        Query.AddParameter(list);
        Query.DeleteList();
        string[] paths = files.Split(new[] { StringResolver.Resolve(963747113) }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < paths.Length; i++)
        {
            SaveEntry(string.Empty, list, TextUtil.GetFileName(paths[i]), 0, TextUtil.GetFileSize(paths[i]).ToString(), i);
        }
    }

    /// <summary>
    /// Makes the source stored under key the current one. Unless it is stored already (so ticks
    /// made earlier stay), the stored source is replaced by this one: the folders that hold the
    /// given files, and the files. Whether the source is stored.
    /// </summary>
    public bool LoadSource(string key, ColumnGrid files)
    {
        SetCurrentKey(key);
        if (ExecuteCount() > 0)
        {
            return true;
        }
        if (files.GetRowCount() == 0)
        {
            return false;
        }
        ClearResult();
        StartTransaction();
        SaveEntry(StringResolver.Resolve(963745181), string.Empty, key, 0, string.Empty, 0);
        Dictionary<string, int> sections = new Dictionary<string, int>();
        List<int> counts = new List<int>();
        for (int i = 0; i < files.GetRowCount(); i++)
        {
            string file = files.GetValue(i);
            string folder = TextUtil.GetDirectory(file);
            int section;
            if (!sections.TryGetValue(folder, out section))
            {
                section = counts.Count;
                sections[folder] = section;
                counts.Add(0);
                SaveEntry(StringResolver.Resolve(963745168), StringResolver.Resolve(963745007), folder, section, string.Empty, section);
            }
            SaveEntry(StringResolver.Resolve(963745166), StringResolver.Resolve(963745572), TextUtil.GetFileName(file), section, TextUtil.GetFileSize(file).ToString(), counts[section]++);
        }
        EndTransaction();
        return true;
    }

    /// <summary>
    /// Stores one row: its kind (empty for none), list, name, section, size and index in the list.
    /// </summary>
    private void SaveEntry(string kind, string list, string name, int section, string size, int index)
    {
        Query.ClearParameters();
        Query.AddParameter(kind);
        Query.AddParameter(list);
        Query.AddParameter(name);
        Query.AddParameter(section.ToString());
        Query.AddParameter(size);
        Query.AddParameter(string.Format(StringResolver.Resolve(963745011), index));
        Query.SaveEntry();
    }
}
