/*
 * Takes the device address, admin login, PIN and one address-book entry from the command line and
 * loads the entry into an RUI_Controller. It then calls isRUIWeb, checks the entry name with
 * isContainsAddressName, calls AddNewAddress, and checks the name again, so the two checks show
 * the result before and after the add.
 */
using System;
using AddrRegisterUI;

namespace AddrRegisterExample
{
    /// <summary>
    /// Registers this PC as a scan destination in list 1 of a printer's address book.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Arguments 0 to 7 are required; folder, user and password are optional and come
            // through arg as empty strings when left out.
            if (args.Length < 8)
            {
                Console.WriteLine("AddrRegisterExample <device ip> <admin id> <admin pw> <pin or \"\"> <address name> <EMAIL|FTP|SMB|WEBDAV> <ssl true|false> <e-mail or host> [folder] [user] [password]");
                return;
            }
            string ip = args[0], adminId = args[1], adminPw = args[2], pin = args[3], name = args[4], type = args[5], destination = args[7];
            // Only the exact, case-sensitive "EMAIL" counts as e-mail; every other type is treated
            // as a host destination.
            bool email = type == "EMAIL";
            Func<int, string> arg = i => args.Length > i ? args[i] : string.Empty;

            var rui = new RUI_Controller { Log = new LogWriter() };
            // The destination fills either the e-mail slot or the host slot, and the other is
            // empty. bool.Parse accepts only true or false in any letter case and throws
            // otherwise.
            rui.SetValues(name, email ? "0" : "1", bool.Parse(args[6]), email ? destination : string.Empty, type, email ? string.Empty : destination, arg(8), arg(9), arg(10));
            // Format arguments are evaluated left to right, so ErrorMsg is read after isRUIWeb has
            // run.
            Console.WriteLine("isRUIWeb: {0} {1}", rui.isRUIWeb(ip, adminId, adminPw, pin), rui.ErrorMsg);
            Console.WriteLine("isContainsAddressName: {0}", rui.isContainsAddressName(name));
            Console.WriteLine("AddNewAddress: {0} {1}", rui.AddNewAddress(ip, adminId, adminPw), rui.ErrorMsg);
            Console.WriteLine("isContainsAddressName: {0}", rui.isContainsAddressName(name));
            // FindIE returns an embedded interop type, which only the library itself can name.
            object ie = typeof(RUI_Controller).GetMethod("FindIE").Invoke(null, new object[] { string.Format("http://{0}:8000/address/", ip) });
            Console.WriteLine("FindIE: {0}", ie != null);
            rui.Dispose();
        }
    }
}
