/*
 * Stand-in for the tools application's window: TTools.exe, which the plug-in starts from its own
 * folder, shows one empty window titled after the tools application and runs until it is closed.
 */
using System;
using System.Windows.Forms;

namespace TToolsCOMLib
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form { Text = "Selvatro Tools" });
        }
    }
}
