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
            //Main GCD Analysis Menu
            AddItem("GCDArc.GCDCommand", 1);    //Make DEM of Differences
            AddItem("GCDArc.GCDCommand", 2);    //Compute Error Surface

            //Preprocessing Submenu
            BeginGroup();
            AddItem("GCDArc.GCDCommand", 3);    //Preprocessing

            //Probabilistic Thresholding Analysis Submenu
            BeginGroup();
            AddItem("GCDArc.GCDCommand", 4);    //Threshold by Error Uniform
            AddItem("GCDArc.GCDCommand", 5);    //Threshold by Error Stratified
            AddItem("GCDArc.GCDCommand", 6);    //Scaled Difference of Gaussians Filtering
            AddItem("GCDArc.GCDCommand", 7);    //Probabilistic Uncertainty Filtering

            //Fuzzy Analysis Submenu
            BeginGroup();
            AddItem("GCDArc.GCDCommand", 8);    //3x3 Spatial Coherence Filtering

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
