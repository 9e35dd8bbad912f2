using System;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;

namespace GCDArc
{
    /// <summary>
    /// <para>Provides the Project tool control used to change the project parameters</para>
    /// Set the PerUserSetting configuration setting to true to debug this command since this is a Control.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("22d50614-fafb-4b02-a59a-69c8222bfcba")]
    [System.Runtime.InteropServices.ProgId("GCDArc.ProjectToolControl")]
    public sealed class ProjectToolControl : BaseCommand, IToolControl
    {
        #region COM Registration Function(s)
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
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

        //Class constructor
        public ProjectToolControl()
        {
            base.m_category = "GCD"; //localizable text 
            base.m_caption = "GCD";  //localizable text 
            base.m_message = "GCD";  //localizable text 
            base.m_toolTip = "GCD";  //localizable text 
            base.m_name = "GCD_ProjectTools";   //unique id, non-localizable (e.g. "MyCategory_MyCommand")
        }

        #region Overridden Class Methods

        // IToolControl methods
        public int hWnd
        {
            get
            {
                if (m_projectUserControl == null)
                {
                    m_projectUserControl = new ProjectUserControl();
                    m_projectUserControl.CreateControl();
                }
                if (m_extension != null && m_extension.ProjectUserControl == null)
                {
                    m_extension.ProjectUserControl = m_projectUserControl;
                }
                return m_projectUserControl.Handle.ToInt32();
            }
        }

        public bool OnDrop(esriCmdBarType barType)
        {
            return true;
        }

        //Called when the ToolControl has focus
        public void OnFocus(ICompletionNotify complete)
        {
        }

        //Called once when the ToolControl is constructed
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
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Unable to load the GCD extension:\n" + ex.Message + "\n" + ex.StackTrace, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        public override void OnClick()
        {
        }
        public override bool Enabled
        {
            get
            {
                if (m_projectUserControl != null)
                    m_projectUserControl.Refresh();
                return base.Enabled;
            }
        }
        #endregion

        private IApplication m_application;
        private ProjectUserControl m_projectUserControl;
        private GCDJITExtension m_extension;
    }
}
