/*
 * Drives the WebDAV service lifecycle. An optional background thread waits for the network, then
 * LoadConfig copies settings from the ConfigManager singleton into the static Constants and
 * registers users and directories, and StartServer runs WebDavServer and blocks until it shuts
 * down. LoadConfig must run before StartServer, because the Kestrel listener reads Constants when
 * the host is built. Stop shuts the server down and aborts the background thread. Two helpers look
 * up a local IPv4 address: one through DNS, the other through network interfaces that have a
 * gateway.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Net.NetworkInformation;
using ConfigUtil;

namespace ZalriTec
{

    public class ServiceMain
    {
        readonly LogWriter Log;
        /// <summary>
        /// Read once from the executing assembly's file version when the type is initialised, and
        /// shown in startup log lines.
        /// </summary>
        public static readonly string VERSION = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        Thread InThread1;
        /// <summary>
        /// Loop condition for serviceRun1; Stop clears it.
        /// </summary>
        bool InThread1_Alive;
        readonly string productName;
        readonly string className;

        private Server.WebDavServer _webDavServer;

        public ServiceMain()
        {
            Log = new LogWriter();
            productName = Application.ProductName;
            className = GetType().Name;
        }


        public void Start()
        {
            InThread1_Alive = true;
            // A background thread, so it does not keep the process alive on its own.
            InThread1 = new Thread(serviceRun1) { IsBackground = true };
            InThread1.Start();
        }

        /// <summary>
        /// Polls network availability once per second and stops waiting when the network is up,
        /// when the count runs out or when Stop clears the flag; whichever way the loop ends, it
        /// goes on to LoadConfig and StartServer.
        /// </summary>
        void serviceRun1()
        {
            Log.Log(String.Format("[{0}] Start Server (v{1})", productName, VERSION));
            int count = 0;
            while (InThread1_Alive)
            {
                count++;
                Log.Log(string.Format("[{0}] {1}.{2}() - IsNetworkAvailable() Check Count : {3}", productName, className, MethodInfo.GetCurrentMethod().Name, count));
                // Example: on the 121st pass count is 121, so the loop ends without checking
                // again, after 120 checks and at most 120 one-second sleeps.
                if (count > 120)
                {
                    break;
                }
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - GetIsNetworkAvailable() Check OK", productName, className, MethodInfo.GetCurrentMethod().Name));
                    break;
                }
                else
                {
                    Thread.Sleep(1000);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }

            if (!LoadConfig())
            {
                Log.Log(String.Format("[{0}] Start Server (v{1}) Fail - LoadConfig Returned Error", productName, VERSION));
                return;
            }
            StartServer();
        }


        /// <summary>
        /// Returns false only if reading the config or registering users and directories throws,
        /// and logs the exception; any Constants already changed before the failure stay changed.
        /// </summary>
        public bool LoadConfig()
        {
            bool returnVal = true;
            ConfigBean config = null;

            Log.Log(string.Format("[{0}] {1}.{2}() - LoadConfig Start ", productName, className, MethodInfo.GetCurrentMethod().Name));
            try
            {
                config = ConfigManager.Instance.getConfig();
                Constants.SERVER_CONF_HOST_IP_ADDR = config.webDavServer.hostIpAddress;
                try
                {
                    // A missing or non-numeric port falls back to 443; for example, "abc" gives
                    // 443.
                    Constants.SERVER_CONF_PORT = int.Parse(config.webDavServer.port);
                }
                catch (Exception)
                {
                    Constants.SERVER_CONF_PORT = 443;
                }

                Constants.USE_SSL = (config.webDavServer.isUseSSL());
                // The certificate is a fixed file name in the application's startup folder and is
                // not taken from configuration.
                Constants.SERVER_CERT_PATH = Application.StartupPath + "\\sytebex.pfx";
                Constants.SERVER_CERT_PW = "<CERTIFICATE_PASSWORD>";

                foreach(ConfigBean.ConfigUserBean user in config.users)
                {
                    UserManager.Instance.addUser(user.id, user.pw, user.dirid);
                }

                foreach (ConfigBean.ConfigDirBean dir in config.dirs)
                {
                    DirManager.Instance.addDir(dir.id, dir.path, dir.isUseUserHome());
                }

                Log.Log(string.Format("[{0}] ========== WEB DAV CONFIG ==========", productName));
                Log.Log(string.Format("[{0}] = SERVER_CONF_HOST_IP_ADDR : {1}", productName, Constants.SERVER_CONF_HOST_IP_ADDR));
                Log.Log(string.Format("[{0}] = SERVER_CONF_PORT : {1}", productName, Constants.SERVER_CONF_PORT));
                Log.Log(string.Format("[{0}] = USE_SSL : {1}", productName, Constants.USE_SSL));
                // The certificate password is not logged.
                Log.Log(string.Format("[{0}] = SERVER_CERT_PATH : {1}", productName, Constants.SERVER_CERT_PATH));
            }
            catch (Exception Ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - LoadConfig Fail - {3} ", productName, className, MethodInfo.GetCurrentMethod().Name, Ex.ToString()));
                returnVal = false;
            }
            return returnVal;
        }


        public void StartServer()
        {
            try
            {
                _webDavServer = new Server.WebDavServer();
                _webDavServer.start();
            }
            catch (Exception ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - StartServer() Fail - {3} ", productName, className, MethodInfo.GetCurrentMethod().Name, ex.ToString()));
                // start rethrows its failures, so a failed start is logged here and the host is
                // stopped and disposed instead of the exception propagating.
                _webDavServer.stop();
            }
        }


        /// <summary>
        /// Stops the server first, then clears the loop flag and aborts the background thread.
        /// </summary>
        public void Stop()
        {
            if(_webDavServer != null)
                _webDavServer.stop();

            if (InThread1 != null)
            {
                InThread1_Alive = false;
                InThread1.Abort();
            }
        }

        

        /// <summary>
        /// Returns the first IPv4 address that DNS resolves for this machine's host name, or an
        /// empty string if there is none.
        /// </summary>
        static string GetHostIP()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            string RStr = string.Empty;

            for (int i = 0; i < host.AddressList.Length; i++)
            {
                if (host.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    RStr = host.AddressList[i].ToString();
                    break;
                }
            }

            return RStr;
        }


        public string GetPhysicalIPAdress()
        {
            try
            {
                NetworkInterface[] netInterFaceList = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface netInterFaceListItem in netInterFaceList)
                {
                    GatewayIPAddressInformationCollection gipace = netInterFaceListItem.GetIPProperties().GatewayAddresses;
                    if (gipace.Count > 0)
                    {
                        foreach (GatewayIPAddressInformation gi in gipace)
                        {
                            if (!gi.Equals(null) && !(gi.Address.ToString().Equals("0.0.0.0")))
                            {
                                if (netInterFaceListItem.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                                    netInterFaceListItem.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                                {
                                    IPInterfaceProperties IPProper = netInterFaceListItem.GetIPProperties();
                                    foreach (UnicastIPAddressInformation addr in IPProper.UnicastAddresses)
                                    {
                                        if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                        {
                                            return addr.Address.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", productName, className, MethodInfo.GetCurrentMethod().Name, ex.ToString()));
                return string.Empty;
            }

            return string.Empty;
        }

    }
}
