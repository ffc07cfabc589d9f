using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

/// <summary>
/// The statements SessionController runs against the SQLite database in the user's data folder.
/// Values go in as parameters @p0, @p1, ... in the order AddParameter gave them; rows come back as
/// text, their fields joined with the program's separator.
/// </summary>
public sealed class QueryRunner
{
    private SqliteConnection connection;
    private SqliteTransaction transaction;
    private readonly List<string> parameters = new List<string>();
    private readonly List<string> rows = new List<string>();
    private int position;
    private string folder = string.Empty;

    /// <summary>
    /// Starts the runner's session afresh: its connection, if any, is closed for Connect to open.
    /// </summary>
    public void Open(int number, string key)
    {
        Close();
    }

    /// <summary>
    /// Opens the database, creating it from the shipped schema when it does not exist yet.
    /// </summary>
    public void Connect(string databasePath, string language)
    {
        bool created = !File.Exists(databasePath);
        connection = new SqliteConnection("Data Source=" + databasePath);
        connection.Open();
        if (created)
        {
            Run(File.ReadAllText(Path.Combine(MainForm4.Paths.GetDataFilesFolder(), "schema.sql")));
        }
    }

    public void Close()
    {
        if (connection != null)
        {
            connection.Close();
            connection = null;
        }
        transaction = null;
    }

    public void ClearParameters()
    {
        parameters.Clear();
    }

    public void AddParameter(string value)
    {
        parameters.Add(value);
    }

    /// <summary>
    /// The kinds, lists and flag values that rows hold are the program's own strings, given to
    /// every statement as named parameters.
    /// </summary>
    private SqliteCommand Command(string sql)
    {
        SqliteCommand command = connection.CreateCommand();
        command.CommandText = sql;
        command.Transaction = transaction;
        for (int i = 0; i < parameters.Count; i++)
        {
            command.Parameters.AddWithValue("@p" + i, parameters[i]);
        }
        command.Parameters.AddWithValue("@group", StringResolver.Resolve(963745181));
        command.Parameters.AddWithValue("@section", StringResolver.Resolve(963745168));
        command.Parameters.AddWithValue("@item", StringResolver.Resolve(963745166));
        command.Parameters.AddWithValue("@titles", StringResolver.Resolve(963745007));
        command.Parameters.AddWithValue("@tracks", StringResolver.Resolve(963745572));
        command.Parameters.AddWithValue("@files", StringResolver.Resolve(963745558));
        command.Parameters.AddWithValue("@true", StringResolver.Resolve(963747261));
        command.Parameters.AddWithValue("@false", StringResolver.Resolve(963744965));
        command.Parameters.AddWithValue("@default", StringResolver.Resolve(963744404));
        command.Parameters.AddWithValue("@folder", folder);
        return command;
    }

    private void Run(string sql)
    {
        using (SqliteCommand command = Command(sql))
        {
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Adds the rows the statement returns to the loaded rows.
    /// </summary>
    private void Load(string sql)
    {
        using (SqliteCommand command = Command(sql))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                string[] fields = new string[reader.FieldCount];
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i] = Convert.ToString(reader.GetValue(i));
                }
                rows.Add(string.Join(StringResolver.Resolve(963747113), fields));
            }
        }
    }

    private void Select(string sql)
    {
        rows.Clear();
        position = 0;
        Load(sql);
    }

    /// <summary>
    /// How many sources stored under the key @p0 are loaded (0 or 1).
    /// </summary>
    public int RunCount()
    {
        Select("SELECT COUNT(*) FROM entries WHERE kind = @group AND name = @p0");
        return TextUtil.ToInt(GetRow(0), 0);
    }

    /// <summary>
    /// Checks the database; 0 when it is sound.
    /// </summary>
    public int RunQuery()
    {
        Select("PRAGMA quick_check");
        return GetRow(0) == "ok" ? 0 : 1;
    }

    /// <summary>
    /// The first queued item.
    /// </summary>
    public void LoadFirst()
    {
        Select("SELECT item FROM queue ORDER BY rowid LIMIT 1");
    }

    public int RowCount()
    {
        return rows.Count;
    }

    /// <summary>
    /// The row at index, or an empty string past the rows.
    /// </summary>
    public string GetRow(int index)
    {
        return index >= 0 && index < rows.Count ? rows[index] : string.Empty;
    }

    public string GetItem(int index)
    {
        return GetRow(index);
    }

    /// <summary>
    /// Field index (from 1) of the row Seek chose.
    /// </summary>
    public string GetField(int index, string separator)
    {
        return TextUtil.GetField(index, GetRow(position), separator);
    }

    public void Seek(int index)
    {
        position = index;
    }

    public void Enqueue()
    {
        Run("INSERT INTO queue (item) VALUES (@p0)");
    }

    public void LoadOutputFiles()
    {
        Select("SELECT item FROM queue ORDER BY rowid");
    }

    /// <summary>
    /// The source's rows (kind, name, group, section, size), then one row with the name of the
    /// row SelectRow chose.
    /// </summary>
    public void LoadItems()
    {
        Select("SELECT kind, name, 0, section, size FROM entries WHERE kind IS NOT NULL ORDER BY rowid");
        Load("SELECT IFNULL((SELECT name FROM entries WHERE kind IS NOT NULL ORDER BY rowid LIMIT 1 OFFSET IFNULL((SELECT value FROM options WHERE section = '' AND name = 'row'), 0)), '')");
    }

    public void SelectRow(int row)
    {
        AddParameter(row.ToString());
        Run("INSERT OR REPLACE INTO options (section, name, value) VALUES ('', 'row', @p0)");
    }

    /// <summary>
    /// The folders of the source stored under the key @p0: name, file count, ticked.
    /// </summary>
    public void SelectTitles()
    {
        Select("SELECT name, size, state IS NOT @false FROM entries WHERE list = @titles AND @p0 IN (SELECT name FROM entries WHERE kind = @group) ORDER BY rowid");
    }

    /// <summary>
    /// The files of the folder at position @p0: name, size, ticked. Flags of tracks written next
    /// are those of this folder.
    /// </summary>
    public void SelectTracks()
    {
        folder = parameters[0];
        Select("SELECT name, size, state IS NOT @false FROM entries WHERE list = @tracks AND section = @p0 ORDER BY rowid");
    }

    /// <summary>
    /// The files SaveSource stored: name, size, ticked.
    /// </summary>
    public void LoadFiles()
    {
        Select("SELECT name, size, state IS NOT @false FROM entries WHERE list = @files ORDER BY rowid");
    }

    /// <summary>
    /// Sets the tick of the row @p1 of the list @p0 to @p2.
    /// </summary>
    public void UpdateFlag()
    {
        Run("UPDATE entries SET state = @p2 WHERE list = @p0 AND ref = @p1 AND (list IS NOT @tracks OR section = @folder)");
    }

    /// <summary>
    /// Stores one row of the source: kind, list, name, section, size, and its key in the list.
    /// </summary>
    public void SaveEntry()
    {
        Run("INSERT INTO entries (kind, list, name, section, size, ref) VALUES (NULLIF(@p0, ''), @p1, @p2, @p3, @p4, @p5)");
    }

    /// <summary>
    /// Removes the rows of the list @p0.
    /// </summary>
    public void DeleteList()
    {
        Run("DELETE FROM entries WHERE list = @p0");
    }

    public void LoadPriority()
    {
        Select("SELECT value FROM options WHERE section = '' AND name = 'priority'");
    }

    /// <summary>
    /// The options set on or off: name, on.
    /// </summary>
    public void LoadSettings()
    {
        Select("SELECT name, value = @true FROM options WHERE value IN (@true, @false) ORDER BY rowid");
    }

    public void LoadOptions()
    {
        Select("SELECT section, name, value FROM options ORDER BY rowid");
    }

    /// <summary>
    /// The profiles' titles.
    /// </summary>
    public void LoadChoices()
    {
        Select("SELECT title FROM profiles ORDER BY rowid");
    }

    /// <summary>
    /// The profiles: key, title, encode options.
    /// </summary>
    public void LoadProfiles()
    {
        Select("SELECT key, title, options FROM profiles ORDER BY rowid");
    }

    public void SaveOption()
    {
        Run("INSERT OR REPLACE INTO options (section, name, value) VALUES (@p0, @p1, @p2)");
    }

    public void SaveAmount()
    {
        Run("INSERT OR REPLACE INTO options (section, name, value) VALUES ('', 'amount', @p0)");
    }

    /// <summary>
    /// Stores the parameters, joined, as one record of the window handle.
    /// </summary>
    public void Execute(IntPtr handle)
    {
        string fields = string.Join(StringResolver.Resolve(963747113), parameters.ToArray());
        ClearParameters();
        AddParameter(handle.ToString());
        AddParameter(fields);
        Run("INSERT INTO records (handle, fields) VALUES (@p0, @p1)");
    }

    public void BeginTransaction()
    {
        transaction = connection.BeginTransaction();
    }

    public void EndTransaction()
    {
        Commit();
    }

    public void Commit()
    {
        if (transaction != null)
        {
            transaction.Commit();
            transaction = null;
        }
    }

    /// <summary>
    /// Forgets the loaded rows and the stored source.
    /// </summary>
    public void Reset()
    {
        rows.Clear();
        Run("DELETE FROM entries");
    }
}
