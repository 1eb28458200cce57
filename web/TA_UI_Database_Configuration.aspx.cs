/*
 * Serves a setup page that gathers SQL Server connection details and super-admin credentials,
 * checks them, and writes an encrypted connection string into the web application's own
 * configuration and into the configuration files of three companion services. On first load it
 * redirects to Index.aspx if the stored connection string already reaches an existing database. On
 * save, btnSave_Click runs everything in order: it builds two connection strings, checks the
 * database and the super admin, finds each service's .config path in a text file inside a setup
 * folder, and confirms that the file names the expected service. Only then does it overwrite the
 * connection strings and drop a "Changed" marker file next to each config. The file-path and flag
 * fields are shared state: the Get*ServicePath and CheckValid* methods set them and the Overwrite*
 * methods read them, so those calls must come first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccessLayer;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Configuration;
using System.Security.Principal;
using System.Diagnostics;
using System.ServiceProcess;
using System.IO;

public partial class TA_UI_Database_Configuration : Base.BasePage
{

    /// <summary>
    /// Helper that btnSave_Click and Page_Load use for the database-existence check and the
    /// super-admin credential check.
    /// </summary>
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Both builders are only appended to, never cleared, so each Build* method must run once per
    /// request; Web Forms creates a new page instance per request, which keeps this true.
    /// </summary>
    StringBuilder sbConnection = new StringBuilder();
    StringBuilder sbDataProcessConnection = new StringBuilder();

    /// <summary>
    /// Filled only in btnSave_Click from the machine name; StartService and StopService use it as
    /// the target machine.
    /// </summary>
    string gstrServerName = string.Empty;
    /// <summary>
    /// Assigned on every Page_Load, before any click handler runs, and used as the key for both
    /// Encrypt calls.
    /// </summary>
    string gstrEncryptedKey = string.Empty;
   
    /// <summary>
    /// Each file-name field holds the trimmed path read by the matching Get*ServicePath method; the
    /// Overwrite* and OverWrite*Status methods read it later in the same request.
    /// </summary>
    string strRawDataFileName = string.Empty;
    string strRawDataFileType = string.Empty;
    /// <summary>
    /// Each flag receives the result of the matching CheckValid* method, which also sets it
    /// directly.
    /// </summary>
    bool blnRawDataExists ;

    string strDataProcessFileName = string.Empty;
    string strDataProcessFileType = string.Empty;
    bool blnDataProcessExists;

    string strEmailSchedularFileName = string.Empty;
    string strEmailSchedularFileType = string.Empty;
    bool blnEmailSchedularExists ;

    /// <summary>
    /// "1" means the database was found and "0" means it was not; btnSave_Click shows any other
    /// returned string verbatim as an error message.
    /// </summary>
    string strDBExists = "0";

    int intSuperAdminUser;
    string strDelarLogo;


    protected override void Page_Load(object sender, EventArgs e)
    {
        GetImagePath();
        gstrEncryptedKey = "<encryption-key>";
        // Only on the first GET: if the decrypted stored connection string reaches an existing
        // database, setup is already done and the user is sent away.
        if (!IsPostBack)
        {
            string strExists = "0";
            string strDataBaseConnection = string.Empty;
            strDataBaseConnection = Cryptographys.Cryptography.GetDecryptedConnectionString();
            strExists = objCommon.CheckDatabaseExists(strDataBaseConnection);
            if (strExists == "1")
            {
                Response.Redirect("Index.aspx");
            }
        }
    }

    /// <summary>
    /// Shows IMG2 with the DelarLogo app-setting path when that setting is non-empty, otherwise
    /// hides it; if the key is absent, ToString on null throws, the catch swallows it, and IMG2
    /// keeps its markup visibility.
    /// </summary>
    protected void GetImagePath()
    {
        
        try
        {
            if (ConfigurationManager.AppSettings["DelarLogo"].ToString() != "")
            {
                strDelarLogo = ConfigurationManager.AppSettings["DelarLogo"].ToString();
                IMG2.Visible = true;
                IMG2.Src = strDelarLogo;
            }
            else
            {
                IMG2.Visible = false;
            }
        }
        catch (Exception ex)
        {
        }
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Index.aspx");
    }

    /// <summary>
    /// Each failed check shows a message and returns before anything is written, so no file changes
    /// until every check has passed.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Get the Server Name using machine name
        try
        {
            gstrServerName = Server.MachineName.ToString();
        }
        catch (Exception ex)
        {
            throw (ex);
        }
        // Building Database connection string
        BuildDatabaseConnectionString();

        // Building Data Process connection string
        BuildDataProcessConnectionString();
        
        // Check whether Database exists
        strDBExists = objCommon.CheckDatabaseExists(sbConnection.ToString());

        // A non-"1" value other than "0" is passed through as the text to display.
        if (strDBExists == "0")
        {
            Message("Enter valid Database Connection information");
            return;
        }
        else if (strDBExists != "1")
        {
            Message(strDBExists);
            return;
        }

        // Check valid Timecheck Super Admin Credentials 
        intSuperAdminUser = objCommon.CheckSuperAdminUser(sbConnection.ToString(), txtTCUserName.Text, txtTCPassword.Text);
        // Zero means the credentials were not accepted; any non-zero count lets the save continue.
        if (intSuperAdminUser == 0)
        {
            Message("Enter valid Timecheck Super Admin User Credentials");
            return;
        }

        // The path comes back empty when the setup folder holds no .txt file, and File.Exists("")
        // is false, so that case reports a missing path.
        strRawDataFileName = GetRawDataServicePath();
        if (File.Exists(strRawDataFileName))  
        {
            strRawDataFileType = Path.GetExtension(strRawDataFileName);
        }
        else
        {
            Message("Collect Raw Data File path not exists");
            return;
        }

        // string.Equals is an ordinal, case-sensitive comparison, so an extension of ".CONFIG" is
        // rejected.
        if (!strRawDataFileType.Equals(".config")) // Compare actual file and file type with the specified String
        {
            Message("Not a valid Collect Raw Data Configuration file");
            return;
        }

        blnRawDataExists = CheckValidRawDataFile(strRawDataFileName);// Checking valid file name here
        if (!blnRawDataExists)
        {
            Message("Not a valid Collect Raw Data Configuration file");
            return;
        }

        strDataProcessFileName = GetDataProcessServicePath();
        if (File.Exists(strDataProcessFileName)) 
        {
            strDataProcessFileType = Path.GetExtension(strDataProcessFileName);
        }
        else
        {
            Message("Data Process File path not exists");
            return;
        }

        if (!strDataProcessFileType.Equals(".config")) // Compare actual file and file type with the specified String
        {
            Message("Not a valid Data Process Configuration file");
            return;
        }

        blnDataProcessExists = CheckValidDataProcessFile(strDataProcessFileName);// Checking valid file name here
        if (!blnDataProcessExists)
        {
            Message("Not a valid Data Process Configuration file");
            return;
        }

        strEmailSchedularFileName = GetEmailSchedularServicePath();

        if (File.Exists(strEmailSchedularFileName))
        {
            strEmailSchedularFileType = Path.GetExtension(strEmailSchedularFileName);
        }
        else
        {
            Message("Email Schedular File path not exists");
            return;
        }

        if (!strEmailSchedularFileType.Equals(".config")) // Compare actual file and file type with the specified String
        {
            Message("Not a valid Email Schedular Configuration file");
            return;
        }

        blnEmailSchedularExists = CheckValidEmailShedularFile(strEmailSchedularFileName); // Checking valid file name here
        if (!blnEmailSchedularExists)
        {
            Message("Not a valid Email Schedular Configuration file");
            return;
        }

        // The same encrypted SQL client string goes to web.config, the raw data config and the
        // email scheduler config; the Data Process config gets the OLE DB form, encrypted
        // separately below.
        string strEncryptedConnStr = Cryptographys.Cryptography.Encrypt(sbConnection.ToString(), gstrEncryptedKey);
        try
        {
            // Files are written one at a time, so if a later write throws, the earlier files keep
            // the new value.
            OverwriteApplicationConnectionString(strEncryptedConnStr);
            OverwriteRawDataConnectionString(strEncryptedConnStr);
            OverwriteEmailSchedularConnectionString(strEncryptedConnStr);

            strEncryptedConnStr = Cryptographys.Cryptography.Encrypt(sbDataProcessConnection.ToString(), gstrEncryptedKey);
            OverwriteDataProcessConnectionString(strEncryptedConnStr);


        }
        catch (Exception ex)
        {
            throw (ex);
        }



        try
        {
            // Marker files are written only after all four connection strings have been saved.
            OverWriteRawDataStatus();
            OverWriteEmailSchedularStatus();
            OverWriteDataProcessStatus();
        }
        catch (Exception ex)
        {
            throw (ex);
        }

        try
        {
            MessageWithRedirect("Configuration Saved Successfully", "Index.aspx");
        }
        catch (Exception ex)
        {
            throw (ex);
        }
    }

    /// <summary>
    /// Example: server " SQL01 ", database "TC" and user "O'Neil" give "Data Source=SQL01;Initial
    /// Catalog=TC;User ID=O''Neil;pwd=...;". AppendKeyValuePair adds the separating semicolon and
    /// quotes the password if needed, and the password is not trimmed.
    /// </summary>
    private void BuildDatabaseConnectionString()
    {
        sbConnection.Append("Data Source="); sbConnection.Append(txtServerName.Text.Trim().Replace("'", "''"));
        sbConnection.Append(";Initial Catalog="); sbConnection.Append(txtDatabaseName.Text.Trim().Replace("'", "''"));
        sbConnection.Append(";User ID="); sbConnection.Append(txtDBUserName.Text.Trim().Replace("'", "''"));
        System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(sbConnection, "pwd", txtDBPassword.Text);
        sbConnection.Append(";");
    }
    /// <summary>
    /// Same fields as BuildDatabaseConnectionString, prefixed with the SQLOLEDB provider, because
    /// this string is only written to the Data Process service config.
    /// </summary>
    private void BuildDataProcessConnectionString()
    {
        sbDataProcessConnection.Append("Provider=SQLOLEDB.1;"); 
        sbDataProcessConnection.Append("Data Source="); sbDataProcessConnection.Append(txtServerName.Text.Trim().Replace("'", "''"));
        sbDataProcessConnection.Append(";Initial Catalog="); sbDataProcessConnection.Append(txtDatabaseName.Text.Trim().Replace("'", "''"));
        sbDataProcessConnection.Append(";User ID="); sbDataProcessConnection.Append(txtDBUserName.Text.Trim().Replace("'", "''"));
        System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(sbDataProcessConnection, "pwd", txtDBPassword.Text);
        sbDataProcessConnection.Append(";");
    }


    /// <summary>
    /// Opens the running application's web.config and sets connectionString on every add element
    /// named DBConnection. Each add is expected to carry a name attribute, because the comparison
    /// reads it directly. Saving web.config normally makes ASP.NET restart the application.
    /// </summary>
    public void OverwriteApplicationConnectionString(string ConnStr)
    {
        XmlDocument xDoc = new XmlDocument();
        // With a null resolver, Load does not fetch external DTDs or entities referenced by the
        // file.
        xDoc.XmlResolver = null;
        string filePath = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath).FilePath;
        xDoc.Load(filePath);
        XmlNodeList xNode = xDoc.SelectNodes("configuration/connectionStrings/add");
        for (int i = 0; i < xNode.Count; i++)
        {
            XmlAttribute xAtrName = xNode[i].Attributes["name"];
            XmlAttribute xAtrConnStr = xNode[i].Attributes["connectionString"];
            if (xAtrName.Value == "DBConnection")
            {
                xAtrConnStr.Value = ConnStr;
            }
        }
        xDoc.Save(filePath);
    }

    /// <summary>
    /// Sets the value of every appSettings add whose key is ConnectionString in the raw data
    /// service config; it reads strRawDataFileName, so GetRawDataServicePath must have run first.
    /// </summary>
    public void OverwriteRawDataConnectionString(string ConnStr)
    {
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;


        string filePath = strRawDataFileName;
        xDoc.Load(filePath);
        XmlNodeList xNode = xDoc.SelectNodes("configuration/appSettings/add");
        for (int i = 0; i < xNode.Count; i++)
        {
            XmlAttribute xAtrName = xNode[i].Attributes["key"];
            XmlAttribute xAtrConnStr = xNode[i].Attributes["value"];
            if (xAtrName.Value == "ConnectionString")
            {
                xAtrConnStr.Value = ConnStr;
            }
        }
        xDoc.Save(filePath);
    }


    /// <summary>
    /// Same edit as the raw data version, applied to the path that GetDataProcessServicePath
    /// stored.
    /// </summary>
    public void OverwriteDataProcessConnectionString(string ConnStr)
    {
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;

        string filePath = strDataProcessFileName;
        xDoc.Load(filePath);
        XmlNodeList xNode = xDoc.SelectNodes("configuration/appSettings/add");
        for (int i = 0; i < xNode.Count; i++)
        {
            XmlAttribute xAtrName = xNode[i].Attributes["key"];
            XmlAttribute xAtrConnStr = xNode[i].Attributes["value"];
            if (xAtrName.Value == "ConnectionString")
            {
                xAtrConnStr.Value = ConnStr;
            }
        }
        xDoc.Save(filePath);
    }


    /// <summary>
    /// Same edit, applied to the path that GetEmailSchedularServicePath stored.
    /// </summary>
    public void OverwriteEmailSchedularConnectionString(string ConnStr)
    {
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;

        string filePath = strEmailSchedularFileName;
        xDoc.Load(filePath);
        XmlNodeList xNode = xDoc.SelectNodes("configuration/appSettings/add");
        for (int i = 0; i < xNode.Count; i++)
        {
            XmlAttribute xAtrName = xNode[i].Attributes["key"];
            XmlAttribute xAtrConnStr = xNode[i].Attributes["value"];
            if (xAtrName.Value == "ConnectionString")
            {
                xAtrConnStr.Value = ConnStr;
            }
        }
        xDoc.Save(filePath);
    }


    /// <summary>
    /// Returns true only when some appSettings add has key ServiceName with value
    /// CollectRawDataService; adds missing either attribute are skipped, and malformed XML makes
    /// Load throw out of btnSave_Click.
    /// </summary>
    public bool CheckValidRawDataFile(string strRawDataFileName)
    {
        blnRawDataExists = false;
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;
        xDoc.Load(strRawDataFileName);
        XmlNodeList xNode = xDoc.SelectNodes("configuration/appSettings/add");

        if (xNode.Count > 0)
        {
            for (int i = 0; i < xNode.Count; i++)
            {
                XmlAttribute xAtrName = xNode[i].Attributes["key"];
                XmlAttribute xAtrValue = xNode[i].Attributes["value"];
                if (xAtrName != null && xAtrValue != null)
                {
                    if (xAtrName.Value == "ServiceName" && xAtrValue.Value == "CollectRawDataService")
                    {
                        blnRawDataExists = true;
                    }
                }
            }
        }
        return blnRawDataExists;
    }

    /// <summary>
    /// Same test as CheckValidRawDataFile, but it expects the ServiceName value ReportSchedular.
    /// </summary>
    public bool CheckValidEmailShedularFile(string strEmailSchedularFileName)
    {
        blnEmailSchedularExists = false;
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;

        xDoc.Load(strEmailSchedularFileName);

        XmlNodeList xNode = xDoc.SelectNodes("configuration/appSettings/add");
        if (xNode.Count > 0)
        {
            for (int i = 0; i < xNode.Count; i++)
            {
                XmlAttribute xAtrName = xNode[i].Attributes["key"];
                XmlAttribute xAtrValue = xNode[i].Attributes["value"];
                if (xAtrName != null && xAtrValue != null)
                {
                    if (xAtrName.Value == "ServiceName" && xAtrValue.Value == "ReportSchedular")
                    {
                        blnEmailSchedularExists = true;
                    }
                }
            }
        }
        return blnEmailSchedularExists;
    }

    /// <summary>
    /// Reads the raw data service's config path from a .txt file in the
    /// TimecheckCollectRawDataSetup folder, resolved by MapPath relative to the current request.
    /// Surrounding whitespace and line breaks are trimmed, so a file holding
    /// "D:\Svc\Raw.exe.config\r\n" yields "D:\Svc\Raw.exe.config". A missing folder makes GetFiles
    /// throw.
    /// </summary>
    public string GetRawDataServicePath()
    {
        string strValue = string.Empty;
        string[] strTextFiles = Directory.GetFiles(Server.MapPath("TimecheckCollectRawDataSetup"), "*." + "txt");
        int textFileCount = strTextFiles.Length;

        if (textFileCount > 0) // If atleast one file is existing then take it dynamically
        {
            // With several .txt files, whichever comes last in the array returned by GetFiles is
            // used, and that order is not guaranteed by the framework.
            string fileName = strTextFiles[textFileCount - 1].ToString();
            FileStream objFileStream = new FileStream(fileName, FileMode.Open);
            StreamReader objStreamReader = new StreamReader(objFileStream);
            strValue = objStreamReader.ReadToEnd();
            objStreamReader.Close();
            objFileStream.Close();
        }

        strRawDataFileName = strValue.ToString().Trim();

        return strRawDataFileName;
    }

    /// <summary>
    /// Same lookup as GetRawDataServicePath, using the TimecheckDataProcessSetup folder and storing
    /// the result in strDataProcessFileName.
    /// </summary>
    public string GetDataProcessServicePath()
    {
        string strValue = string.Empty;

        string[] strTextFiles = Directory.GetFiles(Server.MapPath("TimecheckDataProcessSetup"), "*." + "txt");
        int textFileCount = strTextFiles.Length;

        if (textFileCount > 0) // If atleast one file is existing then take it dynamically
        {
            string fileName = strTextFiles[textFileCount - 1].ToString();
            FileStream objFileStream = new FileStream(fileName, FileMode.Open);
            StreamReader objStreamReader = new StreamReader(objFileStream);
            strValue = objStreamReader.ReadToEnd();
            objStreamReader.Close();
            objFileStream.Close();

        }

        strDataProcessFileName = strValue.ToString().Trim();
        return strDataProcessFileName;
    }

    /// <summary>
    /// Same lookup, using the TimecheckEmailSchedulerSetup folder and storing the result in
    /// strEmailSchedularFileName.
    /// </summary>
    public string GetEmailSchedularServicePath()
    {
        string strValue = string.Empty;
        string[] strTextFiles = Directory.GetFiles(Server.MapPath("TimecheckEmailSchedulerSetup"), "*." + "txt");
        int textFileCount = strTextFiles.Length;


        if (textFileCount > 0) // If atleast one file is existing then take it dynamically
        {
            string fileName = strTextFiles[textFileCount - 1].ToString();
            FileStream objFileStream = new FileStream(fileName, FileMode.Open);
            StreamReader objStreamReader = new StreamReader(objFileStream);
            strValue = objStreamReader.ReadToEnd();
            objStreamReader.Close();
            objFileStream.Close();
        }

        strEmailSchedularFileName = strValue.ToString().Trim();

        return strEmailSchedularFileName;
    }


    /// <summary>
    /// Same test as CheckValidRawDataFile, but it expects the ServiceName value DataProcessService.
    /// </summary>
    public bool CheckValidDataProcessFile(string strDataProcessFileName)
    {
        blnDataProcessExists = false;
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;


        xDoc.Load(strDataProcessFileName);

        XmlNodeList xNode = xDoc.SelectNodes("configuration/appSettings/add");

        if (xNode.Count > 0)
        {
            for (int i = 0; i < xNode.Count; i++)
            {
                XmlAttribute xAtrName = xNode[i].Attributes["key"];
                XmlAttribute xAtrValue = xNode[i].Attributes["value"];
                if (xAtrName != null && xAtrValue != null)
                {
                    if (xAtrName.Value == "ServiceName" && xAtrValue.Value == "DataProcessService")
                    {
                        blnDataProcessExists = true;
                    }
                }
            }
        }
        return blnDataProcessExists;
    }

    /// <summary>
    /// Cuts the config path at its last directory separator and writes "Changed" to RawData.txt in
    /// that folder, replacing any existing content; for example, "D:\Svc\Raw.config" gives
    /// "D:\Svc\RawData.txt". A path with no separator makes LastIndexOf return -1 and Substring
    /// throw.
    /// </summary>
    public void OverWriteRawDataStatus()
    {
        int intLastpath = strRawDataFileName.LastIndexOf(Path.DirectorySeparatorChar);
        string strRawDataPath = strRawDataFileName.Substring(0, intLastpath) + Path.DirectorySeparatorChar + "RawData.txt";
        StreamWriter w = File.CreateText(strRawDataPath);
        w.Write("Changed");
        w.Flush();
        w.Close();
    }

    /// <summary>
    /// Same derivation as OverWriteRawDataStatus, writing DataProcess.txt beside the Data Process
    /// config.
    /// </summary>
    public void OverWriteDataProcessStatus()
    {
        int intLastpath = strDataProcessFileName.LastIndexOf(Path.DirectorySeparatorChar);
        string strDataProcessPath = strDataProcessFileName.Substring(0, intLastpath) + Path.DirectorySeparatorChar + "DataProcess.txt";

        StreamWriter w = File.CreateText(strDataProcessPath);
        w.Write("Changed");
        w.Flush();
        w.Close();

    }

    /// <summary>
    /// Same derivation, writing ReportFilePath.txt beside the email scheduler config.
    /// </summary>
    public void OverWriteEmailSchedularStatus()
    {
        int intLastpath = strEmailSchedularFileName.LastIndexOf(Path.DirectorySeparatorChar);
        string strEmailSchedularPath = strEmailSchedularFileName.Substring(0, intLastpath) + Path.DirectorySeparatorChar + "ReportFilePath.txt";

        StreamWriter w = File.CreateText(strEmailSchedularPath);
        w.Write("Changed");
        w.Flush();
        w.Close();
    }

    /// <summary>
    /// Impersonates the process's own Windows identity and scans the local services for a matching
    /// display name. For each match it opens a controller on gstrServerName by display name and
    /// starts the service if it is Stopped, without waiting for it to run. Errors are written into
    /// the response.
    /// </summary>
    public void StartService(string strServiceDisplayName)
    {
        string serverName = gstrServerName;
        WindowsImpersonationContext impersonationContext = null;


        try
        {
            IIdentity ident = User.Identity;
            WindowsIdentity wi = WindowsIdentity.GetCurrent();
            impersonationContext = wi.Impersonate();


            ServiceController[] services;

            //Get all services on local computer
            services = ServiceController.GetServices();

            //Iterate throug the services collection
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i].DisplayName == strServiceDisplayName)
                {
                    ServiceController service = new ServiceController(services[i].DisplayName, serverName);
                    if (service.Status == ServiceControllerStatus.Stopped)
                    {
                        service.Start();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            impersonationContext.Undo();
        }
    }

    /// <summary>
    /// Mirror of StartService: every service whose display name matches is stopped if it is
    /// Running, without waiting, and errors are written into the response.
    /// </summary>
    public void StopService(string strServiceDisplayName)
    {
        string serverName = gstrServerName;
        WindowsImpersonationContext impersonationContext = null;


        try
        {
            WindowsIdentity wi = WindowsIdentity.GetCurrent();
            impersonationContext = wi.Impersonate();


            ServiceController[] services;

            //Get all services on local computer
            services = ServiceController.GetServices();

            //Iterate throug the services collection
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i].DisplayName == strServiceDisplayName)
                {
                    ServiceController service = new ServiceController(services[i].DisplayName, serverName);
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            impersonationContext.Undo();
        }
    }
}
