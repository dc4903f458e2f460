/*
 * Runs the install and uninstall hooks of both installer classes by reflection and checks what
 * they leave behind. This covers firewall rules written by the netsh stub into the NETSH_RULES
 * file, shortcut files under the start menu folder, the program's registry key, and the signtool
 * command line logged by a stub. The constructor empties the rules file and moves the working
 * folder to the assembly folder. Dispose kills any DaldaVio.exe it finds by scanning /proc command
 * lines, then restores the working folder.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The installer classes as the installer host calls them, with stubs/bin's netsh.exe keeping
    /// the firewall rules in a file.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// One shared rules file for every test; the constructor deletes it, so each test starts
        /// with no rules.
        /// </summary>
        static readonly string Rules = Path.Combine(Path.GetTempPath(), "sytebex-netsh-tests");
        /// <summary>
        /// Root is the folder holding the test assemblies and serves as the install folder in every
        /// expected path.
        /// </summary>
        static readonly string Root = Path.GetDirectoryName(typeof(Install.Installer1).Assembly.Location);
        readonly string workingFolder = Directory.GetCurrentDirectory();

        public InstallerTests()
        {
            Environment.SetEnvironmentVariable("NETSH_RULES", Rules);
            File.Delete(Rules);
            // The start menu folder is empty on Linux, so the shortcuts go below the working folder.
            Directory.SetCurrentDirectory(Root);
        }

        public void Dispose()
        {
            // The installers start the app; it is not part of these tests.
            foreach (string proc in Directory.GetDirectories("/proc"))
            {
                try
                {
                    // Entries of /proc that are not processes, or processes that end meanwhile,
                    // throw here and are skipped by the empty catch.
                    if (File.ReadAllText(Path.Combine(proc, "cmdline")).Contains("DaldaVio.exe"))
                        Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill();
                }
                catch (Exception) { }
            }
            Directory.SetCurrentDirectory(workingFolder);
        }

        // Mono's installutil calls the installer's hooks itself, one after the other.
        static void Run(Installer installer, params string[] hooks)
        {
            // The hooks are protected, so they are found with NonPublic and Instance flags. Each
            // call gets a new empty Hashtable as its saved state, and the hooks run in the order
            // given.
            foreach (string hook in hooks)
                installer.GetType().GetMethod(hook, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(installer, new object[] { new Hashtable() });
        }

        static string[] RulesNow()
        {
            // A missing rules file counts as no rules, so checks after uninstall can compare
            // against an empty array.
            return File.Exists(Rules) ? File.ReadAllLines(Rules) : new string[0];
        }

        [Fact]
        public void Install_OneRulePerDaemonAndShortcuts_UninstallRemovesThemWithLogsAndDaemons()
        {
            var installer = new Install.Installer1();
            string menu = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "SYTEBEX Scan Receiver");

            Run(installer, "OnBeforeInstall", "OnAfterInstall");

            // There is one tab-separated line per daemon, rule name then executable path, in this
            // order.
            Assert.Equal(new[] { "SYTEBEX FTP Server\t" + Path.Combine(Root, "SYTEBEXFtpServerDaemon.exe"), "SYTEBEX WebDav Server\t" + Path.Combine(Root, "ZalriTecDaemon.exe") }, RulesNow());
            // The shortcut files are read as text lines, with TargetPath and IconLocation entries.
            Assert.Contains("TargetPath=" + Path.Combine(Root, "DaldaVio.exe"), File.ReadAllLines(Path.Combine(menu, "DaldaVio.lnk")));
            Assert.Contains("IconLocation=" + Path.Combine(Root, "scanner_delete.ico"), File.ReadAllLines(Path.Combine(menu, "Uninstall.lnk")));

            Directory.CreateDirectory(Path.Combine(Root, "Logs"));
            // A Logs folder and a daemon file are created so the test can see uninstall delete
            // them.
            File.WriteAllText(Path.Combine(Root, "ZalriTecDaemon.exe"), "");
            Run(installer, "OnBeforeUninstall", "OnAfterUninstall");

            Assert.Empty(RulesNow());
            Assert.False(Directory.Exists(menu));
            Assert.False(Directory.Exists(Path.Combine(Root, "Logs")));
            Assert.False(File.Exists(Path.Combine(Root, "ZalriTecDaemon.exe")));
        }

        [Fact]
        public void DaldaVioInstall_SavesRootPathAndTheServiceRule_UninstallRemovesTheRule()
        {
            var installer = new DaldaVio.Installer1();

            Run(installer, "OnBeforeInstall", "OnAfterInstall");

            Assert.Equal(Root, DaldaVio.Properties.Settings.Default.RootPath);
            // The expected service path joins Root and the file name with a literal backslash
            // rather than Path.Combine.
            Assert.Equal(new[] { "SYTEBEXScanReceiverSvc\t" + Root + "\\SYTEBEXScanReceiverSvc.exe" }, RulesNow());

            Run(installer, "OnBeforeUninstall", "OnAfterUninstall");
            Assert.Empty(RulesNow());
        }

        [Fact]
        public void WriteRegistry_ThenDeleteRegistry_RemovesTheKey()
        {
            const string key = @"SOFTWARE\SYTEBEX\SYTEBEX Scan Receiver";

            // WriteRegistry writes under HKLM at the key checked below; Version is filled in even
            // though no version is passed.
            Assert.True(DaldaVio.Installer1.WriteRegistry("SYTEBEX Scan Receiver", "/opt/scan", "/opt/scan/DaldaVio.exe", "/opt/scan/SYTEBEXScanReceiverSvc.exe"));
            using (RegistryKey written = Registry.LocalMachine.OpenSubKey(key))
            {
                Assert.Equal("SYTEBEX Scan Receiver", written.GetValue("ProgramName"));
                Assert.Equal("/opt/scan/SYTEBEXScanReceiverSvc.exe", written.GetValue("ServicePath"));
                Assert.NotNull(written.GetValue("Version"));
            }

            Assert.True(DaldaVio.Installer1.DeleteRegistry("SYTEBEX Scan Receiver"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
            // Deleting a key that is already gone returns false rather than throwing.
            Assert.False(DaldaVio.Installer1.DeleteRegistry("SYTEBEX Scan Receiver"));
        }

        [Fact]
        public void SetCodeSign_RunsTheInstallFoldersSigntool_FailsWithoutIt()
        {
            string log = Path.Combine(Path.GetTempPath(), "sytebex-signtool-tests");
            Environment.SetEnvironmentVariable("SIGNTOOL_LOG", log);
            File.Delete(log);

            Assert.True(new Install.Installer1().SetCodeSign(Root, "DaldaVio.exe"));
            // The logged command must match exactly, including the cert path, which joins Root's
            // CodeSign folder with a backslash.
            Assert.Equal("signtool sign /f " + Path.Combine(Root, "CodeSign") + "\\cert.pfx /p <PFX_PASSWORD> /t http://timestamp.comodoca.com/authenticode " + Path.Combine(Root, "DaldaVio.exe"), File.ReadAllText(log).Trim());
            // A root with no CodeSign folder and signtool under it makes SetCodeSign return false.
            Assert.False(new Install.Installer1().SetCodeSign(Path.Combine(Root, "missing"), "DaldaVio.exe"));
        }
    }
}
