using System.ServiceProcess;

namespace SYTEBEXScanReceiverSvc
{
    /// <summary>
    /// The Windows service SYTEBEXScanReceiverSvc that the app controls: it hosts ZalriTec's
    /// ServiceMain.
    /// </summary>
    class Program : ServiceBase
    {
        ZalriTec.ServiceMain serviceMain;

        Program()
        {
            ServiceName = "SYTEBEXScanReceiverSvc";
        }

        protected override void OnStart(string[] args)
        {
            serviceMain = new ZalriTec.ServiceMain();
            serviceMain.Start();
        }

        protected override void OnStop()
        {
            serviceMain.Stop();
        }

        static void Main()
        {
            Run(new Program());
        }
    }
}
