/*
 * Hooks into install and uninstall for DaldaVio. After install it saves the assembly's folder in
 * the RootPath setting, uses a MainForm instance to call SetFirewall for
 * SYTEBEXScanReceiverSvc.exe, and starts DaldaVio.exe from that folder. Before uninstall it calls
 * SetFirewall with false for the same executable and kills matching processes, then runs the base
 * uninstall. OnBeforeUninstall builds its path from the RootPath that OnAfterInstall saved. The
 * static WriteRegistry and DeleteRegistry helpers create and remove a SYTEBEX key under HKLM,
 * returning false instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Win32;

namespace DaldaVio
{
    /// <summary>
    /// RunInstaller(true) lets installer tools find and run this class during setup.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : Installer
    {
        private IContainer components = null;

        public Installer1()
        {
            InitializeComponent();
        }

        //설치 끝난 직후.
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            //경로 받아오기.(파일명과 확장명 없이)
            string filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            DaldaVio.Properties.Settings.Default.RootPath = filePath;
            // Save persists RootPath, so OnBeforeUninstall and later runs can rebuild the
            // executable paths.
            DaldaVio.Properties.Settings.Default.Save();

            string appPath = DaldaVio.Properties.Settings.Default.RootPath + "\\DaldaVio.exe";
            string svcPath = DaldaVio.Properties.Settings.Default.RootPath + "\\SYTEBEXScanReceiverSvc.exe";

            using (MainForm _service = new MainForm())
            {
                // Calls SetFirewall with false over and over, with no pause, until more than 2000
                // ms have passed. For example, 25,000,000 elapsed ticks divided by 10,000 ticks
                // per millisecond is 2500 ms, which ends the loop. One call with true follows.
                long starTick = DateTime.Now.Ticks;
                while (true)
                {
                    if ((DateTime.Now.Ticks - starTick) / (double)TimeSpan.TicksPerMillisecond > 2000)
                        break;

                    _service.SetFirewall(svcPath, "SYTEBEXScanReceiverSvc", false);
                }

                _service.SetFirewall(svcPath, "SYTEBEXScanReceiverSvc", true);

                _service.Close();
            }

            //경로 잡아주기.
            Directory.SetCurrentDirectory(filePath);
            //파일 실행시키기.
            Process.Start(appPath);
        }

        //삭제 직전.
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            using (MainForm _service = new MainForm())
            {
                string svcPath = DaldaVio.Properties.Settings.Default.RootPath + "\\SYTEBEXScanReceiverSvc.exe";
                _service.SetFirewall(svcPath, "SYTEBEXScanReceiverSvc", false);
                _service.Close();
            }

            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                // Every running process whose name starts with DaldaVio is killed before
                // base.OnBeforeUninstall runs.
                if (process.ProcessName.StartsWith("DaldaVio"))
                {
                    process.Kill();
                }
            }

            base.OnBeforeUninstall(savedState);
        }

        public static bool WriteRegistry(string name, string dirPath, string appPath, string svcPath)
        {
            try
            {
                string add = string.Empty;

                if (Directory.Exists("C:\\Windows\\SysWOW64"))
                    add = "\\Wow6432Node";

                // If the SysWOW64 folder exists, the key goes under
                // SOFTWARE\Wow6432Node\SYTEBEX\name. CreateSubKey opens the key if it is already
                // there.
                using (RegistryKey registryKey = Registry.LocalMachine.CreateSubKey($"SOFTWARE{add}\\SYTEBEX\\{name}", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // Version is taken from the file version of the running assembly, not from a
                    // parameter.
                    registryKey.SetValue("Version", FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion, RegistryValueKind.String);
                    registryKey.SetValue("ProgramName", name, RegistryValueKind.String);
                    registryKey.SetValue("DirectoryPath", dirPath, RegistryValueKind.String);
                    registryKey.SetValue("ApplicationPath", appPath, RegistryValueKind.String);
                    registryKey.SetValue("ServicePath", svcPath, RegistryValueKind.String);
                }
                return true;
            }
            catch
            {
                // Any exception, such as lacking write access to HKLM, gives false.
                return false;
            }
        }

        public static bool DeleteRegistry(string name)
        {
            try
            {
                // The same key that WriteRegistry made, below Wow6432Node on 64-bit Windows.
                string add = Directory.Exists("C:\\Windows\\SysWOW64") ? "\\Wow6432Node" : string.Empty;
                // DeleteSubKey throws if the key is missing or has child keys, and the catch turns
                // that into false.
                Registry.LocalMachine.DeleteSubKey($"SOFTWARE{add}\\SYTEBEX\\{name}");
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the container that InitializeComponent created.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
