/*
 * Starts the WebDAV service on a separate thread, which reads the shared configuration and builds
 * and runs the server only if WebDAV is enabled and its settings load.
 */
using System;
using System.Threading;

namespace ZalriTec
{
    class Program
    {
        static void Main(string[] args)
        {
            var Log = new LogWriter();

            // Only failures in creating or starting the thread are caught here; exceptions raised
            // inside WebDavStart are not.
            try
            {
                // Main returns right away, and the process stays alive because this thread is a
                // foreground thread running the blocking server.
                new Thread(WebDavStart).Start();
            }
            catch (Exception Ex)
            {
                Log.Log(Ex.ToString());
                throw;
            }
        }


        private static void WebDavStart()
        {
            var config = ConfigUtil.ConfigManager.Instance.getConfig();
            bool isUse = config.webDavServer.isUse();
            if (isUse)
            {
                var WebDavServer = new ServiceMain();
                if (WebDavServer.LoadConfig())
                    WebDavServer.StartServer();
            }
        }
    }
}
