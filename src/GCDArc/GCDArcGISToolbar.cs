using System;

using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;

namespace GCDArc
{
    /// <summary>
    /// ArcMap identifies the toolbar by this GUID and ProgId, so changing either means registering
    /// it again.
    /// </summary>
    [Guid("c5f98acf-7389-4ad6-8a87-5201bdddd1a1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("GCDArc.GCDArcGISToolbar")]
    public sealed class GCDArcGISToolbar : BaseToolbar
    {
        #region COM Registration Function(s)
        [ComRegisterFunction()]
        [ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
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
            // The MxCommandBars category is what makes ArcMap list this class among its toolbars.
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

        /// <summary>
        /// Items are added by ProgId, and their order here is their order on the toolbar. Each
        /// string must match the ProgId of a registered menu, command or control.
        /// </summary>
        public GCDArcGISToolbar()
        {
            AddItem("GCDArc.GCDArcGISMenu");
            AddItem("GCDArc.ConfigCommand");
            AddItem("GCDArc.ProjectToolControl");
        }

        /// <summary>
        /// Caption is the title users see.
        /// </summary>
        public override string Caption
        {
            get
            {
                return "Geomorphic Change Detection";
            }
        }
        /// <summary>
        /// Name is the internal identifier and is separate from Caption.
        /// </summary>
        public override string Name
        {
            get
            {
                return "GCDArcGISToolbar";
            }
        }
    }
}
