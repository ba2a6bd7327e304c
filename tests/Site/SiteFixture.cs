/*
 * Builds the test site once for the "Site" collection. It first stops anything left from an
 * earlier run while the old pid file and run folder still exist, and then wipes the folder. Next
 * it copies the site together with the session module assembly, rewrites Web.config, starts the
 * SMTP sink and then start.sh. The env string is built once and shared by the start and Stop
 * commands, so both address the same instance. Db.ConnectionString is set only after start.sh
 * succeeds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Xunit;

namespace Tests.Site
{
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// Serves a copy of GUI/src (with the test-only session module registered in its Web.config) through
    /// start.sh on a fresh test database made from the schema script, and runs a local SMTP sink. Ports and the state
    /// folder (default tests/bin/run) come from TEST_PORT, TEST_DB_PORT, TEST_FCGI_PORT, TEST_SMTP_PORT, TEST_RUN; TEST_KEEP=1 leaves it running.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Setting falls back to the default when the variable is unset or not an integer, so
        /// TEST_PORT=abc gives 18081.
        /// </summary>
        public static readonly int Port = Setting("TEST_PORT", 18081), DbPort = Setting("TEST_DB_PORT", 13308),
            FcgiPort = Setting("TEST_FCGI_PORT", 19001), SmtpPort = Setting("TEST_SMTP_PORT", 12525);
        public const string DbName = "ProjectManagementTest", SeedUser = "admin";
        static readonly string root = FindRoot();
        public static readonly string Run = Environment.GetEnvironmentVariable("TEST_RUN") ?? Path.Combine(root, "tests", "bin", "run");
        public static string MailLog => Path.Combine(Run, "mail.log");
        readonly string env;

        public SiteFixture()
        {
            string site = Path.Combine(Run, "site");
            // These are shell variable assignments placed before the start.sh command line in both
            // starting and stopping.
            env = $"PORT={Port} DB_PORT={DbPort} FCGI_PORT={FcgiPort} DB_NAME={DbName} RUN='{Run}' SITE='{site}' SKIP_BUILD=1";
            Stop();
            if (Directory.Exists(Run))
                Directory.Delete(Run, true);
            Directory.CreateDirectory(Run);
            // SessionModule.dll is copied from the test output folder into the site's bin, so the
            // "SessionModule" assembly named in WriteConfig can be loaded.
            Shell($"cp -a '{root}/GUI/src' '{site}' && cp '{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SessionModule.dll")}' '{site}/bin/'");
            WriteConfig(Path.Combine(site, "Web.config"));
            // The sink runs in the background with unbuffered output, so mails reach the log
            // MailArrived reads; its pid is saved for Stop.
            Shell($"/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:{SmtpPort} > '{MailLog}' 2>&1 & echo $! > '{Run}/smtp.pid'");
            try
            {
                // If start.sh fails, the SMTP sink and any partial start are stopped before
                // rethrowing. Dispose cannot do this, because the constructor never completed.
                Shell($"{env} bash '{root}/start.sh' > '{Run}/start.log' 2>&1");
            }
            catch
            {
                Stop();
                throw;
            }
            Db.ConnectionString = $"Server=127.0.0.1;Port={DbPort};Database={DbName};Uid=pm;Pwd=pm;SslMode=None";
        }

        public void Dispose()
        {
            // With TEST_KEEP=1 the site, database and sink stay up after the tests.
            if (Environment.GetEnvironmentVariable("TEST_KEEP") != "1")
                Stop();
        }

        static int Setting(string name, int value)
        {
            return int.TryParse(Environment.GetEnvironmentVariable(name), out int set) ? set : value;
        }

        void Stop()
        {
            // Each step is guarded, and the command ends with true, so Stop does not throw when
            // nothing is running or the run folder is absent.
            Shell($"[ -f '{Run}/smtp.pid' ] && kill $(cat '{Run}/smtp.pid') 2>/dev/null; rm -f '{Run}/smtp.pid'; " +
                  $"[ -d '{Run}' ] && {env} bash '{root}/start.sh' stop; true");
        }

        /// <summary>The site's Web.config with the session module registered and the settings on the test services.</summary>
        static void WriteConfig(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            // Element creates system.web and httpModules when they are missing, so the module can
            // always be added.
            XmlElement web = Element(doc.DocumentElement, "system.web"), modules = Element(web, "httpModules");
            XmlElement add = doc.CreateElement("add");
            add.SetAttribute("name", "TestSession");
            add.SetAttribute("type", "Tests.SessionModule.TestSessionModule, SessionModule");
            modules.AppendChild(add);
            // TestUser is the user the session module logs in when a request carries no TestUser
            // cookie.
            SetSetting(doc, "TestUser", SeedUser);
            SetSetting(doc, "mailServer", "127.0.0.1");
            SetSetting(doc, "mailPort", SmtpPort.ToString());
            foreach (XmlElement cs in doc.SelectNodes("/configuration/connectionStrings/add|/configuration/appSettings/add[@key='connectionStringSql']"))
            {
                string attribute = cs.HasAttribute("connectionString") ? "connectionString" : "value";
                // For example, "Server=x;Database=pm;Port=3306" becomes
                // "Server=x;Database=ProjectManagementTest;Port=13308"; a string without a port
                // gets none added.
                string value = Regex.Replace(cs.GetAttribute(attribute), @"(?i)\b(database|initial catalog)=[^;""&]*", "$1=" + DbName);
                cs.SetAttribute(attribute, Regex.Replace(value, @"(?i)\bport=\d+", "Port=" + DbPort));
            }
            doc.Save(path);
        }

        static void SetSetting(XmlDocument doc, string key, string value)
        {
            XmlElement settings = Element(doc.DocumentElement, "appSettings");
            var add = (XmlElement)settings.SelectSingleNode($"add[@key='{key}']");
            if (add == null)
            {
                add = doc.CreateElement("add");
                add.SetAttribute("key", key);
                settings.AppendChild(add);
            }
            add.SetAttribute("value", value);
        }

        static XmlElement Element(XmlElement parent, string name)
        {
            // Returns the first child element with that name, or appends a new empty one.
            return (XmlElement)parent.SelectSingleNode(name) ?? (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        static void Shell(string command)
        {
            // The command is written to bash's standard input, and closing that input ends the
            // script.
            using (Process p = Process.Start(new ProcessStartInfo("bash") { UseShellExecute = false, RedirectStandardInput = true }))
            {
                p.StandardInput.Write(command);
                p.StandardInput.Close();
                p.WaitForExit();
                // The message names start.log for every failing command, not only start.sh.
                if (p.ExitCode != 0)
                    throw new Exception($"'{command}' exited with {p.ExitCode}; see {Run}/start.log");
            }
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // TrimEnd('/') makes GetDirectoryName move up to the parent of a folder path that ends
            // in a slash.
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>Waits until the SMTP sink (its log: the fixture's unless given) has logged a mail containing the text.</summary>
        public static bool MailArrived(string text, string log = null)
        {
            log = log ?? MailLog;
            // Up to 120 checks with 500 ms between them, about one minute in total. The sleep in
            // the loop's iterator runs after every failed check, including the last.
            for (int i = 0; i < 120; i++, Thread.Sleep(500))
                if (File.Exists(log) && File.ReadAllText(log).Contains(text))
                    return true;
            return false;
        }
    }
}
