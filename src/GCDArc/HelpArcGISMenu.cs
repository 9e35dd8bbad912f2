/*
 * Defines a Help menu for ArcMap, registered under the MxCommandBars category when the assembly is
 * registered for COM. Its constructor fills the menu with three subtypes of one command, in order.
 * Caption gives the menu's shown text and Name its internal name.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ADF.BaseClasses;

namespace GCDArc
{
    [Guid("2590a795-8a0d-4bf3-a846-5a907cf1f66a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("GCDArc.HelpArcGISMenu")]
    public sealed class HelpArcGISMenu : BaseMenu
    {
        #region COM Registration Function(s)

        [ComRegisterFunction(), ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction(), ComVisible(false)]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        static void ArcGISCategoryRegistration(Type registerType)
        {
            // The key has the form HKEY_CLASSES_ROOT\CLSID\{guid}, built from this class's Guid
            // attribute, and unregistration removes the same key.
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }
        static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        #endregion
        #endregion

        public HelpArcGISMenu()
        {
            // Items are added by ProgID plus subtype, so the command class must be registered and
            // must accept subtypes 9, 10 and 11.
            base.AddItem("GCDArc.GCDCommand", 9);
            base.AddItem("GCDArc.GCDCommand", 10);
            base.AddItem("GCDArc.GCDCommand", 11);
        }

        public override string Caption
        {
            get
            {
                return "Help";
            }
        }
        public override string Name
        {
            get
            {
                return "HelpArcGISMenu";
            }
        }
    }
}
