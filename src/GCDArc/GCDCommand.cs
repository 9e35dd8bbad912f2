/*
 * Provides one ArcMap command class that appears as eleven menu items through ICommandSubType.
 * ArcMap calls GetCount, then SetSubType on each instance, which fixes that instance's caption,
 * tooltip, name and bitmap. OnCreate stores the application and looks up the GCDJITExtension,
 * whose Simulation object is the state shared by every subtype. Enabled and OnClick both switch on
 * m_subtype. OnClick hands the extension's Simulation to MenuActionsClass, and after a successful
 * new or load action it copies the project or simulation name back onto the extension.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.ADF.BaseClasses;

namespace GCDArc
{
    [Guid("6bea0ef4-8314-4248-bf0a-a31d2b7da13d")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("GCDArc.GCDCommand")]
    public sealed class GCDCommand : BaseCommand, ICommandSubType
    {
        #region Local Private Vars

        /// <summary>
        /// Set in OnCreate; it is null when the hook is not an IApplication.
        /// </summary>
        private IApplication m_application;
        /// <summary>
        /// Holds a value from 1 to 11 once SetSubType has run, and 0 before that.
        /// </summary>
        private int m_subtype;

        /// <summary>
        /// Holds the shared simulation state. If the lookup fails it stays null, and the try blocks
        /// in Enabled and OnClick catch the resulting errors.
        /// </summary>
        private GCDJITExtension m_extension;

        #endregion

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
            // The doubled braces in the format string produce literal braces, giving a key like
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // Registering under MxCommands lets ArcMap list the command.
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

        public GCDCommand()
        {
            // Every subtype is listed under this one category.
            this.m_category = "GCD";
        }

        public int GetCount()
        {
            // ArcMap creates subtypes numbered from 1 up to this count, and the switches in
            // SetSubType, Enabled and OnClick handle cases 1 to 11.
            return 11; //make sure this matches the subtypes
        }

        /// <summary>
        /// In each case the text fields are assigned before the bitmap. If the embedded bitmap
        /// resource fails to load, the catch only traces the message, and the caption and tooltip
        /// are already set.
        /// </summary>
        public void SetSubType(int SubType)
        {
            try
            {
                m_subtype = SubType;
                switch (m_subtype)
                {
                    case 1:
                        m_caption = "New Project...";
                        m_message = "Create a new project";
                        m_toolTip = "Create a new project";
                        m_name = "GCD_NewProject";
                        // Bitmap(Type, string) looks up an embedded resource in the namespace of
                        // this type, so the .bmp must be compiled into the assembly under that
                        // name.
                        m_bitmap = new Bitmap(this.GetType(), "NewFolder.bmp");
                        break;
                    case 2:
                        m_caption = "Load Project...";
                        m_message = "Load an existing project";
                        m_toolTip = "Load an existing project";
                        m_name = "GCD_LoadProject";
                        m_bitmap = new Bitmap(this.GetType(), "OpenFolder.bmp");
                        break;
                    case 3:
                        m_caption = "Load Input Data...";
                        m_message = "Load input data to the current project";
                        m_toolTip = "Load input data to the current project";
                        // Subtypes 3, 7, 8 and 11 set no bitmap and keep the base class default.
                        m_name = "GCD_LoadData";
                        break;
                    case 4:
                        m_caption = "New Simulation...";
                        m_message = "Create a new simulation";
                        m_toolTip = "Create a new simulation";
                        m_name = "GCD_NewSimulation";
                        m_bitmap = new Bitmap(this.GetType(), "NewDocument.bmp");
                        break;
                    case 5:
                        m_caption = "Load Simulation...";
                        m_message = "Load an existing simulation";
                        m_toolTip = "Load an existing simulation";
                        m_name = "GCD_LoadSimulation";
                        m_bitmap = new Bitmap(this.GetType(), "Open.bmp");
                        break;
                    case 6:
                        m_caption = "Configure Simulation...";
                        m_message = "Change the options for the current simulation";
                        m_toolTip = "Change the options for the current simulation";
                        m_name = "GCD_ConfigureSimulation";
                        m_bitmap = new Bitmap(this.GetType(), "DoD_Logo_16.bmp");
                        break;
                    case 7:
                        m_caption = "Batch Simulations...";
                        m_message = "Run several simulations at once";
                        m_toolTip = "Run several simulations at once";
                        m_name = "GCD_Batch";
                        break;
                    case 8:
                        m_caption = "Budget Segregation...";
                        m_message = "Segregates the current simulation based on a mask";
                        m_toolTip = "Segregates the current simulation based on a mask";
                        m_name = "GCD_Segregation";
                        break;
                    case 9:
                        m_caption = "Help";
                        m_message = "Help for the GCD tools";
                        m_toolTip = "Help for the GCD tools";
                        m_name = "GCD_Help";
                        m_bitmap = new Bitmap(this.GetType(), "Help.bmp");
                        break;
                    case 10:
                        m_caption = "Web Support";
                        m_message = "The GCD website";
                        m_toolTip = "The GCD website";
                        m_name = "GCD_Web";
                        m_bitmap = new Bitmap(this.GetType(), "Home.bmp");
                        break;
                    case 11:
                        m_caption = "About GCD";
                        m_message = "Information about the GCD tools";
                        m_toolTip = "Information about the GCD tools";
                        m_name = "GCD_About";
                        break;
                    default:
                        break;
                }
            }
            catch(Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message, "Invalid Bitmap");
            }
        }

        /// <summary>
        /// Items that depend on a project need a non-empty ProjectFolder. Budget segregation needs
        /// the simulation's XML file on disk, and subtypes 7 and 9 are always disabled. Every other
        /// subtype, and any exception such as a null m_extension, falls back to base.Enabled, which
        /// reflects m_enabled from OnCreate.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                try
                {
                    switch (m_subtype)
                    {
                        case 3:
                            // Before a project folder is chosen, ProjectFolder is empty, so this
                            // item is greyed out.
                            return (!string.IsNullOrEmpty(m_extension.Simulation.ProjectFolder));
                        case 4:
                            return (!string.IsNullOrEmpty(m_extension.Simulation.ProjectFolder));
                        case 5:
                            return (!string.IsNullOrEmpty(m_extension.Simulation.ProjectFolder));
                        case 6:
                            return (!string.IsNullOrEmpty(m_extension.Simulation.ProjectFolder));
                        case 7:
                            return false;
                        case 8:
                            // Enabled only after a simulation has been saved to its XML file.
                            return (System.IO.File.Exists(m_extension.Simulation.XMLFilename));
                        case 9:
                            return false;
                        default:
                            return base.Enabled;
                    }
                }
                catch (Exception)
                {
                    return base.Enabled;
                }
            }
        }

        /// <summary>
        /// A null hook returns early, leaving m_enabled at its base default.
        /// </summary>
        public override void OnCreate(object hook) 
        {
            if (hook == null)
                return;

            //Disable if it is not ArcMap
            m_application = hook as IApplication;
            // Only ArcMap, which implements IMxApplication, enables the command.
            if (hook is IMxApplication)
                m_enabled = true;
            else
                m_enabled = false;

            try
            {
                // The extension is found by its ProgID string set on a UID.
                UID extensionID = new UIDClass();
                extensionID.Value = "GCDArc.GCDJITExtension";
                // If the object found is not a GCDJITExtension, the cast throws and the catch
                // below reports it.
                m_extension = (GCDJITExtension)m_application.FindExtensionByCLSID(extensionID);
                if (m_extension == null)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to find the GCD extension.");
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Unable to load the GCD extension:\n" + e.Message + "\n" + e.StackTrace, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each case takes its data from m_extension.Simulation. Any exception, including a null
        /// extension, is shown in a message box instead of reaching ArcMap.
        /// </summary>
        public override void OnClick()
        {
            try
            {
                switch (m_subtype)
                {
                    case 1:
                        if (MenuActionsClass.newProject(m_extension.Simulation) == ReturnValues.OK)
                        {
                            // The project name is the last part of the folder path; for example,
                            // C:\Work\River gives "River".
                            m_extension.ProjectName = System.IO.Path.GetFileName(m_extension.Simulation.ProjectFolder);
                        }
                        break;
                    case 2:
                        if (MenuActionsClass.loadProject(m_extension.Simulation) == ReturnValues.OK)
                        {
                            m_extension.ProjectName = System.IO.Path.GetFileName(m_extension.Simulation.ProjectFolder);
                        }
                        break;
                    case 3:
                        MenuActionsClass.loadData(m_extension.Simulation);
                        break;
                    case 4:
                        if (MenuActionsClass.newSimulation(m_extension.Simulation) == ReturnValues.OK)
                        {
                            // The simulation name shown on the extension is the last path segment
                            // of Simulation.Name.
                            m_extension.SimulationName = System.IO.Path.GetFileName(m_extension.Simulation.Name);
                        }
                        break;
                    case 5:
                        if (MenuActionsClass.loadSimulation(m_extension.Simulation) == ReturnValues.OK)
                        {
                            m_extension.SimulationName = System.IO.Path.GetFileName(m_extension.Simulation.Name);
                        }
                        break;
                    case 6:
                        // The dialog belongs to the extension and is shown modally.
                        m_extension.ProjectDialog.ShowDialog();
                        break;
                    case 7:
                        // Return values from actions with no follow-up step are ignored.
                        MenuActionsClass.batchSimulations();
                        break;
                    case 8:
                        MenuActionsClass.budgetSegregation(m_extension.Simulation);
                        break;
                    case 9:
                        MenuActionsClass.help();
                        break;
                    case 10:
                        MenuActionsClass.webHelp();
                        break;
                    case 11:
                        MenuActionsClass.aboutGCD();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
