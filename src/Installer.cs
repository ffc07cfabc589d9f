/*
 * Sets up an install folder and a log file under the program's data folder, stores the log path in
 * the current user's registry, and writes log lines stamped with date, time and source path.
 * Install must run first: it sets sourcePath and logPath and prepares the log writer that Log,
 * LogSection and Finish then use. ShouldRotateLog starts a new log file once the current one grows
 * past 8192000 bytes. GetVersionInfo separately loads a config cell list, appends the product
 * version and saves the result into the data-files folder, returning that path.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;

public sealed class Installer
{
    public string installDirectory, logPath, sourcePath;
    private LogWriter logWriter = new LogWriter();
    public CellList systemInfo = new CellList();

    public Installer()
    {
        
	}

    public int Install(string source)
    {

        TextUtil.Trace(StringResolver.Resolve(963760207));
        // Lowercased once here, so every log line shows the source in lower case; it stays null
        // until Install runs.
        this.sourcePath = TextUtil.ToLower(source);
        this.installDirectory = TextUtil.Combine(MainForm4.Paths.GetDataFolder(), StringResolver.Resolve(963760212));
        TextUtil.CreateDirectory(this.installDirectory);
        TextUtil.Trace(StringResolver.Resolve(963760297));
        this.logPath = TextUtil.Combine(this.installDirectory, StringResolver.Resolve(963760310));
        // SaveInstallPath returns its argument unchanged, so logPath keeps its value and the call
        // only adds the registry write.
        this.logPath = SaveInstallPath(this.logPath);

        TextUtil.Trace(StringResolver.Resolve(963760258));
        logWriter.SetPath(this.logPath);
        logWriter.CreateIfMissing();

        TextUtil.Trace(StringResolver.Resolve(963760363));
        // Checked only after SetPath and CreateIfMissing have run on the log path.
        if (ShouldRotateLog())
        {

            logWriter.StartNew();
        }

        // Log swaps an empty string for a fixed resolved text before writing.
        Log(string.Empty);
        Log(StringResolver.Resolve(963760368));
        Log(StringResolver.Resolve(963760935));
        Log(string.Format(StringResolver.Resolve(963760950), TextUtil.GetDate(), TextUtil.GetTime()));
        // Always returns 1; errors from the directory, registry or log steps are not caught here
        // and reach the caller as exceptions.
        return 1;
    }

    public bool Finish()
    {
        logWriter.Close();
        return true;
    }

    public void Log(string text)
    {
        // Any error while tracing or writing is swallowed, so Log never throws and a lost line
        // leaves no record.
        try
        {
            if (text == string.Empty)
                text =StringResolver.Resolve(963760902);
            TextUtil.Trace(StringResolver.Resolve(963761064) + this.sourcePath+StringResolver.Resolve(963761085)+ text);
            logWriter.WriteLine(TextUtil.GetDate() + StringResolver.Resolve(963753219) + TextUtil.GetTime() + StringResolver.Resolve(963761064) + this.sourcePath + StringResolver.Resolve(963761085) + text);
            // Flushing after every line keeps the file current even if Finish is never called.
            logWriter.Flush();
        }
        catch
        {
            return;
        }
    }

    public void LogSection(string text)
    {
        Log(string.Empty);
        Log(text);
        Log(string.Empty);
    }

    public string SaveInstallPath(string path)
    {
        TextUtil.Trace(StringResolver.Resolve(963761073));
        RegistryKey key;
            
        string subKeyName = StringResolver.Resolve(963761042);
        string valueName = StringResolver.Resolve(963761143);
            
        //load
        TextUtil.Trace(StringResolver.Resolve(963761095));
        key = Microsoft.Win32.Registry.CurrentUser;
        // CreateSubKey makes the key when absent, so the OpenSubKey for writing below finds it;
        // this handle is closed and a writable one is opened.
        key = key.CreateSubKey(subKeyName);
        key.Close();
            
        //set
        TextUtil.Trace(StringResolver.Resolve(963760672));
        key = Microsoft.Win32.Registry.CurrentUser;
        key = key.OpenSubKey(subKeyName, true);
        key.SetValue(valueName, path);
        key.Flush();
        key.Close();
        return path;
    }

    public string GetVersionInfo()
    {
        try
        {
            string configFile = TextUtil.Combine(MainForm4.Paths.GetDataFolder(), StringResolver.Resolve(963760669));
            // On first run an empty cell list is saved, so the LoadFile below has a file to read.
            if (!TextUtil.FileExists(configFile))
            {
                TextUtil.Trace(StringResolver.Resolve(963760740));
                TextUtil.CreateDirectory(TextUtil.GetDirectory(configFile));
                systemInfo.Clear();
                systemInfo.SaveFile(configFile);
            }

            TextUtil.Trace(StringResolver.Resolve(963753277));
            systemInfo.Clear();
            systemInfo.LoadFile(configFile);
            systemInfo.Add(StringResolver.Resolve(963760902));
            TextUtil.Trace( StringResolver.Resolve(963760760));
            // A failure reading the product version only skips that entry; the file is still
            // saved.
            try
            {
                systemInfo.Add(Application.ProductVersion);
            }
            catch{;}
            string infoFile = TextUtil.Combine(MainForm4.Paths.GetDataFilesFolder(), StringResolver.Resolve(963760310));
            TextUtil.Trace(StringResolver.Resolve(963760752));
            systemInfo.SaveFile(infoFile);
            return infoFile;
        }
        catch
        {
        }
        // Reached when any step above fails, giving an empty string instead of a path.
        return string.Empty ;
    }

    public bool ShouldRotateLog()
    {
        // 8192000 bytes is 8000 KiB; at or under that size the existing log is opened and kept,
        // above it a new file is started.
        if (this.logWriter.GetFileInfo().Length <= 8192000L)
        {
            this.logWriter.Open();
            return false;
        }
        this.logWriter.StartNew();
        return true;
    }
}
