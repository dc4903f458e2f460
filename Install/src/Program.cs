/*
 * Main is empty; the installer work runs through Installer1's hooks.
 */
using System.Configuration.Install;

namespace Install
{
    internal class Program
    {
        static void Main()
        {

        }
    }
}
