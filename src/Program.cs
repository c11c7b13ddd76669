/*
 * Runs the wizard on an STA thread, with Welcome as the main form.
 */
using System;
using System.Windows.Forms;

namespace FirmUpdate
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Welcome());
        }
    }
}
