/*
 * Installs the data-processing Windows service and sets up its database connection and file
 * permissions during setup. Install reads the web.config found by deleting
 * \TimecheckDataProcessSetup from the sourceDir path and decrypts its DBConnection string. It
 * extracts server, database, user and password and passes them to OverwriteConnectionString, which
 * rebuilds an OLE DB string, encrypts it and stores it in the installed service's config file.
 * Commit then records that config file's path in DataFilePath.txt under sourceDir. It also grants
 * an account chosen from GetOSName rights on the install folder and config file. Both steps need
 * INSTALLDIR and sourceDir in Context.Parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using Cryptographys;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;

namespace TimecheckDataProcess
{
    [RunInstallerAttribute(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;
        private string virtualDirectory = string.Empty;
        /// <summary>
        /// These four are filled by Install from the decrypted DBConnection string and keep their
        /// empty default for any part that string lacks.
        /// </summary>
        private string serverName = string.Empty;
        private string dbName = string.Empty;
        private string userId = string.Empty;
        private string password = string.Empty;

        public ProjectInstaller()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Full path of the installed service's config file inside INSTALLDIR; Install rewrites it
        /// and Commit changes its permissions, so INSTALLDIR must be present in Context.Parameters.
        /// </summary>
        protected string WebConfigFilename
        {
            get
            {
                return System.IO.Path.Combine(Context.Parameters["INSTALLDIR"], "TimeCheckDataProcessService.exe.config");
            }
        }

        protected string InstallationPath
        {
            get
            {
                // Combining with an empty string returns INSTALLDIR unchanged.
                return Path.Combine(Context.Parameters["INSTALLDIR"], "");
            }
        }
        /// <summary>
        /// Runs the base install first, registering the service through the installers added in
        /// InitializeComponent, then copies the database settings into the service's config.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);

            StringBuilder sbSecureString = new StringBuilder();
            string key = "YOUR_ENCRYPTION_KEY";
            string ConstrXml = string.Empty;

            ConstrXml = Context.Parameters["sourceDir"].ToString();
            // Deletes the setup folder segment wherever it occurs; for example,
            // D:\Site\TimecheckDataProcessSetup\ becomes D:\Site\, and the file read is
            // D:\Site\web.config.
            ConstrXml = ConstrXml.Replace(Path.DirectorySeparatorChar + "TimecheckDataProcessSetup", "");
            ConstrXml = System.IO.Path.Combine(ConstrXml, "web.config");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(ConstrXml);
            XmlNodeList nodes = xmlDoc.SelectNodes("configuration/connectionStrings/add");
            string conn1 = string.Empty;
            // Only add elements named DBConnection are used. If several share that name the last
            // one wins; if none exists, conn1 stays empty and every setting below keeps its empty
            // default.
            for (int j = 0; j < nodes.Count; j++)
            {
                XmlAttribute saveSecureStringKey1 = nodes[j].Attributes["name"];
                XmlAttribute saveSecureStringValue1 = nodes[j].Attributes["connectionString"];
                if (saveSecureStringKey1.Value == "DBConnection")
                {
                    conn1 = saveSecureStringValue1.Value;
                    // Decrypted with the same key that OverwriteConnectionString encrypts with.
                    conn1 = Cryptography.Decrypt(conn1, key);
                }
            }
            string[] ctrArr;
            // Each ';'-separated part is expected to be a key=value pair; an empty string yields a
            // single empty part that matches no key.
            ctrArr = conn1.Split(';');
            for (int i = 0; i < ctrArr.Length; i++)
            {
                string[] ar;
                // The limit of 2 keeps any '=' inside a value, so pwd=a=b gives the password a=b.
                ar = ctrArr[i].Split(new char[] { '=' }, 2);
                // Keys are matched case-insensitively but otherwise exactly, with no trimming, so
                // synonyms such as Server or Password are not recognised. A part without '=' is
                // skipped unless its key matches, in which case ar[1] does not exist and the
                // install fails with IndexOutOfRangeException.
                string keyName = ar[0].ToString().ToUpper();
                if (keyName == "DATA SOURCE")
                {
                    this.serverName = ar[1].ToString();
                }
                if (keyName == "INITIAL CATALOG")
                {
                    this.dbName = ar[1].ToString();
                }
                if (keyName == "USER ID")
                {
                    this.userId = ar[1].ToString();
                }
                if (keyName == "PWD")
                {
                    this.password = ar[1].ToString();
                }
            }


            OverwriteConnectionString(this.serverName, this.virtualDirectory, this.dbName, this.userId, this.password);

        }

        private void serviceInstaller1_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the value of the appSettings entry keyed ConnectionString in the installed
        /// config with an encrypted OLE DB string. For server S, database D, user U and password P,
        /// the plaintext is Provider=SQLOLEDB.1;Data Source=S;Initial Catalog=D;User ID=U;pwd=P;
        /// and is encrypted before being stored.
        /// </summary>
        private void OverwriteConnectionString(string serverName,
                                     string virDir,
                                     string dbName,
                                     string userId,
                                     string pw)
        {
            StringBuilder sbSecureString = new StringBuilder();
            string key = "YOUR_ENCRYPTION_KEY";
            XmlDocument xmlDocAdd = new XmlDocument();
            xmlDocAdd.Load(WebConfigFilename);
            XmlNodeList appnodes = xmlDocAdd.SelectNodes("configuration/appSettings/add");
            for (int i = 0; i < appnodes.Count; i++)
            {
                XmlAttribute appKey2 = appnodes[i].Attributes["key"];
                XmlAttribute appValue2 = appnodes[i].Attributes["value"];
                if (appKey2.Value == "ConnectionString")
                {
                    sbSecureString.Append("Provider=SQLOLEDB.1");
                    sbSecureString.Append(";Data Source=");
                    sbSecureString.Append(serverName);
                    sbSecureString.Append(";Initial Catalog=");
                    sbSecureString.Append(dbName);
                    sbSecureString.Append(";User ID=");
                    sbSecureString.Append(userId);
                    sbSecureString.Append(";pwd=");
                    sbSecureString.Append(pw);
                    sbSecureString.Append(";");
                    string encryptedConnection = Cryptography.Encrypt(sbSecureString.ToString(), key);
                    appValue2.Value = encryptedConnection;

                }
            }

            // The file is saved even when no entry matched, in which case its content is
            // unchanged.
            xmlDocAdd.Save(WebConfigFilename);
        }

        /// <summary>
        /// Runs after every installer in the chain has installed successfully. It records where the
        /// service's config file lives, then adds access rules for an account picked by OS name.
        /// </summary>
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);

            string serverName = string.Empty;
            string utilFilePath = string.Empty;
            string assemblyPath = string.Empty;

            utilFilePath = Context.Parameters["sourceDir"].ToString();
            assemblyPath = this.WebConfigFilename;
            // Plain concatenation, so sourceDir must end with a directory separator;
            // D:\Site\TimecheckDataProcessSetup\ gives
            // D:\Site\TimecheckDataProcessSetup\DataFilePath.txt. Any existing file is
            // overwritten, and its single line is the full config path.
            StreamWriter sw = File.CreateText(utilFilePath + "DataFilePath.txt");
            sw.WriteLine(assemblyPath);
            sw.Flush();
            sw.Close();

            // Get the DirectorySecurity object that represents the current
            // security settings.
            DirectorySecurity dSecurity = Directory.GetAccessControl(this.InstallationPath);
            // The site's account may add files to the folder (its status file) and rewrite the service's config, not its binaries.
            FileSecurity fSecurity = File.GetAccessControl(this.WebConfigFilename);

            // Only the three names tested below get rules: Windows XP grants ASPNET, while Windows
            // Server 2003 and any 6.x version (reported as Windows Vista) grant NETWORK SERVICE.
            // Every other result, including UNKNOWN, adds nothing, so the security settings are
            // written back unchanged.
            string osName = GetOSName();

            if (osName == "Windows XP")
            {
                // Add the FileSystemAccessRule to the security settings. 
                FileSystemAccessRule currentUserAccessRule = new FileSystemAccessRule(new NTAccount("ASPNET"), FileSystemRights.CreateFiles, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow);
                // The folder rule has no inheritance flags, so it lets the account create files
                // directly in the install folder but grants nothing on existing files or
                // subfolders.
                dSecurity.AddAccessRule(currentUserAccessRule);
                // Read and Write on the config file itself; neither rule includes Delete.
                fSecurity.AddAccessRule(new FileSystemAccessRule(new NTAccount("ASPNET"), FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow));
            }
            else if (osName == "Windows Server 2003")
            {
                // Add the FileSystemAccessRule to the security settings. 
                FileSystemAccessRule currentUserAccessRule = new FileSystemAccessRule(new NTAccount("NETWORK SERVICE"), FileSystemRights.CreateFiles, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow);
                dSecurity.AddAccessRule(currentUserAccessRule);
                fSecurity.AddAccessRule(new FileSystemAccessRule(new NTAccount("NETWORK SERVICE"), FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow));
            }
            else if (osName == "Windows Vista")
            {
                // Add the FileSystemAccessRule to the security settings. 
                FileSystemAccessRule currentUserAccessRule = new FileSystemAccessRule(new NTAccount("NETWORK SERVICE"), FileSystemRights.CreateFiles, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow);
                dSecurity.AddAccessRule(currentUserAccessRule);
                fSecurity.AddAccessRule(new FileSystemAccessRule(new NTAccount("NETWORK SERVICE"), FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow));
            }

            // Set the new access settings.
            Directory.SetAccessControl(this.InstallationPath, dSecurity);
            // Nothing is persisted until these two Set calls; the rules added above only changed
            // the in-memory security objects.
            File.SetAccessControl(this.WebConfigFilename, fSecurity);
        }

        /// <summary>
        /// Maps Environment.OSVersion to a display name by platform and version numbers, returning
        /// UNKNOWN for anything unmatched. On NT, 5.0 is Windows 2000, 5.1 Windows XP and 5.2
        /// Windows Server 2003, while every 6.x version, such as 6.1 or 6.2, is reported as Windows
        /// Vista. A 5.x minor above 2 and any major above 6 stay UNKNOWN.
        /// </summary>
        public static string GetOSName()
        {
            OperatingSystem os = System.Environment.OSVersion;
            string osName = "UNKNOWN";

            switch (os.Platform)
            {
                // The Win32Windows family is told apart by minor version 0, 10 or 90; any other
                // minor leaves UNKNOWN.
                case PlatformID.Win32Windows:
                    {
                        switch (os.Version.Minor)
                        {
                            case 0:
                                {
                                    osName = "Windows 95";
                                    break;
                                }
                            case 10:
                                {
                                    if (os.Version.Revision.ToString() == "2222A")
                                    {
                                        osName = "Windows 98 Second Edition";
                                    }
                                    else
                                    {
                                        osName = "Windows 98";
                                    }
                                    break;
                                }
                            case 90:
                                {
                                    osName = "Windows Me";
                                    break;
                                }
                        }
                        break;
                    }
                case PlatformID.Win32NT:
                    {
                        switch (os.Version.Major)
                        {
                            // Major 3 is reported as NT 3.51 whatever the minor version.
                            case 3:
                                {
                                    osName = "Windows NT 3.51";
                                    break;
                                }
                            case 4:
                                {
                                    osName = "Windows NT 4.0";
                                    break;
                                }
                            case 5:
                                {
                                    if (os.Version.Minor == 0)
                                    {
                                        osName = "Windows 2000";
                                    }
                                    else if (os.Version.Minor == 1)
                                    {
                                        osName = "Windows XP";
                                    }
                                    else if (os.Version.Minor == 2)
                                    {
                                        osName = "Windows Server 2003";
                                    }
                                    break;
                                }
                            case 6:
                                {
                                    osName = "Windows Vista";
                                    break;
                                }
                        }
                        break;
                    }
            }
            return osName;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
