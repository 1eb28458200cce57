using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Cryptographys;
using Xunit;

namespace Tests
{
    /// <summary>Tests that rewrite the site's web.config (the site restarts) or log in as a seeded user (a second login ends the
    /// first session): run one at a time, after the others.</summary>
    [CollectionDefinition("Serial", DisableParallelization = true)]
    public class SerialCollection
    {
    }

    /// <summary>M13: the Database Configuration page on a first run (the site's DBConnection names a missing database).</summary>
    [Collection("Serial")]
    public class DatabaseConfigurationTests
    {
        private const string Page = "TA_UI_Database_Configuration.aspx";
        private const string Good = "Data Source=127.0.0.1;Initial Catalog=timecheck;User ID=timecheck;pwd=timecheck;";
        private static readonly string[] Services = { "TimecheckCollectRawDataSetup:CollectRawDataService", "TimecheckDataProcessSetup:DataProcessService", "TimecheckEmailSchedulerSetup:ReportSchedular" };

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
            string web = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(web, "web", "web.config")))
            {
                web = Path.GetDirectoryName(web.TrimEnd(Path.DirectorySeparatorChar));
            }
            web = Path.Combine(web, "web");
            string webConfig = Path.Combine(web, "web.config");
            string temp = Path.Combine(Path.GetTempPath(), "dbconfig-" + Guid.NewGuid().ToString("N"));
            byte[] original = File.ReadAllBytes(webConfig);
            using (Site site = new Site())
            {
                try
                {
                    foreach (string service in Services)
                    {
                        string[] s = service.Split(':');
                        string config = Path.Combine(temp, s[1], s[1] + ".exe.config");
                        Directory.CreateDirectory(Path.GetDirectoryName(config));
                        File.WriteAllText(config, "<configuration><appSettings><add key=\"ServiceName\" value=\"" + s[1] + "\" /><add key=\"ConnectionString\" value=\"\" /></appSettings></configuration>");
                        File.WriteAllText(Path.Combine(web, s[0], "DatabaseConfigurationTest.txt"), config);
                    }
                    string missing = File.ReadAllText(webConfig).Replace(Setting(webConfig, "configuration/connectionStrings/add", "name", "connectionString"),
                        Cryptography.Encrypt(Good.Replace("timecheck;User", "timecheck_missing;User"), null));
                    File.WriteAllText(webConfig, missing);
                    WaitFor(site, Page);

                    Assert.Contains("Enter valid Database Connection information", Save(site, "127.0.0.9", "timecheck", "super123"));
                    Assert.Contains("Enter valid Database Connection information", Save(site, "127.0.0.1", "no_such_db", "super123"));
                    Assert.Contains("Enter valid Timecheck Super Admin User Credentials", Save(site, "127.0.0.1", "timecheck", "wrong"));
                    Assert.Equal(missing, File.ReadAllText(webConfig));
                    Assert.Equal("", Setting(Path.Combine(temp, "DataProcessService", "DataProcessService.exe.config"), "configuration/appSettings/add", "key='ConnectionString' and @value", "value"));
                    site.Post(Page, site.Get(Page), new Dictionary<string, string> { { "btnBack", "Back" } });
                    Assert.EndsWith("/Index.aspx", site.LastUrl);

                    Assert.Contains("Configuration Saved Successfully", Save(site, "127.0.0.1", "timecheck", "super123"));
                    Assert.Equal(Good, Cryptography.Decrypt(Setting(webConfig, "configuration/connectionStrings/add", "name", "connectionString")));
                    foreach (string service in Services)
                    {
                        string name = service.Split(':')[1];
                        string value = Setting(Path.Combine(temp, name, name + ".exe.config"), "configuration/appSettings/add", "key='ConnectionString' and @value", "value");
                        Assert.Equal(name == "DataProcessService" ? "Provider=SQLOLEDB.1;" + Good : Good, Cryptography.Decrypt(value));
                    }
                    Assert.Equal("Changed", File.ReadAllText(Path.Combine(temp, "DataProcessService", "DataProcess.txt")));
                    WaitFor(site, "/Index.aspx");
                    site.Login("admin", "admin123");
                    Assert.EndsWith("/Masters/MasterLandingPage.aspx", site.LastUrl);
                }
                finally
                {
                    File.WriteAllBytes(webConfig, original);
                    foreach (string service in Services)
                    {
                        File.Delete(Path.Combine(web, service.Split(':')[0], "DatabaseConfigurationTest.txt"));
                    }
                    if (Directory.Exists(temp))
                    {
                        Directory.Delete(temp, true);
                    }
                    Thread.Sleep(3000);
                    WaitFor(site, "/Index.aspx");
                }
            }
        }
    }
}
