/*
 * Turns on visual styles and runs the main window's message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace MAS345_GUI
{
    static class Program
    {
        //runs the main window
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
