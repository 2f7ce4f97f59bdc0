/*
 * Enables visual styles and GDI text rendering, then runs MainForm's message loop on an STA thread
 * until the form closes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace TestC2b
{
    internal static class Program
    {
        /// <summary>
        ///     应用程序的主入口点。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Loads the libzplay resource bytes as an assembly for every request, whatever name args
        /// asks for.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.Load(Properties.Resources.libzplay);
        }
    }
}
