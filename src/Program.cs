/*
 * Starts the application with visual styles on an STA thread and runs MainForm as its window.
 */
using System;
using System.Windows.Forms;


namespace MelnoVel
{
    static class Program
    {
        /// 应用程序的主入口点。
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
