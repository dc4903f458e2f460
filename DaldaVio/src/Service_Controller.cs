using System;
using System.Diagnostics;
using System.Threading;

namespace DaldaVio
{
    /// <summary>
    /// Controls a Windows service with sc.exe, as MainForm drives the firewall with netsh.exe:
    /// creates it from servicePath when it does not exist yet, starts and stops it and waits until
    /// the service manager reports it RUNNING or STOPPED.
    /// </summary>
    class Service_Controller
    {
        // How long a start or stop may take before it counts as failed.
        const int WaitMilliseconds = 30000;

        readonly string serviceName;
        readonly string servicePath;
        readonly string className;

        public LogWriter LogSet;

        public Service_Controller(string serviceName, string servicePath)
        {
            this.serviceName = serviceName;
            this.servicePath = servicePath;
            className = GetType().Name;
        }

        public bool IsServiceStarted()
        {
            return Query().Contains("RUNNING");
        }

        public bool startService()
        {
            // 1060: the service is not installed yet.
            if (Query().Contains("1060"))
            {
                string created = RunSc(string.Format("create \"{0}\" binPath= \"{1}\" start= auto", serviceName, servicePath));
                if (!created.Contains("SUCCESS"))
                {
                    Log("create", created);
                    return false;
                }
            }

            string started = RunSc("start \"" + serviceName + "\"");
            if (WaitForState("RUNNING"))
                return true;

            Log("start", started);
            return false;
        }

        public bool stopService()
        {
            string stopped = RunSc("stop \"" + serviceName + "\"");
            if (WaitForState("STOPPED"))
                return true;

            Log("stop", stopped);
            return false;
        }

        private bool WaitForState(string state)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Query().Contains(state))
            {
                if (watch.ElapsedMilliseconds > WaitMilliseconds)
                    return false;
                Thread.Sleep(250);
            }
            return true;
        }

        // What sc.exe says of the service: its STATE line, or error 1060 when it is not installed.
        private string Query()
        {
            return RunSc("query \"" + serviceName + "\"");
        }

        /// <summary>
        /// Runs sc.exe and returns what it printed; a failure to run it is logged and gives empty.
        /// </summary>
        private string RunSc(string arguments)
        {
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.CreateNoWindow = true;
                processStartInfo.FileName = "sc.exe";
                processStartInfo.Arguments = arguments;
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;

                using (Process p = new Process())
                {
                    p.StartInfo = processStartInfo;
                    p.Start();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return output;
                }
            }
            catch (Exception ex)
            {
                Log(arguments, ex.ToString());
                return string.Empty;
            }
        }

        private void Log(string action, string detail)
        {
            if (LogSet != null)
                LogSet.Log(string.Format("[{0}] {1} - sc.exe {2} Fail : {3}", serviceName, className, action, detail.Trim()));
        }
    }
}
