/*
 * Runs the service installer's Install and then Commit against a throwaway folder tree: a site
 * folder holding web.config and the setup folder, and an install folder holding a copy of the
 * service's config. The site's connection string is written encrypted into web.config. After
 * installation, the test decrypts the ConnectionString app setting from the copied config and
 * checks that it is the site string behind a SQLOLEDB provider prefix, with exactly one closing
 * semicolon. It also checks that DataFilePath.txt in the setup folder names that config file.
 */
extern alias service;

using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using service::Cryptographys;
using service::TimecheckDataProcess;
using Xunit;

namespace Tests
{
    /// <summary>ProjectInstaller copies the site's connection into the service's config and writes DataFilePath.txt
    /// (with the context parameters that scripts/install-service.sh gives it in place of Mono's installutil).</summary>
    public class ServiceInstallTests
    {
        [Theory]
        [InlineData("Data Source=db.example;Initial Catalog=othercatalog;User ID=someone;pwd=secret;")]
        [InlineData("Data Source=db.example;Initial Catalog=othercatalog;User ID=someone;pwd=secret")] // no closing semicolon
        public void InstallCopiesTheSitesConnectionIntoTheServiceConfig(string site)
        {
            // A GUID in "N" format (32 hex digits, no hyphens) gives each run its own root, so
            // repeated or parallel runs never share files; the whole tree is removed in the
            // finally block.
            string root = Path.Combine(Path.GetTempPath(), "timecheck-install-" + Guid.NewGuid().ToString("N"));
            string setup = Path.Combine(root, "site", "TimecheckDataProcessSetup");
            string install = Path.Combine(root, "TimecheckDataProcess");
            Directory.CreateDirectory(setup);
            Directory.CreateDirectory(install);
            try
            {
                // web.config sits one level above the setup folder, next to where sourceDir
                // points; the encrypted value is what the installer has to decrypt and carry over.
                File.WriteAllText(Path.Combine(root, "site", "web.config"), "<configuration><connectionStrings><add name=\"DBConnection\" connectionString=\"" + Cryptography.Encrypt(site, "k") + "\" /></connectionStrings></configuration>");
                string config = Path.Combine(install, "TimeCheckDataProcessService.exe.config");
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TimeCheckDataProcessService.exe.config"), config);

                ProjectInstaller installer = new ProjectInstaller { Context = new InstallContext(null, new string[0]) };
                installer.Context.Parameters["INSTALLDIR"] = install;
                // sourceDir is given with a trailing directory separator.
                installer.Context.Parameters["sourceDir"] = setup + Path.DirectorySeparatorChar;
                Hashtable state = new Hashtable();
                installer.Install(state);
                try
                {
                    installer.Commit(state);
                }
                catch (PlatformNotSupportedException)
                {
                    // the folder rights (NTFS) step at the end of Commit: Windows only
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(config);
                string written = doc.SelectSingleNode("configuration/appSettings/add[@key='ConnectionString']").Attributes["value"].Value;
                // Both inline cases must produce the same string: TrimEnd removes the closing
                // semicolon if there is one, and exactly one is appended, so a site string with or
                // without it yields "Provider=SQLOLEDB.1;" plus the string plus a single ";".
                Assert.Equal("Provider=SQLOLEDB.1;" + site.TrimEnd(';') + ";", Cryptography.Decrypt(written));
                Assert.Equal(config, File.ReadAllText(Path.Combine(setup, "DataFilePath.txt")).Trim());
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
