/*
 * Reads this product's MSI product code from the local machine registry and starts a hidden
 * msiexec uninstall for it, without waiting for it to finish.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Uninstall
{
  internal class Program
  {


    private static void Main()
    {
      var processStartInfo = new ProcessStartInfo
      {
        WindowStyle = ProcessWindowStyle.Hidden,
        CreateNoWindow = true,
        FileName = "msiexec",
        Arguments = "/x "
      };

      // Quotes already in the stored value are removed before wrapping, so the code always reaches
      // msiexec quoted exactly once.
      processStartInfo.Arguments += "\"" + GetProductCode().Replace("\"", string.Empty) + "\"";
      
      // Disposing only releases the handle; msiexec keeps running.
      using (var process = new Process())
      {
        process.StartInfo = processStartInfo;
        process.Start();
      }
    }

    public static bool IsAdministrator()
    {
      var identity = WindowsIdentity.GetCurrent();
      if (identity != null)
      {
        var principal = new WindowsPrincipal(identity);
        return principal.IsInRole(WindowsBuiltInRole.Administrator);
      }
      return false;
    }

    public static string GetProductCode()
    {


      string bitmode;

      // A 32-bit process is already redirected to Wow6432Node, so only a 64-bit process adds it.
      if (Is64BitMode())
      {
        bitmode = @"\Wow6432Node";
      }
      else
        bitmode = string.Empty;

      using (var subKey = Registry.LocalMachine.OpenSubKey($@"SOFTWARE{bitmode}\SYTEBEX\SYTEBEX Scan Receiver"))
        return subKey.GetValue("ProductCode").ToString();

    }


    public static bool Is64BitMode()
    {
      // Pointer size reflects the process bitness, not the operating system's.
      return Marshal.SizeOf(typeof(IntPtr)) == 8;
    }
  }
}
