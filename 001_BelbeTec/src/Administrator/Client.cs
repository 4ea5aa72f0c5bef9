/*
 * Collects an inventory of the local Windows machine and runs remote actions against a client
 * identified by its host name. GrapClientInformations fills the public fields and the Apps and
 * NICs tables from environment variables, the registry, WMI and the network adapters. SaveToFile
 * writes that data as XML with one element per line in UTF-16, and LoadFromFile reads exactly that
 * layout back, so the two must change together. The Action methods start external tools (shutdown,
 * mstsc, explorer, compmgmt, ping) with Hostname as the target. ActionPowerON broadcasts a
 * Wake-on-LAN packet for each stored MAC that has 12 or 17 characters.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;
using System.Management;

/// <summary>
/// A new instance starts with empty fields and tables. Either GrapClientInformations or
/// LoadFromFile fills it; the Action methods only need Hostname, and ActionPowerON also needs the
/// NICs rows.
/// </summary>
public class Client
{
    public bool delete = false;
    public string Hostname;
    public string Username;
    public string OS;
    /// <summary>
    /// Either "x86" or "x64" after GrapClientInformations; see how it is derived there.
    /// </summary>
    public string OS_arc;
    public string OS_SP;
    public string LastPingContact;
    public string LastAgentContact;
    public string Description;
    public string ServiceTag;
    public string ServiceExpessCode;
    public string CPUName;
    /// <summary>
    /// Raw text of the processor's "~MHz" registry value.
    /// </summary>
    public string CPUTakt;
    public string HDD;
    /// <summary>
    /// Size of drive C:\ in whole gibibytes, as text; fractions are cut off.
    /// </summary>
    public string HDDSize;
    /// <summary>
    /// Physical memory in whole MiB, as text.
    /// </summary>
    public string RAMSize;
    /// <summary>
    /// Rows are added by position and read back by index 0 to 3 in SaveToFile, so the column order
    /// set in the constructor is binding.
    /// </summary>
    public DataTable Apps = new DataTable();
    /// <summary>
    /// Column 0 holds the IP and column 1 the MAC; ActionPowerON reads index 1.
    /// </summary>
    public DataTable NICs = new DataTable();
    /// <summary>
    /// SaveToFile casts every item to string, so only strings belong here.
    /// </summary>
    public ArrayList Groups = new ArrayList();

    public Client()
    {
        // This column order is the positional order used by every Rows.Add call and every index
        // read in this class.
        Apps.Columns.Clear();
        Apps.Columns.Add("DisplayName");
        Apps.Columns.Add("Publisher");
        Apps.Columns.Add("DisplayVersion");
        Apps.Columns.Add("UninstallString");

        NICs.Columns.Clear();
        NICs.Columns.Add("IP");
        NICs.Columns.Add("MAC");
    }


    /// <summary>
    /// Fragt Informationen eines Clients ab
    /// </summary>
    public bool GrapClientInformations(bool WinUpdateFilter = false)
    {
        // Any exception in the steps below ends gathering and returns false; fields and rows
        // filled up to that point are kept.
        try
        {
            // Username is the account that runs this process, not necessarily the user signed in
            // at the console.
            Hostname = SystemInformation.ComputerName.ToString();
            Username = Environment.UserName;
            

            // Reads the machine-level variable: a value starting with "x86" gives "x86", anything
            // else (such as "AMD64") gives "x64". If the variable is missing, StartsWith throws
            // and the method returns false.
            OS_arc = (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine).StartsWith("x86")) ? "x86" : "x64";

            OS_SP = Environment.OSVersion.ServicePack.ToString();

            OS = GetClientOSVersionString();

            // Neither table is cleared here. Apps drops repeated entries through AddApplication,
            // while NICs gains one row per qualifying adapter on every call.
            GrapNICInformations();
            GrapAppInformations(WinUpdateFilter);

            // On 64-bit systems the Wow6432Node uninstall branch is read too; an entry listed in
            // both branches with the same name, publisher and version ends up as a single row.
            if (OS_arc == "x64")
            {
                GrapAppInformationsx64(WinUpdateFilter);
                
            }



            ServiceTag = GetServiceTag();
            // Uses the ServiceTag from the line above; if it is empty, GetExpressCode queries the
            // BIOS once more.
            ServiceExpessCode = GetExpressCode(ServiceTag);

            GetCPUInfo();
            RAMSize = get_total_physical_mem();
            // GetHDD takes a bare letter and matches it as a prefix, while GetHDDSize compares the
            // full root name, hence "C" here and "C:\\" below.
            HDD = GetHDD("C");
            HDDSize = GetHDDSize("C:\\");
        
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Fragt die Größe der Festplatte ab
    /// </summary>
    /// <param name="drive_letter">zu untersuchende Partition</param>
    /// <returns>Größe in Bytes</returns>
    private string GetHDDSize(string drive_letter = "C:\\")
    {
        double HDDSize = 0;
        try
        {
            foreach (System.IO.DriveInfo DriveTMP in System.IO.DriveInfo.GetDrives())
            {
                // Drives that are not ready are skipped, because reading TotalSize on them throws.
                if (DriveTMP.IsReady)
                {
                    if (DriveTMP.Name == drive_letter)
                    {
                        // TotalSize is a long, so the division truncates: 256,060,514,304 bytes /
                        // 1,073,741,824 gives 238, not 238.47. If C:\ is missing or not ready, the
                        // value stays 0 and "0" is returned.
                        HDDSize = ((DriveTMP.TotalSize / 1073741824));
                    }
                }
            }
        }
        catch { }
        return HDDSize.ToString();
    }

    /// <summary>
    /// Fragt ab ob HDD oder SSD verbaut sind
    /// </summary>
    /// <param name="drive_letter">Partition die untersucht werden soll</param>
    /// <returns></returns>
    private string GetHDD(string drive_letter = "C")
    {
        bool IsSSD = false;

        try
        {
            ManagementObjectSearcher results = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
  
            foreach (ManagementObject result in results.Get())
            {

                // A disk counts as an SSD only when its PNP device ID contains "SSD". Its
                // partitions are then followed to their logical disks to see whether one of them
                // is the requested drive.
                if (result["PNPDeviceID"].ToString().Contains("SSD"))
                {
                    foreach (ManagementObject partition in result.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (ManagementObject disk in partition.GetRelated("Win32_LogicalDisk"))
                        {
                            // Prefix match: drive_letter "C" matches the logical disk name "C:".
                            if (disk["Name"].ToString().StartsWith(drive_letter)) { IsSSD = true; }
                        }
                    }
                }
            }
        }
        catch (Exception) { 
        
        }

        // Any WMI failure, such as a null PNPDeviceID, ends the search early, but a match found
        // before the failure still yields "SSD"; without a match the answer is "HDD".
        if (IsSSD)
        {
            return "SSD";
        }
        return "HDD";
    }

    /// <summary>
    /// Fragt die ServiceTag aus dem BIOS ab
    /// </summary>
    /// <returns></returns>
    private string GetServiceTag()
    {
        try
        {
            var win32ComputerSystemClass = new ManagementClass("Win32_Bios");
            foreach (ManagementObject productInfo in win32ComputerSystemClass.GetInstances())
            {
                // Returns the trimmed value from the first instance. If there is no instance or an
                // error occurs, control falls through to the empty string.
                return productInfo.Properties["Serialnumber"].Value.ToString().Trim();
            }
        }
        catch
        {
        }

        return "";
    }

    /// <summary>
    /// Errechnet die ExpressCodes
    /// </summary>
    /// <param name="xServiceTag">Aus der Registry ausgelesene ServiceTag (ggf. selbst ermitteln?)</param>
    /// <returns></returns>
    private string GetExpressCode(string xServiceTag = "")
    {
        try
        {
            if (xServiceTag == "") { xServiceTag = GetServiceTag(); } // Wird kein ServiceTag übergeben, einmal selbst ermitteln
            // Reads the tag as a base-36 number and returns it as decimal text, e.g. "1A" gives 1
            // × 36 + 10 = 46; any failure returns "".
            return base36decode(xServiceTag).ToString();
        }
        catch { }
        return "";
    }

    /// <summary>
    /// Fragt die Hardwareinformationen des ersten NIC ab. 
    /// </summary>
    private void GrapNICInformations()
    {
        string IP = "";
        string MAC = "";

        System.Net.NetworkInformation.NetworkInterface[] NICs = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

        foreach (System.Net.NetworkInformation.NetworkInterface adapter in NICs)
        {
            // Only the first six characters of the description are compared, so adapters whose
            // description begins with "VMware", "Software" or "Microsoft" are left out.
            // Descriptions shorter than six characters are compared whole.
            string TMP = adapter.Description.Length < 6 ? adapter.Description : adapter.Description.Substring(0, 6);
            if (TMP != "VMware" & TMP != "Softwa" & TMP != "Micros")
            {
                // Reset for each adapter, so an adapter without IPv4 gets an empty IP instead of
                // the previous adapter's address.
                IP = "";
                System.Net.NetworkInformation.IPInterfaceProperties properties = adapter.GetIPProperties();
                foreach (System.Net.NetworkInformation.IPAddressInformation unicast in properties.UnicastAddresses)
                {
                    // Only IPv4 addresses count; when an adapter has several, the last one listed
                    // is kept.
                    if (unicast.Address.AddressFamily.ToString() == "InterNetwork")
                    {
                        IP = unicast.Address.ToString();
                    }

                }

                // PhysicalAddress.ToString gives the hex digits without separators, e.g.
                // "001A2B3C4D5E", the 12-character form that WakeUp converts.
                MAC = adapter.GetPhysicalAddress().ToString();


                // Added without a duplicate check, in the column order IP, MAC.
                this.NICs.Rows.Add(IP, MAC);
            }
        }


    }

    /// <summary>
    /// Fragt die Informationen aus der Registrierdatenbank (x86)
    /// </summary>
    /// <param name="WinUpdateFilter">Wenn auf True werden InstallationsUpdates nicht in der Softwareliste auftauchen</param>
    private void GrapAppInformations(bool WinUpdateFilter = false)
    {
        string AppName = "";
        string AppPublisher = "";
        string AppVersion = "";
        string AppInstaller = "";

         string registry_key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        RegistryKey HKLM;


        HKLM = Registry.LocalMachine;
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registry_key))
        {
            // If the uninstall key can't be opened, key is null; the exception thrown here reaches
            // GrapClientInformations, which then returns false.
            foreach (string subkey_name in key.GetSubKeyNames())
            {
                using (RegistryKey subkey = key.OpenSubKey(subkey_name))
                {
                    try
                    {
                        try
                        {
                            // Reset for each subkey, so the catch below never sees values from the
                            // previous entry.
                            AppName = "";
                            AppPublisher = "";
                            AppVersion = "";
                            AppInstaller = "";

                            // GetValue returns null for a missing value, and ToString then throws;
                            // the catch works with whatever was read before that point. Only
                            // Publisher has a default, the empty string.
                            AppName = subkey.GetValue("DisplayName").ToString();
                            AppPublisher = subkey.GetValue("Publisher", "").ToString();
                            AppVersion = subkey.GetValue("DisplayVersion").ToString();
                            AppInstaller = subkey.GetValue("UninstallString").ToString();

                            AddApplication(AppName, AppPublisher, AppVersion, AppInstaller, WinUpdateFilter);

                        }
                        catch (Exception)
                        {
                            // Entries without a DisplayName are dropped. A missing DisplayVersion
                            // becomes "0"; if only UninstallString is missing, the entry is added
                            // with an empty uninstall string.
                            if (AppName != "")
                            {
                                if (AppVersion == "") { AppVersion = "0"; }
                                AddApplication(AppName, AppPublisher, AppVersion, AppInstaller, WinUpdateFilter);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
            }
        }

    }

    /// <summary>
    /// Fragt die Informationen aus der Registrierdatenbank (x64) ab
    /// </summary>
    /// <param name="WinUpdateFilter">Wenn auf True werden InstallationsUpdates nicht in der Softwareliste auftauchen</param>
    private void GrapAppInformationsx64(bool WinUpdateFilter = false)
    {
        string AppName = "";
        string AppPublisher = "";
        string AppVersion = "";
        string AppInstaller = "";


        // Same walk and fallback rules as GrapAppInformations, applied to the Wow6432Node branch;
        // only called when OS_arc is "x64". A missing branch also ends gathering with false.
        string registry_key = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
        RegistryKey HKLM;
        HKLM = Registry.LocalMachine;


        using (var key = Registry.LocalMachine.OpenSubKey(registry_key))
        {
            foreach (string subkey_name in key.GetSubKeyNames())
            {
                using (var subkey = key.OpenSubKey(subkey_name))
                {
                    try
                    {
                        try
                        {
                            AppName = "";
                            AppPublisher = "";
                            AppVersion = "";
                            AppInstaller = "";

                            AppName = subkey.GetValue("DisplayName").ToString();
                            AppPublisher = subkey.GetValue("Publisher", "").ToString();
                            AppVersion = subkey.GetValue("DisplayVersion").ToString();
                            AppInstaller = subkey.GetValue("UninstallString").ToString();

                            AddApplication(AppName, AppPublisher, AppVersion, AppInstaller, WinUpdateFilter);

                        }
                        catch (Exception)
                        {
                            if (AppName != "")
                            {
                                if (AppVersion == "") { AppVersion = "0"; }
                                AddApplication(AppName, AppPublisher, AppVersion, AppInstaller, WinUpdateFilter);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
            }

        }

    }

    /// <summary>
    /// Fügt ein Element in die interne Liste mit den Installationsvorgängen ein. Führende und nachfolgende Leerzeichen werden entfernt
    /// und der Wert als Text verarbeitet.
    /// </summary>
    /// <param name="DisplayName">Name der Software</param>
    /// <param name="Publisher">Hersteller der Software</param>
    /// <param name="DisplayVersion">Version der Software</param>
    /// <param name="UninstallString">Deinstallationsstring/Defaultinstaller</param>
    /// <param name="WinUpdateFilter">Wenn auf True werden InstallationsUpdates nicht in der Softwareliste auftauchen</param>
    private void AddApplication(string DisplayName, string Publisher, string DisplayVersion, string UninstallString, bool WinUpdateFilter = false)
    {
        // Trimming before the duplicate check makes "App " and "App" the same entry;
        // UninstallString is stored untrimmed.
        DisplayName = DisplayName.Trim();
        Publisher = Publisher.Trim();
        DisplayVersion = DisplayVersion.Trim();

        // Empty or whitespace-only names are skipped entirely.
        if (DisplayName != "")
        {
            // A missing publisher is stored as "Unbekannt" and takes part in the duplicate check
            // under that value.
            if (Publisher == "") { Publisher = "Unbekannt"; }
            if (DisplayName == "") { DisplayName = "0"; }


            // Adds the entry when the filter is off or when IsWinUpdate does not class it as an
            // update.
            if ((!WinUpdateFilter) | (!IsWinUpdate(DisplayName, Publisher)))
            {
                DataRow[] foundRows;
                // Looks for a row with the same name, publisher and version. EscapeFilterValue
                // doubles single quotes, so a name like "O'Neil Tool" doesn't end the filter
                // literal early. The uninstall string is not compared, so the first row seen for a
                // given triple is kept.
                foundRows = Apps.Select("DisplayName='" + EscapeFilterValue(DisplayName) + "' AND Publisher='" + EscapeFilterValue(Publisher) + "' AND DisplayVersion='" + EscapeFilterValue(DisplayVersion) + "'");
                if (foundRows.Count() == 0)
                {
                    Apps.Rows.Add(DisplayName, Publisher, DisplayVersion, UninstallString);
                }
            }
        }
    }

    /// <summary>
    /// Prüft ob eine installierte Software vorhanden ist
    /// </summary>
    /// <param name="DisplayName">Name de rSoftware</param>
    /// <param name="Publisher">Hersteller</param>
    /// <param name="DisplayVersion">Version</param>
    /// <returns></returns>
    public bool AppExists(string DisplayName, string Publisher, string DisplayVersion)
    {
        DataRow[] foundRows;
        // Uses the same filter as AddApplication but without trimming or the "Unbekannt" default,
        // so callers must pass values exactly as stored.
        foundRows = Apps.Select("DisplayName='" + EscapeFilterValue(DisplayName) + "' AND Publisher='" + EscapeFilterValue(Publisher) + "' AND DisplayVersion='" + EscapeFilterValue(DisplayVersion) + "'");
        if (foundRows.Count() > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Prepares a value for a quoted literal in a DataTable.Select filter: null becomes empty and
    /// each ' becomes ''.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    /// <summary>
    /// Sendet Wake-On-Lan zu den PC's und startet ihn so ggf. im SleepModus neu
    /// </summary>
    public void ActionPowerON()
    {
        // Sends one Wake-on-LAN packet per NICs row, using column 1, the MAC.
        for (int i = 0; i <= NICs.Rows.Count - 1;i++)
        {
            WakeUp(NICs.Rows[i].ItemArray[1].ToString());

        }

    }

    /// <summary>
    /// Fährt den PC herunter, nach einer Sicherheitsabfrage
    /// </summary>
    public void ActionPowerOFF()
    {
        // The default button is No, so pressing Enter cancels. On Yes, shutdown is started for the
        // remote host with -s and a five-second delay, and the method doesn't wait for it to
        // finish.
        if (MessageBox.Show("Möchten Sie den PC " + Hostname + " wirklich ausschalten?", "Sind sie sicher?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
        {
           Process ShutdownTR = new Process();
           ShutdownTR.StartInfo.FileName = "shutdown";
           ShutdownTR.StartInfo.Arguments =  "-s -m \\\\" + Hostname + " -t 05"; ;
           ShutdownTR.StartInfo.CreateNoWindow = true;
           ShutdownTR.Start();
        }
    }

    /// <summary>
    /// Startet den PC neu, nach einer Sicherheitsabfrage
    /// </summary>
    public void ActionReboot()
    {
        // Same confirmation as ActionPowerOFF; -r makes shutdown restart the host instead of
        // powering it off.
        if (MessageBox.Show("Möchten Sie den PC " + Hostname + " wirklich neustarten?", "Sind sie sicher?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
        {
            Process ShutdownTR = new Process();
            ShutdownTR.StartInfo.FileName = "shutdown";
            ShutdownTR.StartInfo.Arguments = "-r -m \\\\" + Hostname + " -t 05"; ;
            ShutdownTR.StartInfo.CreateNoWindow = true;
            ShutdownTR.Start();
        }
    }

    /// <summary>
    /// Startet eine Remotedesktopverbindung zu dem PC
    /// </summary>
    public void ActionRemoteDesktop()
    {
        Process RDPTR = new Process();
        RDPTR.StartInfo.FileName = "mstsc.exe";
        RDPTR.StartInfo.Arguments = "/v " + Hostname;
        RDPTR.StartInfo.CreateNoWindow = true;
        RDPTR.Start();
    }

    /// <summary>
    /// Öffnet ein Laufwerk im Explorer
    /// </summary>
    public void ActionDrive()
    {
        Process DriveTR = new Process();
        DriveTR.StartInfo.FileName = "explorer";
        // Opens the host's administrative C$ share in Explorer.
        DriveTR.StartInfo.Arguments = "\\\\" + Hostname + "\\c$";
        DriveTR.StartInfo.CreateNoWindow = true;
        DriveTR.Start();
    }

    /// <summary>
    /// Fragt die BelbeTec-Agent Logs ab
    /// </summary>
    /// <returns></returns>
    public DataTable ActionBelbeTecLog()
    {
        DataTable Log = new DataTable();
        string Filename = "";
        // A log path is built only when OS is exactly "Windows 7"; for any other value the
        // returned table stays empty. The file is read over the host's C$ share.
        if (OS == "Windows 7") { Filename = @"\\" + Hostname + "\\c$\\ProgramData\\BelbeTec\\BelbeTec Agent\\DB\\Logs.xml"; }
        if (Filename != "")
        {
            if (System.IO.File.Exists(Filename))
            {
                // Errors from ReadXml are not caught and reach the caller.
                Log.ReadXml(Filename);
            }
        }
        return Log;
    }

    /// <summary>
    /// Öffnet die Computerverwaltung im Ziel PC
    /// </summary>
    public void ActionManagement()
    {
        Process MGMTTR = new Process();
        MGMTTR.StartInfo.FileName = "compmgmt.msc";
        MGMTTR.StartInfo.Arguments = "/computer=" + Hostname;
        MGMTTR.StartInfo.CreateNoWindow = true;
        MGMTTR.Start();
    }

    /// <summary>
    /// Ping den PC an
    /// </summary>
    public void ActionPing()
    {
        Process PINGTR = new Process();
        PINGTR.StartInfo.FileName = "ping";
        // With /t, ping keeps running until its window is closed.
        PINGTR.StartInfo.Arguments = Hostname + " /t";
        PINGTR.StartInfo.CreateNoWindow = true;
        PINGTR.Start();
    }

    /// <summary>
    /// Sucht nach dem Betriebssystem (alle Versionen)
    /// </summary>
    /// <returns></returns>
    private static string GetClientOSVersionString()
    {
        OperatingSystem os = Environment.OSVersion;

        string Version = "";
        // Queried up front because several NT branches below split client and server names on it.
        bool IsServer = DetectOS.IsWindowsServer();

        // Win32Windows covers the 9x line; only minor versions 10 and 90 are named, and any other
        // minor gives an empty string.
        if (os.Platform == PlatformID.Win32Windows)
        {


            switch (os.Version.Minor)
            {
                case 10:
                    Version = "Windows 98";
                    break;

                case 90:
                    Version = "Windows Me";
                    break;
            }

        }

        // A major/minor pair that matches no case, e.g. 6.4 or 5.3, leaves Version empty.
        if (os.Platform == PlatformID.Win32NT)
        {
            switch (os.Version.Major)
            {
                case 4:
                    {
                        if (!IsServer)
                        {
                            Version = "Windows NT 4.0";
                        }
                        else
                        {
                            Version = "Windows NT 4.0 Server";
                        }
                        break;
                    }
                case 5:
                    switch (os.Version.Minor)
                    {
                        case 0:
                            Version = "Windows 2000";
                            break;

                        case 1:
                            Version = "Windows XP";
                            break;

                        case 2:

                            Version = "Windows Server 2003";
                            break;
                    }
                    break;

                case 6:
                    switch (os.Version.Minor)
                    {
                        case 0:
                            if (IsServer)
                            {
                                Version = "Windows Server 2008";
                                break;
                            }
                            else
                            {
                                Version = "Windows Vista";
                                break;
                            }
                        case 1:
                            if (IsServer)
                            {
                                Version = "Windows Server 2008 R2";
                                break;
                            }
                            else
                            {
                                Version = "Windows 7";
                                break;
                            }
                        case 2:

                            // Version 6.2 alone doesn't separate 8 from 8.1 here, so isWin81
                            // probes for a runtime type; the same probe separates Server 2012 from
                            // 2012 R2.
                            if (IsServer)
                            {
                                if (!isWin81()) {
                                    Version = "Windows Server 2012";
                                }
                                else
                                {
                                    Version = "Windows Server 2012 R2";
                                }
                                break;
                            }
                            else
                            {
                                if (!isWin81())
                                {
                                    Version = "Windows 8";
                                }
                                else
                                {
                                    Version = "Windows 8.1";
                                }
                                break;
                            }

                        case 3:
                            if (IsServer)
                            {
                                Version = "Windows Server 2012 R2";
                            }
                            else
                            {
                                Version = "Windows 8.1";
                            }
                            break;
                    }
                    break;
                // Major 10 maps to "Windows 10" or "Windows 10 Server" without any check of minor
                // version or build.
                case 10:
                    if (IsServer)
                    {
                        Version = "Windows 10 Server";
                    }
                    else
                    {
                        Version = "Windows 10";
                    }
                    break;
            }

        }
        return Version;

    }
    
    /// <summary>
    /// Führt WOL aus
    /// </summary>
    /// <param name="MACAdresse"></param>
    void WakeUp(string MACAdresse)
    {
        // A 12-character MAC without separators is turned into the dashed 17-character form; any
        // other length is left unconverted.
        if (MACAdresse.Length == 12) {
            MACAdresse = MacWithoutToMacWith(MACAdresse);
            
        }

        // Only the dashed 17-character form is sent; for any other length the method returns
        // without sending.
        if (MACAdresse.Length == 17)
        {
            // Splits at '-' into six parts of two hex characters each.
            byte[] sBuffer = FormatByte(MACAdresse.Split(new Char[] {'-'}, 6));

            System.Net.Sockets.UdpClient sender = new System.Net.Sockets.UdpClient();
            // Connecting the UDP client to the broadcast address, port 40000, lets Send go out
            // without naming an endpoint.
            sender.Connect(System.Net.IPAddress.Broadcast, 40000);

            // Magic packet layout: 6 bytes of 0xFF followed by the MAC repeated 16 times, 6 + 16 ×
            // 6 = 102 bytes.
            byte[] datagram = new byte[102];
            for (int i = 0; i < 6; i++)
            {
                datagram[i] = 0xff;
            }
            for (int i = 1; i <= 16; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    // Copy i starts at offset i × 6, so the first copy begins right after the six
                    // 0xFF bytes at offset 6 and the last ends at 16 × 6 + 5 = 101.
                    datagram[i * 6 + j] = sBuffer[j];
                }
            }

            sender.Send(datagram, datagram.Length);
            sender.Close();
        }

    }

    /// <summary>
    /// Formatiert die Übergebene MAC in ein Byte-Array (x-xx-xx-xx-xx-x)
    /// </summary>
    /// <param name="sTemp"></param>
    /// <returns></returns>
    byte[] FormatByte(string[] sTemp)
    {
        // Turns each two-character hex part into a byte: every character is first replaced by a
        // char whose code is its digit value, then the two values are combined.
        byte[] bTemp = new byte[6];
        char[] sChar1 = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'a', 'b', 'c', 'd', 'e', 'f' };
        char[] sChar2 = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 12; j++)
            {
                // '0'..'9' minus 48 give codes 0..9, 'A'..'F' minus 55 and 'a'..'f' minus 87 give
                // 10..15. The strings in the caller's sTemp array are overwritten in place.
                if (j < 10) { sTemp[i] = new string(sTemp[i].Replace(sChar2[j], (char)(sChar2[j] - 48)).ToCharArray()); }
                if (j < 6)
                {
                    sTemp[i] = new string(sTemp[i].Replace(sChar1[j], (char)(sChar1[j] - 55)).ToCharArray());
                }
                else
                {
                    sTemp[i] = new string(sTemp[i].Replace(sChar1[j], (char)(sChar1[j] - 87)).ToCharArray());
                }
            }

        }

        for (int i = 0; i < 6; i++)
        {
            // The first character gives the high nibble and the second the low nibble: "3C"
            // becomes 3 and 12, so (3 << 4) | 12 = 60 = 0x3C. Each part needs at least two
            // characters; any further characters are ignored.
            bTemp[i] = (byte)((sTemp[i][0] << 4) | sTemp[i][1]);
        }

        return bTemp;
    }

    /// <summary>
    /// Formatiert eine MAC von xxxxxxxxx nach x-x-x-x-x-x
    /// </summary>
    /// <param name="MACWithout"></param>
    /// <returns></returns>
    string MacWithoutToMacWith(string MACWithout)
    {
        string MAC = "";

        // Inserts a dash after every two characters, e.g. "001A2B3C4D5E" becomes
        // "00-1A-2B-3C-4D-5E"; other lengths are returned unchanged.
        if (MACWithout.Length == 12)
        {
            MAC = MACWithout.Substring(0, 2) + "-";
            MAC = MAC + MACWithout.Substring(2, 2) + "-";
            MAC = MAC + MACWithout.Substring(4, 2) + "-";
            MAC = MAC + MACWithout.Substring(6, 2) + "-";
            MAC = MAC + MACWithout.Substring(8, 2) + "-";
            MAC = MAC + MACWithout.Substring(10, 2);

            return MAC;
        }

        return MACWithout;
    }

    /// <summary>
    /// Speichert den Client als XMl
    /// </summary>
    /// <param name="filepath">Pfad-/Dateiname</param>
    /// <param name="prefix">nur wenn man ein Prefix für den Dateinamen verwenden will (erfordert die Rückgabe vom Hostnamen</param>
    public bool SaveToFile(string filepath, string prefix = "")
    {
        ArrayList txt = new ArrayList();

        // Every element goes on its own line, because LoadFromFile reads exactly one tag and value
        // per line.
        txt.Add("<?xml version=\"1.0\" standalone=\"yes\"?>");
        txt.Add("<Client>");

        try
        {

            txt.Add(AddClientXMLTag("Hostname", Hostname));
            txt.Add(AddClientXMLTag("Username", Username));
            txt.Add(AddClientXMLTag("OS", OS));
            txt.Add(AddClientXMLTag("OS_arc", OS_arc));
            txt.Add(AddClientXMLTag("OS_SP", OS_SP));
            txt.Add(AddClientXMLTag("LastPingContact", LastPingContact));
            txt.Add(AddClientXMLTag("LastAgentContact", LastAgentContact));
            txt.Add(AddClientXMLTag("Description", Description));
            txt.Add(AddClientXMLTag("ServiceTag", ServiceTag));
            txt.Add(AddClientXMLTag("ServiceExpessCode", ServiceExpessCode));
            txt.Add(AddClientXMLTag("CPUName", CPUName));
            txt.Add(AddClientXMLTag("CPUTakt", CPUTakt));
            txt.Add(AddClientXMLTag("ServiceTag", ServiceTag));
            txt.Add(AddClientXMLTag("HDD", HDD));
            txt.Add(AddClientXMLTag("HDDSize", HDDSize));
            txt.Add(AddClientXMLTag("RAMSize", RAMSize));

            txt.Add("<Apps>");

            for (int i = 0; i <= Apps.Rows.Count - 1; i++)
            {
                txt.Add("<App>");

                txt.Add(AddClientXMLTag("DisplayName", Apps.Rows[i][0].ToString()));
                txt.Add(AddClientXMLTag("Publisher", Apps.Rows[i][1].ToString()));
                txt.Add(AddClientXMLTag("DisplayVersion", Apps.Rows[i][2].ToString()));
                // Inside each App, UninstallString must stay last: LoadFromFile adds the Apps row
                // when it reads that tag.
                txt.Add(AddClientXMLTag("UninstallString", Apps.Rows[i][3].ToString()));

                txt.Add("</App>");
            }

            txt.Add("</Apps>");

            txt.Add("<NICs>");
            for (int i = 0; i <= NICs.Rows.Count - 1; i++)
            {
                txt.Add("<NIC>");

                txt.Add(AddClientXMLTag("IP", NICs.Rows[i][0].ToString()));
                // MAC must follow IP for the same reason: reading MAC adds the NICs row.
                txt.Add(AddClientXMLTag("MAC", NICs.Rows[i][1].ToString()));

                txt.Add("</NIC>");
            }
            txt.Add("</NICs>");

            txt.Add("<Groups>");
            // Each Groups item is cast to string; a non-string item throws, and the method returns
            // false without writing.
            foreach (string Tag in Groups)
            {
                txt.Add(AddClientXMLTag("Group", Tag));
            }
            txt.Add("</Groups>");


            txt.Add("</Client>");
            
            // The file name is folder + "\\" + prefix + Hostname + ".xml", e.g. "D:\Clients",
            // "new_" and "PC01" give D:\Clients\new_PC01.xml. It is written as UTF-16
            // (Encoding.Unicode), the encoding LoadFromFile expects.
            System.IO.File.WriteAllLines(filepath + "\\" + prefix + Hostname + ".xml", (string[])txt.ToArray(typeof(string)), Encoding.Unicode);
            
            return true;

        }
        catch (Exception)
        {
            return false;
        }
    }

        /// <summary>
        /// Lädt die Daten aus einer Client XML-Datei
        /// </summary>
        /// <param name="filename">Pfad/Datei</param>
        /// <returns></returns>
        public bool LoadFromFile(string filename)
        {
            string xTag = "";

            string NAME = "";
            string PUBLISHER = "";
            string VERSION = "";
            string UNINSTALL = "";

            string IP = "";
            string MAC = "";


            try
            {
            // The tables are emptied before reading, so a failed read returns false with empty
            // tables while the scalar fields keep their old values.
            Apps.Rows.Clear();
            NICs.Rows.Clear();
            Groups.Clear();

            // Must be read as UTF-16 to match SaveToFile.
            string[] txt = System.IO.File.ReadAllLines(filename, Encoding.Unicode);

                foreach (string line in txt)
                {
                    // Lines such as "<Apps>", "</App>" or the XML declaration yield tags that
                    // match nothing below and are skipped.
                    xTag = GetClientXMLTag(line);


                    if (xTag == "Hostname") { Hostname = GetClientXMLValue(line); }
                    if (xTag == "Username") { Username = GetClientXMLValue(line); }
                    if (xTag == "OS") { OS = GetClientXMLValue(line); }
                    if (xTag == "OS_arc") { OS_arc = GetClientXMLValue(line); }
                    if (xTag == "OS_SP") { OS_SP = GetClientXMLValue(line); }
                    if (xTag == "LastPingContact") { LastPingContact = GetClientXMLValue(line); }
                    if (xTag == "LastAgentContact") { LastAgentContact = GetClientXMLValue(line); }
                    if (xTag == "Description") { Description = GetClientXMLValue(line); }
                    if (xTag == "ServiceTag") { ServiceTag = GetClientXMLValue(line); }
                    if (xTag == "ServiceExpessCode") { ServiceExpessCode = GetClientXMLValue(line); }
                    if (xTag == "CPUName") { CPUName = GetClientXMLValue(line); }
                    if (xTag == "CPUTakt") { CPUTakt = GetClientXMLValue(line); }
                    if (xTag == "HDD") { HDD = GetClientXMLValue(line); }
                    if (xTag == "HDDSize") { HDDSize = GetClientXMLValue(line); }
                    if (xTag == "RAMSize") { RAMSize = GetClientXMLValue(line); }

                    // App values are held in locals until UninstallString arrives; a field missing
                    // inside one App keeps the value from the previous App.
                    if (xTag == "DisplayName") { NAME = GetClientXMLValue(line); }
                    if (xTag == "Publisher") { PUBLISHER = GetClientXMLValue(line); }
                    if (xTag == "DisplayVersion") { VERSION = GetClientXMLValue(line); }
                    if (xTag == "UninstallString") { UNINSTALL = GetClientXMLValue(line); Apps.Rows.Add(NAME, PUBLISHER, VERSION, UNINSTALL); }

                    // The IP is held until MAC is read, which adds the NICs row with both values.
                    if (xTag == "IP") { IP = GetClientXMLValue(line); }
                    if (xTag == "MAC") { MAC = GetClientXMLValue(line); NICs.Rows.Add(IP, MAC); }

                    if (xTag == "Group") { Groups.Add(GetClientXMLValue(line)); }

                }

            
                 return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fügt einen kompletten Tag im XML-Format zusammen
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private string AddClientXMLTag(string tag, string value)
        {
            // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with entities;
            // GetClientXMLValue turns them back with HtmlDecode.
            return "<" + tag + ">" + System.Security.SecurityElement.Escape(value) + "</" + tag + ">";
        }

        /// <summary>
        /// Fragt einen Client xml Tag ab
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private string GetClientXMLTag(string line)
        {
            string tmpVal = "";
            try
            {

                // For "<OS>Windows 7</OS>", the part before the first '>' is "<OS", and dropping
                // its first character leaves "OS". An empty line makes Substring throw, and "" is
                // returned.
                tmpVal = line.Split('>')[0];
                tmpVal = line.Substring(1, tmpVal.Length-1);
 
                return tmpVal;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Fragt einen Client xml-Value ab
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private string GetClientXMLValue(string line)
        {
            string tmpVal = "";
            try
            {
                // Takes the text between the first '>' and the next '<', so "<OS>Windows 7</OS>"
                // gives "Windows 7". A raw '<' inside a value would cut it short, which is why
                // AddClientXMLTag escapes values; a line without '>' gives "".
                tmpVal = line.Split('>')[1].Split('<')[0];
 
                return System.Net.WebUtility.HtmlDecode(tmpVal);
            }
            catch (Exception)
            {
                return "";
            }
        }


    /// <summary>
    /// Returns true when the runtime type Windows.UI.Xaml.Controls.Flyout can be resolved. GetType
    /// with throwOnError false returns null otherwise, and any exception also gives false.
    /// </summary>
    private static bool isWin81()
    {
        try
        {
            return Type.GetType("Windows.UI.Xaml.Controls.Flyout, Windows.UI.Xaml, ContentType=WindowsRuntime", false)
             != null;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Reads a base-36 number without regard to case: the reversed string is walked from the least
    /// significant digit, adding each digit's index in digits times 36 to the power of its
    /// position. Example "z1": reversed "1z" gives 1 + 35 × 36 = 1261.
    /// </summary>
    private static long base36decode(String inputString)
    {
        String digits = "0123456789abcdefghijklmnopqrstuvwxyz";
        inputString = Reverse(inputString.ToLower());
        long decoded = 0;
        int exponent = 0;
        foreach (char digit in inputString)
        {
            decoded +=
            digits.IndexOf(digit) *
            (long)Math.Pow(36, exponent);
            exponent++;
        }
        return decoded;
    }

    private static string Reverse(string input)
    {
        char[] charArray = input.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }

    /// <summary>
    /// Server detection through the IsOS export of shlwapi.dll, imported by ordinal;
    /// IsWindowsServer passes the OS_ANYSERVER constant to it.
    /// </summary>
    private class DetectOS
    {
        const int OS_ANYSERVER = 29;
        [DllImport("shlwapi.dll", SetLastError = true, EntryPoint = "#437")]
        private static extern bool IsOS(int os);

        public static bool IsWindowsServer()
        {
            return IsOS(OS_ANYSERVER);
        }
    }

    /// <summary>
    /// Reads the name and clock of processor entry 0 from the registry; on any failure CPUName and
    /// CPUTakt keep their previous values.
    /// </summary>
    private void GetCPUInfo()
    {
        try
        {
            string registry_key = @"HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0";
            using (var key = Registry.LocalMachine.OpenSubKey(registry_key))
            {
                var MHZ = key.GetValue("~MHz");
                var CPU = key.GetValue("ProcessorNameString");
                
                CPUName = CPU.ToString();
                CPUTakt = MHZ.ToString();
            }
        }
        catch { }
    }

    /// <summary>
    /// Converts bytes to whole MiB: 8,589,934,592 bytes / 1,048,576 = 8192, returned as "8192".
    /// </summary>
    public static string get_total_physical_mem()
    {
        int total_mem = 0;
        total_mem = Convert.ToInt32((GetTotalMemoryInBytes() / 1048576));

        return total_mem.ToString();
    }

    /// <summary>
    /// Uses the Visual Basic ComputerInfo helper, so the project needs a reference to
    /// Microsoft.VisualBasic.
    /// </summary>
    static ulong GetTotalMemoryInBytes()
    {

        Microsoft.VisualBasic.Devices.ComputerInfo CI =
                new Microsoft.VisualBasic.Devices.ComputerInfo();
        ulong mem = 0;
        mem = (CI.TotalPhysicalMemory);

        return mem;

    }

    /// <summary>
    /// Only the publisher "Microsoft Corporation" is considered. The name checks are
    /// case-sensitive, so "Sicherheitsupdate" needs its own test: it contains "update" but not
    /// "Update".
    /// </summary>
    private static bool IsWinUpdate(string Name, string Hersteller)
    {
        if (Hersteller == "Microsoft Corporation")
        {
            if (Name.Contains("Hotfix")) { return true; }
            if (Name.Contains("Update")) { return true; }
            if (Name.Contains("Sicherheitsupdate")) { return true; }
        }
        return false;
    }
}
