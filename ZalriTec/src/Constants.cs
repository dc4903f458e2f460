/*
 * Process-wide mutable server settings: ServiceMain.LoadConfig overwrites them from configuration
 * and WebDavServer reads them while configuring Kestrel.
 */
namespace ZalriTec
{
    class Constants
    {
        public static string SERVER_CONF_HOST_IP_ADDR = "*";
        public static int SERVER_CONF_PORT = 443;                // SSL 443
        public static bool USE_SSL = true;
        public static string SERVER_CERT_PATH = "";
        public static string SERVER_CERT_PW = "";
        public static string DEFAULT_DIR_PATH = @"C:\SCAN";
    }
}
