/*
 * Registers the application with Windows at install time and undoes that at uninstall time,
 * through the installer hooks that setup tooling calls. After install, it creates two Start menu
 * shortcuts, replaces the inbound firewall rules for the two daemon executables, and starts the
 * main application if it is not already running. Before uninstall, it removes those firewall
 * rules, stops the related processes and deletes the Logs folder, the Start menu folder and the
 * daemon executables. Every path is built from the folder holding this installer assembly. All
 * external commands go through netsh.exe or signtool.exe, and each call waits for that process to
 * exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using WshShell = IWshRuntimeLibrary.WshShellClass;
using IWshShortcut = IWshRuntimeLibrary.IWshShortcut;
using IWshRuntimeLibrary;

namespace Install {
    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil or a setup project's custom
    /// actions find this class and run its hooks.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer {

        /// <summary>
        /// Used as the firewall rule name; on Windows 6.0 and later, removal matches a rule by this
        /// name together with the program path.
        /// </summary>
        private const string ftpProductName = "SYTEBEX FTP Server";
        private const string webDavProductName = "SYTEBEX WebDav Server";
        private const string appName = "SYTEBEX Scan Receiver";
        /// <summary>
        /// Started after install and killed on uninstall; process lookups use this name without
        /// ".exe".
        /// </summary>
        private const string exeFileApp = "DaldaVio.exe";
        private const string exeFileFTPServer = "SYTEBEXFtpServer.exe";
        private const string exeFileFTPServerDaemon = "SYTEBEXFtpServerDaemon.exe";
        private const string exeFileWebDavServer = "ZalriTec.exe";
        private const string exeFileWebDavServerDaemon = "ZalriTecDaemon.exe";
        private const string exeFileSYTEBEXScanSvc = "SYTEBEXScanReceiverSvc.exe";
        private const string exeFileUninstall = "Uninstall.exe";
        /// <summary>
        /// Shortcut files are saved under the Start menu folder named by appName.
        /// </summary>
        private const string lnkFileApp = "DaldaVio.lnk";
        private const string lnkFileUninstall = "Uninstall.lnk";
        private const string icoFileApp = "scanner.ico";
        private const string icoFileUninstall = "scanner_delete.ico";
        private const string description1 = "SYTEBEX Scan Receiver 설정";
        private const string description2 = "SYTEBEX Scan Receiver 제거";

        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public Installer1()
            : base() {
            InitializeComponent();
        }

        protected override void OnAfterInstall(IDictionary savedState) {
            base.OnAfterInstall(savedState);

            // Install root is the directory of this assembly, so every executable, icon and daemon
            // is expected beside it.
            string rootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Thread.Sleep(1000);
            CreateShortCut(rootPath, lnkFileApp, exeFileApp, icoFileApp, description1);
            CreateShortCut(rootPath, lnkFileUninstall, exeFileUninstall, icoFileUninstall, description2);
            
            string exeFullpathFTPServerDaemon = Path.Combine(rootPath, exeFileFTPServerDaemon);
            long time = DateTime.Now.Ticks;
            while (true) {
                // Ticks are 100 ns units, so dividing by TicksPerMillisecond gives milliseconds: the
                // loop keeps deleting for about 2000 ms (20,000,000 ticks) before it stops.
                if ((DateTime.Now.Ticks - time) / (float)TimeSpan.TicksPerMillisecond > 2000.0f) { break; }
                // The return value is ignored; removal repeats until the time window closes, so
                // any earlier rule for this program and name is removed before the single add
                // below.
                SetFirewall(exeFullpathFTPServerDaemon, ftpProductName, false);
            }
            // Added only after the removal loop, so one allow rule remains for this daemon.
            SetFirewall(exeFullpathFTPServerDaemon, ftpProductName, true);

            string exeFullpathWebDavServerDaemon = Path.Combine(rootPath, exeFileWebDavServerDaemon);
            time = DateTime.Now.Ticks;
            while (true) {
                if ((DateTime.Now.Ticks - time) / (float)TimeSpan.TicksPerMillisecond > 2000.0f) { break; }
                SetFirewall(exeFullpathWebDavServerDaemon, webDavProductName, false);
            }
            SetFirewall(exeFullpathWebDavServerDaemon, webDavProductName, true);

            // No WorkingDirectory is set on the started process, so the application inherits
            // rootPath as its working directory.
            Directory.SetCurrentDirectory(rootPath);
            // Prevents a second instance when the application is already running in any session.
            if (!isRunedProcess(Path.GetFileNameWithoutExtension(exeFileApp))) {
                Process.Start(Path.Combine(rootPath, exeFileApp));
            }
        }

        /// <summary>
        /// GetProcessesByName matches names without extension, so "DaldaVio" finds DaldaVio.exe; an
        /// empty result means not running.
        /// </summary>
        private bool isRunedProcess(string pName) {
            Process[] procs = Process.GetProcessesByName(pName);
            if (procs == null || procs.Length == 0) { return false; }
            return true;
        }

        /// <summary>
        /// Firewall rules are removed first, then processes are killed, and only then are folders
        /// and executables deleted; the base hook runs last.
        /// </summary>
        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState) {
            string rootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            
            // firewall reset
            string exeFullpathFTPServerDaemon = Path.Combine(rootPath, exeFileFTPServerDaemon);
            string exeFullpathWebDavServerDaemon = Path.Combine(rootPath, exeFileWebDavServerDaemon);
            SetFirewall(exeFullpathFTPServerDaemon, ftpProductName, false);
            SetFirewall(exeFullpathWebDavServerDaemon, webDavProductName, false);

            // process kill
            killProcessByName(Path.GetFileNameWithoutExtension(exeFileFTPServer));
            killProcessByName(Path.GetFileNameWithoutExtension(exeFileFTPServerDaemon));
            killProcessByName(Path.GetFileNameWithoutExtension(exeFileWebDavServer));
            killProcessByName(Path.GetFileNameWithoutExtension(exeFileWebDavServerDaemon));
            killProcessByName(Path.GetFileNameWithoutExtension(exeFileSYTEBEXScanSvc));
            killProcessByName(Path.GetFileNameWithoutExtension(exeFileApp));
            
            // 로그 폴더 삭제
            if(Directory.Exists(rootPath + "\\Logs")) { Directory.Delete(rootPath + "\\Logs", true); }

            // start menu remove
            string startmenuPath = System.Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            startmenuPath = Path.Combine(startmenuPath, appName);
            if (Directory.Exists(startmenuPath)) {
                Directory.Delete(startmenuPath, true);
            }

            // target application file delete.
            if (File.Exists(Path.Combine(rootPath,exeFileFTPServerDaemon))) { File.Delete(Path.Combine(rootPath, exeFileFTPServerDaemon)); }
            if (File.Exists(Path.Combine(rootPath,exeFileWebDavServerDaemon))) { File.Delete(Path.Combine(rootPath, exeFileWebDavServerDaemon)); }

            base.OnBeforeUninstall(savedState);
        }

        /// <summary>
        /// Runs signtool from rootPath\CodeSign against rootPath\appName with cert.pfx and a
        /// timestamp server. It returns false only if starting or waiting throws; signtool's exit
        /// code is not checked, so a failed signing still returns true.
        /// </summary>
        public bool SetCodeSign(string rootPath, string appName) {
            string certPath = Path.Combine(rootPath, "CodeSign");
            string codeSignTargetFullpath = Path.Combine(rootPath, appName);
            string signToolPath = Path.Combine(certPath, "signtool.exe");
            string codeSignCmdString = string.Format(@"sign /f ""{0}\cert.pfx"" /p ""<PFX_PASSWORD>"" /t ""{1}"" ""{2}""", certPath, "http://timestamp.comodoca.com/authenticode", codeSignTargetFullpath);
            try {
                using (Process process = new Process { EnableRaisingEvents = false, StartInfo = new ProcessStartInfo { CreateNoWindow = true, FileName = signToolPath, Arguments = codeSignCmdString, UseShellExecute = false, Verb = "runas" } }) {
                    process.StartInfo.Verb = "runas";
                    process.Start();
                    process.WaitForExit();
                    process.Close();

                }
            } catch (Exception) { return false; }
            return true;
        }

        /// <summary>
        /// Creates the appName folder under the Start menu outside the try block, so errors there
        /// propagate to the caller. The shortcut is then written with WSH. For example,
        /// DaldaVio.lnk is saved in that folder and targets rootPath\DaldaVio.exe with
        /// rootPath\scanner.ico as its icon.
        /// </summary>
        public bool CreateShortCut(string rootPath, string lnkName, string exeFile, string icoFile, string description) {
            string startmenuPath = System.Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            startmenuPath = Path.Combine(startmenuPath, appName);
            if (!Directory.Exists(startmenuPath)) {
                Directory.CreateDirectory(startmenuPath);
            }
            try {
                WshShell shell = new WshShell();
                IWshShortcut shortCut;
                shortCut = (IWshShortcut)shell.CreateShortcut(Path.Combine(startmenuPath, lnkName));
                shortCut.TargetPath = Path.Combine(rootPath, exeFile);
                shortCut.IconLocation = Path.Combine(rootPath, icoFile);
                shortCut.Description = description;
                shortCut.Save();
                return true;
            } catch (Exception) { return false; }
        }

        /// <summary>
        /// Picks the netsh syntax by OS major version: 6 and later uses advfirewall rules, while
        /// older versions use the allowedprogram list. {0} is replaced by the path and {1} by the
        /// name. For example, enable=true on version 10 runs a command that adds an inbound allow
        /// rule named after the product for that program. It returns false only on an exception,
        /// because netsh's exit code is ignored.
        /// </summary>
        public bool SetFirewall(string fullpath, string name, bool enable) {
            string xp_cmd = string.Empty;
            string vista_cmd = string.Empty;
            if (enable) {
                xp_cmd = @"firewall add allowedprogram ""{0}"" ""{1}"" ENABLE";
                vista_cmd = @"advfirewall firewall add rule name=""{1}"" dir=in action=allow program=""{0}"" enable=yes";
            } else {
                xp_cmd = @"firewall delete allowedprogram ""{0}""";
                vista_cmd = @"advfirewall firewall delete rule name=""{1}"" program=""{0}""";
            }
            try {
                string cmd = xp_cmd;
                if (System.Environment.OSVersion.Version.Major >= 6) {
                    cmd = vista_cmd;
                }
                string firewallCmdString = string.Format(cmd, fullpath, name);
                // Waiting for exit makes each call finish before the next one starts, which the
                // timed loops in OnAfterInstall rely on.
                using (Process process = new Process { EnableRaisingEvents = false, StartInfo = new ProcessStartInfo { CreateNoWindow = true, FileName = "netsh.exe", Arguments = firewallCmdString, UseShellExecute = false } }) {
                    process.Start();
                    process.WaitForExit();
                    process.Close();
                }
            } catch (Exception) { return false; }
            return true;
        }


        // 프로세스 종료.
        private void killProcessByName(string pName) {
            Process[] proces = Process.GetProcessesByName(pName);
            if (proces == null || proces.Length == 0) { return; }
            foreach (Process p in proces) {
                try { p.Kill(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Standard designer disposal of the components container, followed by the base installer's
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
    }
}
