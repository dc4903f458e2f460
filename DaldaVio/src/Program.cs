/*
 * Enables visual styles, then runs the message loop with MainForm as its main form until that form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace DaldaVio
{
    static class Program
    {
        /// <summary>
        /// 트레이 프로그램(MainForm)을 실행한다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
