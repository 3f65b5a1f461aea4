/*
 * Starts the program by enabling visual styles, then runs MAIN_Form as the main window until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Illusion
{
    static class Program
    {
        /// <summary>
        /// AUTOSTART THIS FORM
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes before MAIN_Form is built.
            Application.SetCompatibleTextRenderingDefault(false);

            // Run form
            Application.Run(new MAIN_Form());
        }
    }
}
