using System;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.ArcMapUI;

namespace GCDArc
{
    /// <summary>
    /// Summary description for ConfigCommand.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("GCDArc.ConfigCommand")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("552e55a6-628f-4adc-af72-118053e9f0e4")]
    public sealed class ConfigCommand : BaseCommand
    {
        #region COM Registration Function(s)
        [System.Runtime.InteropServices.ComRegisterFunction()]
        [System.Runtime.InteropServices.ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction()]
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
            MxCommands.Register(regKey);
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion
        #endregion

        /// <summary>
        /// Constructor for the class.  Set your command up here.
        /// </summary>
        public ConfigCommand()
        {
            base.m_category = "GCD"; //localizable text
            base.m_caption = "Configure Simulation";  //localizable text
            base.m_message = "Change simulation options";  //localizable text 
            base.m_toolTip = "Change simulation options";  //localizable text 
            base.m_name = "GCD_ConfigSimulation";   //unique id, non-localizable (e.g. "MyCategory_ArcMapCommand") 

            try
            {
                base.m_bitmap = new System.Drawing.Bitmap(base.GetType(), @"DoD_Logo_16.bmp");
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, "Invalid Bitmap");
            }
        }

        /// <summary>
        /// Occurs when this command is created
        /// </summary>
        /// <param name="hook">Instance of the application</param>
        public override void OnCreate(object hook)
        {
            if (hook == null)
                return;

            //Save the application object; you can use this object later to access the current document
            m_application = hook as IApplication;

            //Determine if the hook is a valid ArcMap hook; if so, then set the button (tool) to enabled
            if (hook is IMxApplication)
                //The code within this if statement executes only if the button is holding a valid ArcMap hook
                m_enabled = true;
            else
                //Disable the control, if hook is not ArcMap
                m_enabled = false;

            try
            {
                UID extID = new UIDClass();
                extID.Value = "GCDArc.GCDJITExtension";
                m_extension = (GCDJITExtension)m_application.FindExtensionByCLSID(extID);
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to load the GCD extension:\n" + e.Message + "\n" + e.StackTrace, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Occurs when this command is clicked
        /// </summary>
        public override void OnClick()
        {
            if (m_extension != null)
                m_extension.ProjectDialog.ShowDialog();
        }

        private IApplication m_application;
        private GCDJITExtension m_extension;
    }
}
