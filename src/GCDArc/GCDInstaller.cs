/*
 * Registers this assembly for COM during setup and unregisters it on uninstall. RegisterAssembly
 * also invokes each type's ComRegisterFunction method, and that is how the extension and menu
 * classes add their ArcMap category keys.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;

namespace GCDArc
{
    [RunInstaller(true)]
    public class GCDInstaller : Installer
    {
        private IContainer components;

        public GCDInstaller()
        {
            InitializeComponent();
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            RegistrationServices regSrv = new RegistrationServices();
            // SetCodeBase records the assembly's file path in the registry, so COM can load it
            // from outside the global assembly cache.
            regSrv.RegisterAssembly(GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase);
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            RegistrationServices regSrv = new RegistrationServices();
            regSrv.UnregisterAssembly(GetType().Assembly);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
