/*
 * Hosts the WebDAV endpoint in ASP.NET Core Kestrel. start sets up a Serilog rolling-file logger,
 * then builds a host from the default builder plus Kestrel listen settings read from the static
 * Constants, with WebDavServerStartup as the request pipeline. start blocks its thread until the
 * host shuts down, and stop disposes the host.
 */
using System;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using System.Net;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using System.Security.Authentication;
using Serilog;

namespace ZalriTec.Server
{
    class WebDavServer
    {
        readonly LogWriter logWriter;
        readonly string productName;
        readonly string className;
        private IWebHost _server;
        /// <summary>
        /// Set only after _server.Start() returns; stop uses it to decide whether to request a
        /// shutdown before disposing.
        /// </summary>
        private bool isRun;

        public WebDavServer() {
            logWriter = new LogWriter();
            productName = "WebDavServer";
            className = GetType().Name;
        }


        public void start() {
            try
            {
                logWriter.Log(string.Format("[{0}] Run Server ... ", productName));

                // WEB DAV SERVER LOG
                Log.Logger = new LoggerConfiguration()
                            .MinimumLevel.Debug()
                            .Enrich.FromLogContext()
                            .WriteTo.RollingFile("./Logs/{Date}.log",
                                                 outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}")
                            .CreateLogger();

                _server = BuildWebDavHost();
                _server.Start();
                isRun = true;
                logWriter.Log(string.Format("[{0}] Run Server SUCCESS ", productName));
                // Blocks here until the host is shut down, so start does not return while the
                // server runs.
                _server.WaitForShutdown();
            }
            catch (Exception ex)
            {
                logWriter.Log(string.Format("[{0}][ERROR] Server Start Fail - {1}", productName, ex.ToString()));
                isRun = false;
                // Rethrows so that the caller, ServiceMain.StartServer, can log the failure and
                // call stop.
                throw ex;
            }
        }


        private static IWebHost BuildWebDavHost()
        {
            return BuildWebDavHost(builder => ConfigureHosting(builder));
        }


        private static IWebHostBuilder ConfigureHosting(IWebHostBuilder builder)
        {
            builder = builder.UseKestrel(opt =>
            {
                // Null removes Kestrel's request body size limit, so uploads of any size are
                // accepted.
                opt.Limits.MaxRequestBodySize = null;

                // With SSL, the listener on all IPv4 addresses at the configured port serves HTTPS
                // using the certificate file and password from Constants; otherwise it serves
                // plain HTTP on the same port.
                if (Constants.USE_SSL)
                {
                    opt.ConfigureHttpsDefaults(httpsOption => {
                        httpsOption.SslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
                    });

                    opt.Listen(IPAddress.Any, Constants.SERVER_CONF_PORT, listenOptions =>
                    {
                        listenOptions.UseHttps(Constants.SERVER_CERT_PATH, Constants.SERVER_CERT_PW);
                    });
                }
                else
                {
                    opt.Listen(IPAddress.Any, Constants.SERVER_CONF_PORT);
                }
            });

            return builder;
        }


        private static IWebHost BuildWebDavHost(Func<IWebHostBuilder, IWebHostBuilder> customConfig)
        {
            return customConfig(WebHost.CreateDefaultBuilder())
                .UseStartup<WebDavServerStartup>()
                .Build();
        }


        public void stop() {
            // Stop the WebHost
            if (_server != null)
            {
                // The finally block disposes the host even if stopping throws.
                try
                {
                    if (isRun)
                    {
                        // Requests shutdown, then blocks in WaitForShutdown until the host reports
                        // that it has shut down.
                        _server.StopAsync();
                        _server.WaitForShutdown();
                    }
                }
                finally
                {
                    // Stop the WebHost
                    _server.Dispose();
                    logWriter.Log(string.Format("[{0}] Server Stop", productName));
                }
            }
        }
    }
}
