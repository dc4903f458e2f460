/*
 * Writes a ProductCode under HKLM's Wow6432Node SYTEBEX key and checks that
 * Uninstall.Program.GetProductCode returns that same string.
 */
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class UninstallTests
    {
        [Fact]
        public void GetProductCode_ReadsTheCodeTheSetupWrote()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\SYTEBEX\SYTEBEX Scan Receiver"))
                key.SetValue("ProductCode", "{11111111-2222-3333-4444-555555555555}");

            Assert.Equal("{11111111-2222-3333-4444-555555555555}", Uninstall.Program.GetProductCode());
        }
    }
}
