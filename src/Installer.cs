using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;

public sealed class Installer
{
    public string installDirectory     , configPath, sourcePath;
    private LogWriter logWriter = new LogWriter();
    public CellList systemInfo = new CellList();

    public Installer()
    {
        
	}

    public int Install(string source)
    {

        Logger.anx(StringResolver.Resolve(963760207));
        this.sourcePath = TextUtil.aod(source);
        this.installDirectory = TextUtil.cco(ServiceLocator.Paths.auh(), StringResolver.Resolve(963760212));
        TextUtil.ccq(this.installDirectory);
        Logger.anx(StringResolver.Resolve(963760297));
        this.configPath = TextUtil.cco(this.installDirectory, StringResolver.Resolve(963760310));
        // The path goes to the registry before the log is opened. SaveInstallPath returns its
        // argument unchanged.
        this.configPath = SaveInstallPath(this.configPath);

        Logger.anx(StringResolver.Resolve(963760258));
        logWriter.zd(this.configPath);
        logWriter.cas();

        Logger.anx(StringResolver.Resolve(963760363));
        // Checked only after zd and cas have run on the config path.
        if (ShouldRotateLog())
        {

            logWriter.zf();
        }

        Log(string.Empty);
        Log(StringResolver.Resolve(963760368));
        Log(StringResolver.Resolve(963760935));
        Log(string.Format(StringResolver.Resolve(963760950), TextUtil.aoe(), TextUtil.aof()));
        // Always 1 when no exception escapes.
        return 1;
    }

    public bool Finish()
    {
        logWriter.ze();
        return true;
    }

    public void Log(string text)
    {
        // Any failure while logging is swallowed, so logging can never stop the install.
        try
        {
            if (text == string.Empty)
                text =StringResolver.Resolve(963760902);
            Logger.anx(StringResolver.Resolve(963761064) + this.sourcePath+StringResolver.Resolve(963761085)+ text);
            string s;
            s = TextUtil.aoe()  + StringResolver.Resolve(963753219) + TextUtil.aof()  + StringResolver.Resolve(963761064) + this.sourcePath  + StringResolver.Resolve(963761085)  + text;
            logWriter.zf(s);
            logWriter.zg();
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
        Logger.anx(StringResolver.Resolve(963761073));
        RegistryKey HKCU_Software_Key;
            
        string param1 = StringResolver.Resolve(963761042);
        string param2 = StringResolver.Resolve(963761143);
            
        //load
        Logger.anx(StringResolver.Resolve(963761095));
        HKCU_Software_Key = Microsoft.Win32.Registry.CurrentUser;
        // CreateSubKey makes the key if missing, so the OpenSubKey below finds it.
        HKCU_Software_Key = HKCU_Software_Key.CreateSubKey(param1);
            
        //set
        Logger.anx(StringResolver.Resolve(963760672));
        HKCU_Software_Key = Microsoft.Win32.Registry.CurrentUser;
        // Opened writable, since SetValue needs write access.
        HKCU_Software_Key = HKCU_Software_Key.OpenSubKey(param1, true);
        HKCU_Software_Key.SetValue(param2, path);
        HKCU_Software_Key.Flush();
        HKCU_Software_Key.Close();
        return path;
    }

    public string GetVersionInfo()
    {
        try
        {
            string configFile = TextUtil.cco(ServiceLocator.Paths.auh(), StringResolver.Resolve(963760669));
            if (!TextUtil.cck(configFile))
            {
                TextUtil.ccn(StringResolver.Resolve(963760740));
                TextUtil.ccq(TextUtil.aoi(configFile));
                systemInfo.sg();
                systemInfo.si(configFile);
            }

            TextUtil.ccn(StringResolver.Resolve(963753277));
            systemInfo.sg();
            systemInfo.sh(configFile);
            systemInfo.sg(StringResolver.Resolve(963760902));
            TextUtil.ccn( StringResolver.Resolve(963760760));
            try
            {
                // Kept in its own try so a failure here still lets the rest of the report be
                // written.
                systemInfo.sg(Application.ProductVersion);
            }
            catch{;}
            string ua_File = TextUtil.cco(ServiceLocator.Paths.aui(), StringResolver.Resolve(963760310));
            TextUtil.ccn(StringResolver.Resolve(963760752));
            systemInfo.si(ua_File);
            return ua_File;
        }
        catch
        {
        }
        // Reached only when something above threw.
        return string.Empty ;
    }

    public bool ShouldRotateLog()
    {
        // The threshold is 8192000 = 8000 × 1024. Both branches call the log writer before
        // returning.
        if (this.logWriter.car().Length <= 8192000L)
        {
            this.logWriter.zi();
            return false;
        }
        this.logWriter.zf();
        return true;
    }
}
