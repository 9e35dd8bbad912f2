/*
 * Registers as an ArcMap extension and, at startup, creates the single SimulationClass instance
 * that the project and segregate dialogs share. Startup reads the install folder from the local
 * machine registry into that simulation, then builds both forms and gives each the simulation.
 * Other code reaches the forms through the read-only properties, and Shutdown drops these
 * references. ProjectName and SimulationName write straight to the user control, so a
 * ProjectUserControl must be assigned before either is set.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using Microsoft.Win32;

namespace GCDArc
{
    [Guid("72e4c31f-54a7-4ab6-8997-0fc7f8a81a69")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("GCDArc.GCDJITExtension")]
    public class GCDJITExtension : IExtension
    {
        #region JIT COM Registration Definitions
        [ComRegisterFunction(), ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction(), ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The tripled braces emit literal braces around the GUID, giving for example
            // HKEY_CLASSES_ROOT\CLSID\{72e4c31f-54a7-4ab6-8997-0fc7f8a81a69}.
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            MxExtensionJIT.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            MxExtensionJIT.Unregister(regKey);
        }
        #endregion

        #region Private ArcGIS properties
        private IApplication m_application;
        #endregion
        #region Private GCD properties
        private ProjectUserControl m_projectUserControl;
        private ProjectForm m_projectForm;
        private SegregateForm m_segregateForm;
        private SimulationClass m_simulation;
        #endregion

        public string Name
        {
            get { return "Geomorphic Change Detection"; }
        }

        public ProjectForm ProjectDialog
        {
            get { return m_projectForm; }
        }

        public string ProjectName
        {
            set { m_projectUserControl.ProjectName = value; }
        }

        public ProjectUserControl ProjectUserControl
        {
            get { return m_projectUserControl; }
            set { m_projectUserControl = value; }
        }

        public SegregateForm SegregateDialog
        {
            get { return m_segregateForm; }
        }

        public SimulationClass Simulation
        {
            get { return m_simulation; }
        }

        public string SimulationName
        {
            set { m_projectUserControl.SimulationName = value; }
        }

        public void Shutdown()
        {
            // Clean up
            m_application = null;
            m_projectForm = null;
            m_segregateForm = null;
            m_simulation = null;
        }

        public void Startup(ref object initializationData)
        {
            // Startup
            // initializationData is an instance of a Framework application object
            m_application = initializationData as IApplication;
            // An initialization object that is not an IApplication leaves every field null, so the
            // dialog and simulation properties return null.
            if (m_application == null)
                return;

            try
            {
                // GDAL drivers are registered before any simulation or form is created.
                OSGeo.GDAL.Gdal.AllRegister();
                m_simulation = new SimulationClass();

                // Get GCD's installation folder from the registry
                string subkey = @"Software\GCD\GCD for ArcMap";
                RegistryKey key = Registry.LocalMachine.OpenSubKey(subkey, false);
                // A missing key leaves InstallFolder as SimulationClass set it. A missing value
                // becomes an empty string.
                if (key != null)
                {
                    m_simulation.InstallFolder = key.GetValue(@"Installation Folder", "").ToString();
                    key.Close();
                }

                m_projectForm = new ProjectForm();
                m_projectForm.Application = m_application;
                // Both forms get the same simulation object, so settings made through one are seen
                // by the other.
                m_projectForm.Simulation = m_simulation;
                m_segregateForm = new SegregateForm();
                m_segregateForm.Simulation = m_simulation;
            }
            catch (Exception e)
            {
                // Errors show in two message boxes, first the message and then the stack trace.
                // Any forms already created stay assigned.
                MessageBox.Show(e.Message);
                MessageBox.Show(e.StackTrace);
            }
        }
    }
}
