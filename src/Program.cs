/*
 * Starts the Windows Forms application with visual styles and GDI-based text rendering, then runs
 * MainForm on this thread until that form closes.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using ZedGraph;
using Simplicity_Dashboard.ServoControl;

namespace Simplicity_Dashboard
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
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
