// Stand-in for ArcMap, not ArcMap itself: the start of the program. It does the host's part for the
// GCD add-in and no more: the add-in's installation folder in the registry (GCD's setup does this on
// Windows), a window with the GCD toolbar and the map's layer list.
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ArcMap
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\GCD\GCD for ArcMap"))
                key.SetValue("Installation Folder", AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            Application.EnableVisualStyles();
            ArcMapApplication application = new ArcMapApplication();
            Application.Run(new MainWindow(application, "GCDArc.GCDArcGISToolbar"));
        }
    }
}
