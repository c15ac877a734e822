/*
 * Turns on visual styles, makes controls default to GDI text rendering and runs the message loop
 * until the FormMain window closes.
 */
using System;
using System.Windows.Forms;

namespace ble_hub
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
