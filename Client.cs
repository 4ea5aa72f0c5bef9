/*
 * Collects an inventory of the local Windows machine into public fields and two DataTables: host
 * and user name, OS name and architecture, BIOS serial and a number decoded from it in base 36,
 * CPU, RAM, system drive type and size, network adapters and programs from the registry uninstall
 * keys. GrapClientInformations runs the collectors in a fixed order. SaveToFile and LoadFromFile
 * round-trip the same fields as a file with one tag per line, which the loader splits by string
 * handling rather than by parsing XML. The Action methods use Hostname and the NICs table to act
 * on the machine: wake-on-LAN, shutdown, reboot, remote desktop, admin share, management console,
 * ping and reading a remote log file.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Windows.Forms;   //SystemInformation
using System.Runtime.InteropServices; // DLL Support
using System.Data;
using System.Diagnostics;
using System.Security.Principal;
using System.IO;
using System.Net.Sockets;
using System.Management;

namespace BelbeTec
{
    /// <summary>
    /// Holds one machine's data, filled either by GrapClientInformations on the machine itself or
    /// by LoadFromFile from a saved file; the Action methods read the fields back.
    /// </summary>
    public class Client
    {
        /// <summary>
        /// Programs as DisplayName, Publisher, DisplayVersion, UninstallString; when filled through
        /// AddApplication there is at most one row per name, publisher and version triple.
        /// </summary>
        public DataTable Apps = new DataTable();
        public bool delete = false;
        public string Hostname;
        public string Username;
        public string OS;
        public string OS_arc;
        public string OS_SP;
        public string LastPingContact;
        public string LastAgentContact;
        public string Description;
        public string ServiceTag;
        /// <summary>
        /// Decimal text decoded from ServiceTag by base36decode; the field name is also the XML tag
        /// that SaveToFile writes and LoadFromFile matches.
        /// </summary>
        public string ServiceExpessCode;
        public string CPUName;
        /// <summary>
        /// Raw registry ~MHz value of processor 0, as text.
        /// </summary>
        public string CPUTakt;
        public string HDD;
        public string HDDSize;
        public string RAMSize;
        /// <summary>
        /// One row per adapter kept by GrapNICInformations: column 0 is IPv4 text (empty when there
        /// is none), column 1 the MAC as separator-free hex, which ActionPowerON reads by index.
        /// </summary>
        public DataTable NICs = new DataTable();
        /// <summary>
        /// Only filled by LoadFromFile here; SaveToFile writes each entry as a Group tag.
        /// </summary>
        public System.Collections.ArrayList Groups = new System.Collections.ArrayList();

       




        /// <summary>
        /// Column order is fixed here because Rows.Add calls pass values by position and SaveToFile
        /// and ActionPowerON read cells by index.
        /// </summary>
        public Client()
        {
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
        /// Runs every collector in sequence and returns false as soon as one lets an exception
        /// escape; fields set before that point keep their new values. Rows are appended, not
        /// cleared, so a second call adds the NIC rows again, while AddApplication skips apps
        /// already present.
        /// </summary>
        public bool GrapClientInformations(bool WinUpdateFilter = false)
        {
            try
            {

                Hostname = SystemInformation.ComputerName.ToString();
                Username = Environment.UserName;
                
                // Values starting with x86 map to x86 and anything else, such as AMD64, to x64; if
                // the variable is absent, GetEnvironmentVariable returns null, StartsWith throws
                // and the method returns false.
                OS_arc = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine).StartsWith("x86") ? "x86" : "x64";
                OS_SP = Environment.OSVersion.ServicePack.ToString();
                OS = GetClientOSVersionString();
                GrapNICInformations();
                GrapAppInformations(WinUpdateFilter);
                // The native uninstall key is read first; on x64 the Wow6432Node key then adds the
                // 32-bit programs, and entries already in Apps are skipped.
                if (OS_arc == "x64")
                {
                    GrapAppInformationsx64(WinUpdateFilter);
                }

                ServiceTag = GetServiceTag();
                // Derived from the tag just read; an empty tag makes GetExpressCode query the BIOS
                // a second time.
                ServiceExpessCode = GetExpressCode(ServiceTag);
                

                GetCPUInfo();
                RAMSize = get_total_physical_mem();
                // GetHDD matches logical disk names by a letter prefix, while GetHDDSize compares
                // DriveInfo.Name, which has the form C:\, hence the different arguments.
                HDD = GetHDD("C");
                HDDSize = GetHDDSize(@"C:\");
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 0 when no ready drive has that exact name or when enumeration throws.
        /// </summary>
        private string GetHDDSize(String drive_letter = @"C:\")
        {
            double size = 0;
            try
            {
                foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
                {
                    if (drive.IsReady && drive.Name == drive_letter)
                    {
                        // TotalSize is a long, so division by 2^30 is integer division before
                        // widening to double: 500,107,862,016 bytes gives 465, not 465.76.
                        size = (drive.TotalSize) / 1073741824;
                    }
                }
            }
            catch
            { }
            return size.ToString();
        }

        /// <summary>
        /// Yields SSD only when a disk whose PNPDeviceID contains the text SSD owns a logical disk
        /// whose name starts with the letter; every other case, including WMI errors, yields HDD.
        /// </summary>
        private string GetHDD(String drive_letter = "C")
        {
            bool isSSD = false;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
                foreach (ManagementObject disk in searcher.Get())
                {
                    if (disk["PNPDeviceID"].ToString().Contains("SSD"))
                    {
                        // Follows WMI associations from disk to partitions to logical disks to
                        // connect the physical disk to a drive letter.
                        foreach (ManagementObject partition in disk.GetRelated("Win32_DiskPartition"))
                        {
                            foreach (ManagementObject logicalDisk in partition.GetRelated("Win32_LogicalDisk"))
                            {
                                if (logicalDisk["Name"].ToString().StartsWith(drive_letter))
                                {
                                    isSSD = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (isSSD)
            {
                return "SSD";
            }
            else
            {
                return "HDD";
            }
        }

        /// <summary>
        /// Returns the trimmed serial number of the first Win32_Bios instance, or an empty string
        /// when there is none or any access throws, such as ToString on a null Value.
        /// </summary>
        private string GetServiceTag()
        {
            ManagementClass mc;
            try { 
                mc = new ManagementClass("Win32_Bios");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    return mo.Properties["Serialnumber"].Value.ToString().Trim();
                }
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// An empty argument re-reads the BIOS serial; the decoded value is returned as decimal
        /// text, and any exception gives an empty string.
        /// </summary>
        private string GetExpressCode(string xServiceTag = "")
        {
            try
            {
                if(xServiceTag == ""){
                    xServiceTag = GetServiceTag();
                }
                return base36decode(xServiceTag).ToString();
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Adds a row for each adapter whose description does not begin with VMware, Softwa or
        /// Micros; no other filter by state or type is applied.
        /// </summary>
        private void GrapNICInformations()
        {
            string aktIP = "";
            string aktMAC = "";
            
            foreach (NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                
                // Descriptions shorter than six characters are compared whole so Substring cannot
                // throw; 'VMware Virtual Ethernet Adapter' becomes 'VMware' and is skipped.
                string xDescription = nic.Description.Length < 6 ? nic.Description : nic.Description.Substring(0, 6);
                if (xDescription != "VMware" & xDescription != "Softwa" & xDescription != "Micros")
                {
                    // Reset per adapter so one without IPv4 gets an empty IP instead of the
                    // previous adapter's address.
                    aktIP = "";
                    IPInterfaceProperties ipProperties = nic.GetIPProperties();
                    foreach (IPAddressInformation addr in ipProperties.UnicastAddresses)
                    {
                        // Only IPv4 addresses count, and when an adapter has several, the last one
                        // listed wins.
                        if (addr.Address.AddressFamily.ToString()=="InterNetwork")
                        {
                            aktIP = addr.Address.ToString();
                        }
                    }
                    // PhysicalAddress.ToString gives 12 hex digits without separators, the form
                    // WakeUp expands; an adapter with no hardware address gives an empty string,
                    // which WakeUp ignores.
                    aktMAC = nic.GetPhysicalAddress().ToString();

                    //Eintrag hinzufügen
                    NICs.Rows.Add(aktIP, aktMAC);
                }
            }
        }

        /// <summary>
        /// Passes the values of each subkey under the HKLM uninstall key to AddApplication. If the
        /// key is missing, OpenSubKey returns null and the exception from GetSubKeyNames ends
        /// GrapClientInformations with false.
        /// </summary>
        private void GrapAppInformations(bool WinUpdateFilter = false)
        {
            string DisplayName = "";
            string Publisher = "";
            string DisplayVersion = "";
            string UninstallString = "";

            string registry_key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registry_key))
            {
                foreach (String subkey_name in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subkey_name))
                    {
                        // Catches failures of the fallback call in the inner catch, so one bad
                        // subkey does not stop the enumeration.
                        try
                        {
                            try
                            {
                                // Reset for each subkey so the fallback in the catch never reuses
                                // the previous subkey's values.
                                DisplayName = "";
                                Publisher = "";
                                DisplayVersion = "";
                                UninstallString = "";

                                // GetValue returns null for a missing value, and ToString on it
                                // throws; the catch then keeps whatever was read before the throw.
                                DisplayName = subkey.GetValue("DisplayName").ToString();
                                // Publisher alone has a default, so a missing publisher never
                                // throws; it reaches AddApplication empty and becomes Unbekannt
                                // there.
                                Publisher = subkey.GetValue("Publisher", "").ToString();
                                DisplayVersion = subkey.GetValue("DisplayVersion").ToString();
                                UninstallString = subkey.GetValue("UninstallString").ToString();

                                AddApplication(DisplayName, Publisher, DisplayVersion, UninstallString, WinUpdateFilter);
                            }
                            catch (Exception)
                            {
                                // Example: a subkey with DisplayName but no DisplayVersion throws
                                // on the third read and is added with version 0 and an empty
                                // UninstallString; without a DisplayName nothing is added.
                                if (DisplayName != "")
                                {
                                    if (DisplayVersion == "")
                                    {
                                        DisplayVersion = "0";
                                    }

                                    AddApplication(DisplayName, Publisher, DisplayVersion, UninstallString, WinUpdateFilter);
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats GrapAppInformations on the Wow6432Node view, where a 64-bit system lists its
        /// 32-bit programs; GrapClientInformations calls it only when OS_arc is x64.
        /// </summary>
        private void GrapAppInformationsx64(bool WinUpdateFilter = false)
        {
            string DisplayName = "";
            string Publisher = "";
            string DisplayVersion = "";
            string UninstallString = "";

            string registry_key = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registry_key))
            {
                foreach (String subkey_name in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subkey_name))
                    {
                        try
                        {
                            try
                            {
                                DisplayName = "";
                                Publisher = "";
                                DisplayVersion = "";
                                UninstallString = "";

                                DisplayName = subkey.GetValue("DisplayName").ToString();
                                Publisher = subkey.GetValue("Publisher", "").ToString();
                                DisplayVersion = subkey.GetValue("DisplayVersion").ToString();
                                UninstallString = subkey.GetValue("UninstallString").ToString();
                                AddApplication(DisplayName, Publisher, DisplayVersion, UninstallString, WinUpdateFilter);
                            }
                            catch (Exception)
                            {
                                if (DisplayName != "")
                                {
                                    if (DisplayVersion == "")
                                    {
                                        DisplayVersion = "0";
                                    }
                                    AddApplication(DisplayName, Publisher, DisplayVersion, UninstallString, WinUpdateFilter);
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Trims, replaces an empty publisher with Unbekannt, optionally drops Microsoft update
        /// entries, and adds the row only if none has the same name, publisher and version.
        /// UninstallString is not compared, so the first one seen is kept.
        /// </summary>
        private void AddApplication(string DisplayName, string Publisher, string DisplayVersion, string UninstallString, bool WinUpdateFilter = false)
        {
            DisplayName = DisplayName.Trim();
            Publisher = Publisher.Trim();
            DisplayVersion = DisplayVersion.Trim();
            if (DisplayName != "")
            {
                if (Publisher == "")
                {
                    Publisher = "Unbekannt";
                }
                if (DisplayName == "")
                {
                    DisplayName = "0";
                }
                bool AddApp = true;
                if (WinUpdateFilter)
                {
                    if (IsWinUpdate(DisplayName,Publisher))
                    {
                        AddApp = false;
                    }
                }
                if (AddApp)
                {
                    // Quotes are doubled so a name with an apostrophe, such as Driver's Kit,
                    // becomes Driver''s Kit and does not break the filter expression.
                    DataRow[] rows = Apps.Select("DisplayName='" + EscapeFilterValue(DisplayName) + "' AND Publisher='" + EscapeFilterValue(Publisher) + "' AND DisplayVersion='" + EscapeFilterValue(DisplayVersion) + "'");
                    if (rows.Count() == 0)
                    {
                        Apps.Rows.Add(DisplayName, Publisher, DisplayVersion, UninstallString);
                    }
                }
            }
        }


        /// <summary>
        /// Uses the same escaped three-column filter as AddApplication but does not trim, so
        /// callers must pass trimmed values to match stored rows; matching follows the table's
        /// CaseSensitive setting, false by default.
        /// </summary>
        public bool AppExists(string DisplayName, string Publisher, string DisplayVersion)
        {
            DataRow[] rows = Apps.Select("DisplayName='" + EscapeFilterValue(DisplayName) + "' AND Publisher='" + EscapeFilterValue(Publisher) + "' AND DisplayVersion='" + EscapeFilterValue(DisplayVersion) + "'");
            if (rows.Count() > 0)
            {
                return true;
            }
            return false;
        }

        private static string EscapeFilterValue(string value)
        {
            // A single quote is doubled, which is the escape inside string literals of DataTable
            // filter expressions; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        public void ActionPowerON()
        {
            // Sends one wake-on-LAN packet per NIC row; rows whose MAC is empty or of an
            // unexpected length are skipped inside WakeUp.
            for (int i = 0; i < NICs.Rows.Count; i++)
            {
                WakeUp(NICs.Rows[i].ItemArray[1].ToString());
            }
        }

        public void ActionPowerOFF()
        {
            // Returns without a prompt when Hostname is not a valid host or address, so no other
            // text is put into the shutdown arguments.
            if (!IsHostnameArgument(Hostname))
            {
                return;
            }
            // Button2 makes No the default, so pressing Enter does not shut the machine down.
            DialogResult antwort = MessageBox.Show("Möchten Sie den PC " + this.Hostname + " wirklich ausschalten?", "Sind sie sicher?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (antwort == System.Windows.Forms.DialogResult.Yes)
            {
                Process p = new Process();
                p.StartInfo.FileName = "shutdown";
                // -s powers off the machine named by -m after the five-second delay set by -t.
                p.StartInfo.Arguments = @"-s -m \\" + Hostname + " -t 05";
                p.StartInfo.CreateNoWindow = true;
                p.Start();
            }
        }

        public void ActionReboot()
        {
            if (!IsHostnameArgument(Hostname))
            {
                return;
            }
            DialogResult antwort = MessageBox.Show("Möchten Sie den PC " + this.Hostname + " wirklich neustarten?", "Sind sie sicher?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (antwort == System.Windows.Forms.DialogResult.Yes)
            {
                Process p = new Process();
                p.StartInfo.FileName = "shutdown";
                // -r restarts instead of powering off; everything else matches ActionPowerOFF.
                p.StartInfo.Arguments = @"-r -m \\" + Hostname + " -t 05";
                p.StartInfo.CreateNoWindow = true;
                p.Start();
            }
        }

        public void ActionRemoteDesktop()
        {
            if (!IsHostnameArgument(Hostname))
            {
                return;
            }
            // Opens the Remote Desktop client against Hostname without asking for confirmation.
            Process p = new Process();
            p.StartInfo.FileName = "mstsc.exe";
            p.StartInfo.Arguments = "/v " + Hostname;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }

        
        public void ActionDrive()
        {
            if (!IsHostnameArgument(Hostname))
            {
                return;
            }
            Process p = new Process();
            p.StartInfo.FileName = "explorer";
            // Opens the administrative share of drive C on the remote machine in Explorer.
            p.StartInfo.Arguments = @"\\" + Hostname + @"\c$";
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }

        public DataTable ActionBelbeTecLog()
        {
            // For any other OS or a missing file, this empty table with no columns is returned;
            // exceptions from ReadXml reach the caller.
            DataTable Log = new DataTable();
            string filePath = "";
            
            
            // Only an exact match on the stored OS name leads to the share path below.
            if (OS == "Windows 7")
            {
                filePath = @"\\" + Hostname + @"\c$\ProgramData\BelbeTec\BelbeTec Agent\DB\Logs.xml";
                if (File.Exists(filePath))
                {
                    Log.ReadXml(filePath);
                }
            }

            
            return Log;
        }

        /*
         * Compmgmt.msc öffnen
         */ 
        public void ActionManagement()
        {
            if (!IsHostnameArgument(Hostname))
            {
                return;
            }
            Process p = new Process();
            p.StartInfo.FileName = "compmgmt.msc";
            // /computer= points the management console at the remote machine instead of the local
            // one.
            p.StartInfo.Arguments = "/computer=" + Hostname;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }

        /*
         * PING
         */ 
        public void ActionPing()
        {
            if (!IsHostnameArgument(Hostname))
            {
                return;
            }
            Process p = new Process();
            p.StartInfo.FileName = "ping";
            // /t keeps pinging until the console is closed or interrupted.
            p.StartInfo.Arguments = Hostname + " /t";
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }

        private static bool IsHostnameArgument(string host)
        {
            // Accepts what Uri.CheckHostName classifies as a DNS name or an IPv4 or IPv6 address:
            // PC-042 passes, while PC 042 -f contains spaces, is Unknown and stops every Action
            // method that checks it.
            return !String.IsNullOrEmpty(host) && Uri.CheckHostName(host) != UriHostNameType.Unknown;
        }

        //------------------------------- Betriebsystem herausfinden Computer

        private static string GetClientOSVersionString()
        {
            // Maps platform and major/minor version numbers to a display name, with the IsOS check
            // choosing between client and server names; combinations not listed return an empty
            // string.
            OperatingSystem os = Environment.OSVersion;
            String osVersion = "";
            bool IsWinServer = DetectOS.IsWindowsServer();
            
            // Only minor versions 10 and 90 are named here; 9x minor 0 matches neither branch and
            // leaves the result empty.
            if (os.Platform == PlatformID.Win32Windows)
            {
                //Windows 9x
                if (os.Version.Minor == 10)
                {
                    osVersion = "Windows 98";
                }
                if (os.Version.Minor == 90)
                {
                    osVersion = "Windows Me";
                }
            }
            if (os.Platform == PlatformID.Win32NT)
            {
                if (os.Version.Major == 4)
                {
                    if (!IsWinServer)
                    {
                        osVersion = "Windows NT 4.0";
                    }
                    else
                    {
                        osVersion = "Windows NT 4.0 Server";
                    }
                }
                if (os.Version.Major == 5)
                {
                    switch (os.Version.Minor){
                        case 0:
                            osVersion = "Windows 2000";
                            break;
                        case 1:
                            osVersion = "Windows XP";
                            break;
                        case 2:
                            osVersion = "Windows Server 2003";
                            break;
                    }
                }
                if (os.Version.Major == 6)
                {
                    switch (os.Version.Minor){
                        case 0:
                            if (!IsWinServer)
                            {
                                osVersion = "Windows Vista";
                            }
                            else
                            {
                                osVersion = "Windows Server 2008";
                            }
                            break;
                        case 1:
                            if (!IsWinServer)
                            {
                                osVersion = "Windows 7";
                            }
                            else
                            {
                                osVersion = "Windows Server 2008 R2";
                            }
                            break;
                        // Version 6.2 alone cannot tell Windows 8 from 8.1, so isWin81 probes for
                        // a Windows Runtime type to decide.
                        case 2:
                            if (!IsWinServer)
                            {
                                if (isWin81())
                                {
                                    osVersion = "Windows 8.1";
                                }
                                else
                                {
                                    osVersion = "Windows 8";
                                }
                            }
                            else
                            {
                                if (isWin81())
                                {
                                    osVersion = "Windows Server 2012 R2";
                                }
                                else
                                {
                                    osVersion = "Windows Server 2012";
                                }
                            }
                            break;
                        case 3:
                            if (IsWinServer)
                            {
                                osVersion = "Windows Server 2012 R2";
                            }
                            else
                            {
                                osVersion = "Windows 8.1";
                            }
                            break;
                    }
                }
                if (os.Version.Major == 10)
                {
                    if (!IsWinServer)
                    {
                        osVersion = "Windows 10";
                    }
                    else
                    {
                        osVersion = "Windows 10 Server";
                    }
                }
            }
            return osVersion;
        }


        //------------------------- Wake On Lan

        private void WakeUp(string MACAdresse)
        {
            // A 12-digit MAC has hyphens inserted first; any length other than 17 after that sends
            // nothing.
            if (MACAdresse.Length==12)
            {
                MACAdresse = MacWithoutToMacWith(MACAdresse);
            }
            if(MACAdresse.Length==17){
                // Splitting on hyphens yields the six two-character pairs FormatByte expects; text
                // with other separators does not split into six parts.
                byte[] MACAdresseByte = FormatByte(MACAdresse.Split(new Char[] { '-' }, 6));
                System.Net.Sockets.UdpClient sender = new System.Net.Sockets.UdpClient();
                sender.Connect(System.Net.IPAddress.Broadcast, 40000);
                // Magic packet of 6 + 16 × 6 = 102 bytes: six 0xFF bytes, then 16 copies of the
                // MAC, copy i starting at offset i*6, so copy 1 begins at 6 and copy 16 ends at
                // 101.
                byte[] ausgabe = new byte[102];

                for (int i = 0; i < 6; i++)
                {
                    ausgabe[i] = 0xff;
                }

                for (int i = 1; i <= 16; i++)
                {
                    for(int k=0;k<6;k++)
                    {
                        ausgabe[i*6+k] = MACAdresseByte[k];
                    }
                }
                sender.Send(ausgabe, ausgabe.Length);
                sender.Close();
            }
        }
 
        /// <summary>
        /// Turns each hex character into the char whose code is its value, then joins the first two
        /// as high and low nibble: A4 becomes codes 10 and 4, giving (10 &lt;&lt; 4) | 4 = 164 =
        /// 0xA4. The passed array is modified in place, and characters beyond the second are
        /// ignored.
        /// </summary>
        private byte[] FormatByte(string[] sTemp)
        {
            byte[] MACAdresseByte = new byte[6];

            char[] c1 = new Char[12] { 'A', 'B', 'C', 'D', 'E', 'F', 'a', 'b', 'c', 'd', 'e', 'f' };
            char[] c2 = new Char[10] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

            for (int g = 0; g < 6; g++)
            {
                for (int h = 0; h < 12; h++)
                {
                    if (h < 10)
                    {
                        // Digits become codes 0–9 and letters codes 10–15; none of these codes is
                        // itself a hex character, so a later replacement never changes an earlier
                        // result.
                        sTemp[g] = new string(sTemp[g].Replace(c2[h], (char)(c2[h] - '0')).ToCharArray());
                    }
                    if (h < 6)
                    {
                        sTemp[g] = new string(sTemp[g].Replace(c1[h], (char)(c1[h] - 'A' + 10)).ToCharArray());
                    }
                    else
                    {
                        sTemp[g] = new string(sTemp[g].Replace(c1[h], (char)(c1[h] - 'a' + 10)).ToCharArray());
                    }
                }
            }

            for (int i = 0; i < 6; i++)
            {
                MACAdresseByte[i] = (byte)((sTemp[i][0] << 4) | sTemp[i][1]);
            }
            return MACAdresseByte;
        }

        /// <summary>
        /// Puts a hyphen after every two characters: 001A2B3C4D5E becomes 00-1A-2B-3C-4D-5E (17
        /// characters); other lengths are returned unchanged.
        /// </summary>
        private string MacWithoutToMacWith(string MACWithout)
        {
            string MACWith = "";
            if (MACWithout.Length==12)
            {
                MACWith = MACWithout.Substring(0, 2) + "-";
                MACWith = MACWith + MACWithout.Substring(2, 2) + "-";
                MACWith = MACWith + MACWithout.Substring(4, 2) + "-";
                MACWith = MACWith + MACWithout.Substring(6, 2) + "-";
                MACWith = MACWith + MACWithout.Substring(8, 2) + "-";
                MACWith = MACWith + MACWithout.Substring(10, 2);
                return MACWith;
            }
            return MACWithout;
        }

        /// <summary>
        /// Writes one element per line in UTF-16 (Encoding.Unicode); LoadFromFile relies on both
        /// the layout and the encoding. Any exception, such as a missing directory, gives false.
        /// </summary>
        public bool SaveToFile(string filepath, string prefix = "")
        {
            System.Collections.ArrayList fileContent = new System.Collections.ArrayList();
            fileContent.Add(@"<?xml version=""1.0"" standalone=""yes""?>");

            fileContent.Add(@"<Client>");
            try
            {
                fileContent.Add(AddClientXMLTag("Hostname", Hostname));
                fileContent.Add(AddClientXMLTag("Username", Username));
                fileContent.Add(AddClientXMLTag("OS", OS));
                fileContent.Add(AddClientXMLTag("OS_arc", OS_arc));
                fileContent.Add(AddClientXMLTag("OS_SP", OS_SP));
                fileContent.Add(AddClientXMLTag("LastPingContact", LastPingContact));
                fileContent.Add(AddClientXMLTag("LastAgentContact", LastAgentContact));
                fileContent.Add(AddClientXMLTag("Description", Description));
                fileContent.Add(AddClientXMLTag("ServiceTag", ServiceTag));
                fileContent.Add(AddClientXMLTag("ServiceExpessCode", ServiceExpessCode));

                fileContent.Add(AddClientXMLTag("CPUName", CPUName));
                fileContent.Add(AddClientXMLTag("CPUTakt", CPUTakt));
                // ServiceTag is written a second time; LoadFromFile assigns it twice with the same
                // value.
                fileContent.Add(AddClientXMLTag("ServiceTag", ServiceTag));
                fileContent.Add(AddClientXMLTag("HDD", HDD));
                fileContent.Add(AddClientXMLTag("HDDSize", HDDSize));
                fileContent.Add(AddClientXMLTag("RAMSize", RAMSize));

                fileContent.Add(@"<Apps>");
                // UninstallString comes last in each App and MAC last in each NIC because
                // LoadFromFile adds the row when it reads those tags.
                for (int i = 0; i < Apps.Rows.Count; i++)
                {
                    fileContent.Add(@"<App>");
                    fileContent.Add(AddClientXMLTag("DisplayName", Apps.Rows[i][0].ToString()));
                    fileContent.Add(AddClientXMLTag("Publisher", Apps.Rows[i][1].ToString()));
                    fileContent.Add(AddClientXMLTag("DisplayVersion", Apps.Rows[i][2].ToString()));
                    fileContent.Add(AddClientXMLTag("UninstallString", Apps.Rows[i][3].ToString()));
                    fileContent.Add(@"</App>");
                }
                fileContent.Add(@"</Apps>");

                fileContent.Add(@"<NICs>");
                for (int i = 0; i < NICs.Rows.Count; i++)
                {
                    fileContent.Add(@"<NIC>");
                    fileContent.Add(AddClientXMLTag("IP", NICs.Rows[i][0].ToString()));
                    fileContent.Add(AddClientXMLTag("MAC", NICs.Rows[i][1].ToString()));
                    fileContent.Add(@"</NIC>");
                }
                fileContent.Add(@"</NICs>");

                fileContent.Add(@"<Groups>");
                // The foreach casts each element to string.
                foreach(string aktGroup in Groups){
                    fileContent.Add(AddClientXMLTag("Group", aktGroup));
                }
                fileContent.Add(@"</Groups>");

                fileContent.Add(@"</Client>");
                // Example: filepath C:\Data, prefix x_ and Hostname PC1 give C:\Data\x_PC1.xml.
                System.IO.File.WriteAllLines(filepath + @"\" + prefix + Hostname + ".xml", (string[])fileContent.ToArray(typeof(string)), Encoding.Unicode);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the three collections, then assigns values line by line by tag name; scalar
        /// fields missing from the file keep their previous values. Rows are added without
        /// AddApplication's trimming or duplicate check.
        /// </summary>
        public bool LoadFromFile(string filename)
        {
            try
            {
                String xTag;

                // Buffers persist across rows, so an App or NIC missing a tag reuses the previous
                // row's value for it.
                string DisplayName = "";
                string Publisher = "";
                string DisplayVersion = "";
                string UninstallString = "";
                string AktIP = "";
                string AktMAC = "";

                Apps.Rows.Clear();
                NICs.Rows.Clear();
                Groups.Clear();

                string[] fileContent = System.IO.File.ReadAllLines(filename, Encoding.Unicode);
                foreach (string line in fileContent){
                    // Lines such as <Apps> or the XML declaration give tag names that match
                    // nothing and are ignored.
                    xTag = GetClientXMLTag(line);
                    if (xTag == "Hostname")
                    {
                        Hostname = GetClientXMLValue(line);
                    }
                    if (xTag == "Username")
                    {
                        Username = GetClientXMLValue(line);
                    }
                    if (xTag == "OS")
                    {
                        OS = GetClientXMLValue(line);
                    }
                    if (xTag == "OS_arc")
                    {
                        OS_arc = GetClientXMLValue(line);
                    }
                    if (xTag == "OS_SP")
                    {
                        OS_SP = GetClientXMLValue(line);
                    }
                    if (xTag == "LastPingContact")
                    {
                        LastPingContact = GetClientXMLValue(line);
                    }
                    if (xTag == "LastAgentContact")
                    {
                        LastAgentContact = GetClientXMLValue(line);
                    }
                    if (xTag == "Description")
                    {
                        Description = GetClientXMLValue(line);
                    }
                    if (xTag == "ServiceTag")
                    {
                        ServiceTag = GetClientXMLValue(line);
                    }
                    if (xTag == "ServiceExpessCode")
                    {
                        ServiceExpessCode = GetClientXMLValue(line);
                    }
                    if (xTag == "CPUName")
                    {
                        CPUName = GetClientXMLValue(line);
                    }
                    if (xTag == "CPUTakt")
                    {
                        CPUTakt = GetClientXMLValue(line);
                    }
                    if (xTag == "HDD")
                    {
                        HDD = GetClientXMLValue(line);
                    }
                    if (xTag == "HDDSize")
                    {
                        HDDSize = GetClientXMLValue(line);
                    }
                    if (xTag == "RAMSize")
                    {
                        RAMSize = GetClientXMLValue(line);
                    }
                    if (xTag == "DisplayName")
                    {
                        DisplayName = GetClientXMLValue(line);
                    }
                    if (xTag == "Publisher")
                    {
                        Publisher = GetClientXMLValue(line);
                    }
                    if (xTag == "DisplayVersion")
                    {
                        DisplayVersion = GetClientXMLValue(line);
                    }
                    if (xTag == "UninstallString")
                    {
                        UninstallString = GetClientXMLValue(line);
                        Apps.Rows.Add(DisplayName, Publisher, DisplayVersion, UninstallString);
                    }

                    if (xTag == "IP")
                    {
                        AktIP = GetClientXMLValue(line);
                    }
                    if (xTag == "MAC")
                    {
                        AktMAC = GetClientXMLValue(line);
                        NICs.Rows.Add(AktIP, AktMAC);
                    }

                    if (xTag == "Group")
                    {
                        Groups.Add(GetClientXMLValue(line));
                    }

                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        private string AddClientXMLTag(String tag, String value)
        {
            // SecurityElement.Escape encodes <, >, &, and both quote marks, so a value cannot add
            // the '>' or '<' that GetClientXMLValue splits on; that method reverses the encoding
            // with HtmlDecode.
            return "<" + tag + ">" + System.Security.SecurityElement.Escape(value) + "</" + tag + ">";
        }

        private string GetClientXMLTag(String line)
        {
            String InnerValue = "";
            try
            {
                // The text before the first '>' minus its first character:
                // <Hostname>PC1</Hostname> gives Hostname. A line without '>' gives everything but
                // its first character; an empty line throws in Substring and yields an empty
                // string.
                InnerValue = line.Split(new Char[] { '>' })[0];
                InnerValue = line.Substring(1, (InnerValue.Length - 1));
                return InnerValue;
            }
            catch (Exception)
            {
                return "";
            }
        }

        private string GetClientXMLValue(String line)
        {
            String InnerValue = "";
            try
            {
                // The text between the first '>' and the next '<', entity-decoded: <Description>A
                // &amp; B</Description> gives A & B; a line without '>' throws on index 1 and
                // yields an empty string.
                String InnerValue2 = line.Split(new Char[] { '>' })[1];
                InnerValue = InnerValue2.Split(new Char[] { '<' })[0];
                return System.Net.WebUtility.HtmlDecode(InnerValue);
            }
            catch (Exception)
            {
                return "";
            }
        }

        //------------------------------------------------
        private class DetectOS
        {
            private const Int32 OS_ANYSERVER = 29;

            /// <summary>
            /// EntryPoint '#437' binds the import by export ordinal rather than by name.
            /// </summary>
            [DllImport("shlwapi.dll", SetLastError = true, EntryPoint = "#437")]
            private static extern Boolean IsOS(Int32 os);

            public static Boolean IsWindowsServer()
            {
                return IsOS(OS_ANYSERVER);
            }
        }

        //Prüft ob es Win 8.1 ist
        private static bool isWin81()
        {
            try
            {
                // Type.GetType returns null instead of throwing when the type cannot be resolved,
                // so only a found type counts as 8.1; the catch covers load failures.
                return System.Type.GetType("Windows.UI.Xaml.Controls.Flyout, Windows.UI.Xaml, ContentType=WindowsRuntime") != null;
            }
            catch
            {
                return false;
            }
        }

        /*
         * Character map. 36 characters long.
         * 
         * The input is converted from base 36 to base 10 and returned as a number.
         * For a 7 character Service Tag this gives the Express Service Code.
         */

        private static long base36decode(string inputString)
        {
            string characterMap = "0123456789abcdefghijklmnopqrstuvwxyz";
            // Reversed so each character's loop index equals its power of 36: ABC lowercases to
            // abc and reverses to cba, giving 12·1 + 11·36 + 10·1296 = 13368.
            inputString = Reverse(inputString.ToLower());
            long output = 0;
            int counter = 0;
            foreach (char character in inputString)
            {
                // A character missing from the map has IndexOf −1 and subtracts its place value; a
                // long holds the result exactly only for inputs up to 12 characters, since 36^13
                // exceeds 2^63.
                output += (characterMap.IndexOf(character) * (long)Math.Pow(36, counter));
                counter++;
            }
            return output;
        }

        private static String Reverse(String input)
        {
            char[] output = input.ToCharArray();
            Array.Reverse(output);
            return new string(output);
        }

        /// <summary>
        /// Reads processor 0's name and clock from the registry; a missing key or value throws and
        /// is swallowed, leaving both fields unchanged, or only CPUName set when just ~MHz is
        /// missing.
        /// </summary>
        private void GetCPUInfo() {
            try
            {
                //HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0
                String registry_key = @"HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0";
                using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registry_key))
                {
                    Object MHz = key.GetValue("~MHz");
                    Object ProcessorNameString = key.GetValue("ProcessorNameString");
                    this.CPUName = ProcessorNameString.ToString();
                    this.CPUTakt = MHz.ToString();
                }
            }
            catch
            {
                return;
            }
        }



        public static string get_total_physical_mem()
        {
            // Whole MiB by integer division: 8,589,934,592 bytes / 1,048,576 gives 8192.
            int physicalMemory = Convert.ToInt32(GetTotalMemoryInBytes() / (1024 * 1024));
            return physicalMemory.ToString();
        }

        private static UInt64 GetTotalMemoryInBytes()
        {
            return new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory;
        }

        /// <summary>
        /// Only publishers exactly equal to Microsoft Corporation are checked. Contains is
        /// case-sensitive, so the Update test misses Sicherheitsupdate with its lowercase u, hence
        /// the separate check.
        /// </summary>
        private static bool IsWinUpdate(string Name, string Hersteller)
        {
            if (Hersteller == "Microsoft Corporation")
            {
                if (Name.Contains("Hotfix"))
                {
                    return true;
                }
                if (Name.Contains("Update"))
                {
                    return true;
                }
                if (Name.Contains("Sicherheitsupdate"))
                {
                    return true;
                }
            }
            return false;
            
        }


    }
}
