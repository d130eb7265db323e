/*
 * Starts the application by running Form1 on a single-threaded apartment thread, as Windows Forms
 * requires.
 */
using System;
using System.Windows.Forms;

namespace BIRDS_3_CW_Analysis_Software
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
