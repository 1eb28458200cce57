/*
 * Drives the first-run database configuration page from start to finish. The test points the
 * site's connection string at a missing database, runs the install script for the data process
 * service, and waits until the page is served. It then posts failing and passing settings and
 * checks the encrypted connection strings in web.config and in each service config under the
 * install folder. Setting reads one XML attribute, ConnectionString applies it to a service
 * config, Save posts the form, and WaitFor polls until a request lands on the expected URL.
 * web.config and the setup folders' text files are saved first and written back in finally, so
 * later tests see the site as it was.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Cryptographys;
using Xunit;

namespace Tests
{
    /// <summary>The Database Configuration page on a first run (the site's DBConnection names a missing database), with the data
    /// process service installed and the stand-ins of the other two services registered by scripts/install-service.sh.</summary>
    public class DatabaseConfigurationTests
    {
        /// <summary>
        /// Page path relative to the site root; Save posts to it and WaitFor polls it.
        /// </summary>
        private const string Page = "TA_UI_Database_Configuration.aspx";
        /// <summary>
        /// The connection string the page should accept; the missing-database string is derived
        /// from it, so the two differ only in the catalog.
        /// </summary>
        private const string Good = "Data Source=127.0.0.1;Initial Catalog=timecheck;User ID=timecheck;pwd=timecheck;";
        /// <summary>
        /// Install folder relative to the checkout root, passed to the install script and joined
        /// with each service's relative paths.
        /// </summary>
        private const string Install = ".run/dbconfig-install";
        /// <summary>Each service's config under the install folder and the status file that the page writes beside it.</summary>
        private static readonly string[][] Services =
        {
            new[] { "CollectRawDataService/CollectRawDataService.exe.config", "CollectRawDataService/RawData.txt" },
            new[] { "TimeCheckDataProcessService.exe.config", "DataProcess.txt" },
            new[] { "ReportSchedular/ReportSchedular.exe.config", "ReportSchedular/ReportFilePath.txt" }
        };

        /// <summary>
        /// Fetches the page again so the post goes out with that page's current state. Database
        /// user and password are fixed; only server, database and super admin password vary, which
        /// are the three inputs the refusal cases change.
        /// </summary>
        private static string Save(Site site, string server, string database, string superAdminPassword)
        {
            return site.Post(Page, site.Get(Page), new Dictionary<string, string>
            {
                { "txtServerName", server }, { "txtDatabaseName", database }, { "txtDBUserName", "timecheck" }, { "txtDBPassword", "timecheck" },
                { "txtTCUserName", "superadmin" }, { "txtTCPassword", superAdminPassword }, { "btnSave", "Save" }
            });
        }

        private static string Setting(string file, string path, string name, string attribute)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.SelectSingleNode(path + "[@" + name + "]").Attributes[attribute].Value;
        }

        private static string ConnectionString(string root, string config)
        {
            return Setting(Path.Combine(root, Install, config), "configuration/appSettings/add", "key='ConnectionString' and @value", "value");
        }

        /// <summary>
        /// Tries up to 60 times, one second apart, and stops at the first GET that ends with status
        /// 200 on a URL ending in endOfUrl. The final assert turns a loop that never matched into a
        /// failure after about a minute.
        /// </summary>
        private static void WaitFor(Site site, string endOfUrl)
        {
            for (int i = 0; i < 60; i++)
            {
                site.Get(Page);
                if (site.LastStatus == System.Net.HttpStatusCode.OK && site.LastUrl.EndsWith(endOfUrl))
                {
                    break;
                }
                Thread.Sleep(1000);
            }
            Assert.EndsWith(endOfUrl, site.LastUrl);
        }

        [Fact]
        public void FirstRunRefusesBadConnectionsThenSavesTheGoodOneEncrypted()
        {
            string root = Site.Checkout();
            string webConfig = Path.Combine(root, "web", "web.config");
            // Kept as raw bytes so finally can restore the file exactly.
            byte[] original = File.ReadAllBytes(webConfig);
            Dictionary<string, string> registered = new Dictionary<string, string>();
            // Text files in the Timecheck*Setup folders are recorded and removed, so the run
            // starts without them; finally deletes any the run created and writes these back.
            foreach (string setup in Directory.GetDirectories(Path.Combine(root, "web"), "Timecheck*Setup"))
            {
                foreach (string txt in Directory.GetFiles(setup, "*.txt"))
                {
                    registered[txt] = File.ReadAllText(txt);
                    File.Delete(txt);
                }
            }
            using (Site site = new Site())
            {
                try
                {
                    // Only the catalog value is followed by ";User", so only the database name
                    // changes while user id and password stay the same.
                    string missing = Good.Replace("timecheck;User", "timecheck_missing;User");
                    // Replaces the current encrypted value verbatim in the file text with the
                    // encrypted missing-database string, so the site starts on a database that
                    // does not exist.
                    File.WriteAllText(webConfig, File.ReadAllText(webConfig).Replace(Setting(webConfig, "configuration/connectionStrings/add", "name", "connectionString"), Cryptography.Encrypt(missing, null)));
                    ProcessStartInfo start = new ProcessStartInfo("bash", "scripts/install-service.sh " + Install + " web/TimecheckDataProcessSetup") { WorkingDirectory = root, UseShellExecute = false };
                    start.EnvironmentVariables["NO_BUILD"] = "1";
                    using (Process install = Process.Start(start))
                    {
                        install.WaitForExit();
                        // A non-zero exit from the script fails the test before any page check.
                        Assert.Equal(0, install.ExitCode);
                    }
                    // The page is served at its own URL only while the database is unreachable;
                    // once the database exists, the page redirects to Index.
                    WaitFor(site, Page);

                    // Refusals in turn: an unreachable server, an unknown database, and a super
                    // admin password that does not match.
                    Assert.Contains("Enter valid Database Connection information", Save(site, "127.0.0.9", "timecheck", "super123"));
                    Assert.Contains("Enter valid Database Connection information", Save(site, "127.0.0.1", "no_such_db", "super123"));
                    Assert.Contains("Enter valid Timecheck Super Admin User Credentials", Save(site, "127.0.0.1", "timecheck", "wrong"));
                    // After the three refusals both configs still hold the missing-database
                    // string, so a failed save writes nothing. The data process service's copy
                    // carries a provider prefix.
                    Assert.Equal(missing, Cryptography.Decrypt(Setting(webConfig, "configuration/connectionStrings/add", "name", "connectionString")));
                    Assert.Equal("Provider=SQLOLEDB.1;" + missing, Cryptography.Decrypt(ConnectionString(root, Services[1][0])));
                    site.Post(Page, site.Get(Page), new Dictionary<string, string> { { "btnBack", "Back" } });
                    Assert.EndsWith("/Index.aspx", site.LastUrl);

                    // After a good save, all three service configs hold the good string, only the
                    // data process one with the provider prefix. Each status file next to a config
                    // contains "Changed".
                    Assert.Contains("Configuration Saved Successfully", Save(site, "127.0.0.1", "timecheck", "super123"));
                    Assert.Equal(Good, Cryptography.Decrypt(Setting(webConfig, "configuration/connectionStrings/add", "name", "connectionString")));
                    foreach (string[] service in Services)
                    {
                        Assert.Equal(service == Services[1] ? "Provider=SQLOLEDB.1;" + Good : Good, Cryptography.Decrypt(ConnectionString(root, service[0])));
                        Assert.Equal("Changed", File.ReadAllText(Path.Combine(root, Install, service[1])));
                    }
                    // With the database now present the page redirects to Index, and a login
                    // proves the site works against it.
                    WaitFor(site, "/Index.aspx");
                    site.Login("admin", "admin123");
                    Assert.EndsWith("/Masters/MasterLandingPage.aspx", site.LastUrl);
                }
                finally
                {
                    File.WriteAllBytes(webConfig, original);
                    foreach (string setup in Directory.GetDirectories(Path.Combine(root, "web"), "Timecheck*Setup"))
                    {
                        foreach (string txt in Directory.GetFiles(setup, "*.txt"))
                        {
                            File.Delete(txt);
                        }
                    }
                    foreach (KeyValuePair<string, string> txt in registered)
                    {
                        File.WriteAllText(txt.Key, txt.Value);
                    }
                    if (Directory.Exists(Path.Combine(root, Install)))
                    {
                        Directory.Delete(Path.Combine(root, Install), true);
                    }
                    // Writing web.config makes ASP.NET reload the application; the pause and the
                    // wait for Index let that finish before other tests run.
                    Thread.Sleep(3000);
                    WaitFor(site, "/Index.aspx");
                }
            }
        }
    }
}
