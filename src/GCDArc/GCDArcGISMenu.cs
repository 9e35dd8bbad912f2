using System;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;

namespace GCDArc
{
    /// <summary>
    /// GCD Extended Modules
    /// </summary>
    [System.Runtime.InteropServices.ProgId("GCDArc.GCDArcGISMenu")]
    [System.Runtime.InteropServices.Guid("672b6242-023b-4517-bb91-e34b2b71d20e")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class GCDArcGISMenu : BaseMenu
    {
        #region COM Registration Function(s)
        [System.Runtime.InteropServices.ComRegisterFunction]
        [System.Runtime.InteropServices.ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        [System.Runtime.InteropServices.ComVisible(false)]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }
        #region ArcGIS Component Category Registrar generated code
        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }

        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        #endregion
        #endregion

        public GCDArcGISMenu()
        {
            //Project items
            AddItem("GCDArc.GCDCommand", 1);    //New Project
            AddItem("GCDArc.GCDCommand", 2);    //Load Project

            //Input data
            BeginGroup();
            AddItem("GCDArc.GCDCommand", 3);    //Load Input Data

            //Simulation items
            BeginGroup();
            AddItem("GCDArc.GCDCommand", 4);    //New Simulation
            AddItem("GCDArc.GCDCommand", 5);    //Load Simulation
            AddItem("GCDArc.GCDCommand", 6);    //Configure Simulation
            AddItem("GCDArc.GCDCommand", 7);    //Batch Simulations

            //Analysis
            BeginGroup();
            AddItem("GCDArc.GCDCommand", 8);    //Budget Segregation

            //Help Submenu
            BeginGroup();
            AddItem("GCDArc.HelpArcGISMenu");    //Help
        }

        public override string Caption
        {
            get { return "GCD Analysis"; }
        }

        public override string Name
        {
            get { return "GCDArcGISMenu"; }
        }
    }
}
