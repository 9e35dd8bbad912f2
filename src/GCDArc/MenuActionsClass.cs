/*
 * Provides static handlers that GCDCommand.OnClick calls. Most show a dialog, change the
 * SimulationClass passed in, and return OK, Cancel or Error. showError shows the message and
 * returns Error, so a handler can report a failure and return in one statement. On a successful
 * return, the caller reads the updated project folder or simulation name from that same simulation
 * object.
 */
using System;

using System.Windows.Forms;


namespace GCDArc
{
    public class MenuActionsClass
    {
        #region Menu Item Actions

        public static void aboutGCD()
        {
            MessageBox.Show("Geomorphic Change Detection\nJohn Sample\n(c)2010", "About GCD", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static ReturnValues batchSimulations()
        {
            return showError("This doesn't do anything yet.");
        }

        /// <summary>
        /// The simulation is given to the form before it is shown. Dispose releases the form once
        /// the modal dialog closes.
        /// </summary>
        public static void budgetSegregation(SimulationClass simulation)
        {
            SegregateForm segregate = new SegregateForm();
            segregate.Simulation = simulation;
            segregate.ShowDialog();
            segregate.Dispose();
        }

        public static void help()
        {
            MessageBox.Show("Help doesn't exist yet.", "Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static ReturnValues loadData(SimulationClass simulation)
        {
            return showError("This doesn't do anything yet.");
        }

        /// <summary>
        /// A folder is accepted only if it contains both a Simulations and an Input subfolder.
        /// After that, setProjectFolder decides whether the project loads, and any failure is
        /// reported with the simulation's ErrorMessage.
        /// </summary>
        public static ReturnValues loadProject(SimulationClass simulation)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            folderBrowser.Description = "Select an existing project folder.";
            // The New Folder button is turned off because only an existing project folder can be
            // loaded.
            folderBrowser.ShowNewFolderButton = false;
            // Rooting at My Computer lets the user browse every drive.
            folderBrowser.RootFolder = System.Environment.SpecialFolder.MyComputer;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowser.SelectedPath;

                //Probably shouldn't check like this... note that "Input" will be empty when an existing project
                // folder is created from a simulation folder
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(path, "Simulations")) ||
                    !System.IO.Directory.Exists(System.IO.Path.Combine(path, "Input")))
                {
                    return showError("The selected folder does not appear to be a GCD project folder.");
                }

                if (simulation.setProjectFolder(folderBrowser.SelectedPath))
                {
                    return ReturnValues.OK;
                }
                else
                {
                    return showError(simulation.ErrorMessage);
                }
            }

            // Returned when the folder dialog is dismissed.
            return ReturnValues.Cancel;
        }

        /// <summary>
        /// The dialog lists simulations under the current SimulationsFolder. The chosen name is set
        /// first, then loadXML reads that simulation's file and decides between OK and Error.
        /// </summary>
        public static ReturnValues loadSimulation(SimulationClass simulation)
        {
            SimulationsForm simulationsForm = new SimulationsForm();
            simulationsForm.Directions = "Select a simulation to load:";
            simulationsForm.SimulationsFolder = simulation.SimulationsFolder;
            if (simulationsForm.ShowDialog() == DialogResult.OK)
            {
                simulation.setSimulationName(simulationsForm.SimulationName);
                if (simulation.loadXML())
                {
                    return ReturnValues.OK;
                }
                else
                {
                    return showError(simulation.ErrorMessage);
                }
            }
            return ReturnValues.Cancel;
        }

        /// <summary>
        /// Any folder is accepted with no structure check; the New Folder button stays at its
        /// default, so the user can create the folder from the dialog.
        /// </summary>
        public static ReturnValues newProject(SimulationClass simulation)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            
            folderBrowser.Description = "Create a new project folder. This folder will contain a folder for each simulation. Optionally, input data can be copied into this folder.";
            folderBrowser.RootFolder = System.Environment.SpecialFolder.MyComputer;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                if (simulation.setProjectFolder(folderBrowser.SelectedPath))
                {
                    return ReturnValues.OK;
                }
                else
                {
                    return showError(simulation.ErrorMessage);
                }
            }

            return ReturnValues.Cancel;
        }

        /// <summary>
        /// The prompt repeats until the user gives a name whose folder does not exist yet, or
        /// agrees to reuse an existing one. A name with invalid characters ends the method with
        /// Error, with no retry. Choosing No at the overwrite question shows the prompt again, and
        /// Cancel in either dialog returns Cancel.
        /// </summary>
        public static ReturnValues newSimulation(SimulationClass simulation)
        {
            InputTextForm inputName = new InputTextForm();
            inputName.Text = "Enter a simulation name:";
            string name = "";
            do
            {
                // The input box is cleared on each pass so that a rejected name is not shown
                // again.
                inputName.UserInput = "";
                if(inputName.ShowDialog() == DialogResult.OK)
                {
                    name = inputName.UserInput;

                    // For example, "run:1" contains ':', which Windows does not allow in a file
                    // name, so it is rejected.
                    if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) > -1)
                    {
                        return showError(string.Format("\"{0}\" is not a valid name.", name));
                    }
                    
                    if (System.IO.Directory.Exists(System.IO.Path.Combine(simulation.SimulationsFolder, name)))
                    {
                        DialogResult result = MessageBox.Show(string.Format("A folder named \"{0}\" already exists in the project directory. If you use this folder then files may be overwritten. Use it anyway?", name),
                            "Overwrite?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Choosing No falls through the if-chain to the end of the loop and
                        // prompts again.
                        if (result == DialogResult.Cancel)
                        {
                            return ReturnValues.Cancel;
                        }
                        else if (result == DialogResult.Yes)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    return ReturnValues.Cancel;
                }
            } while (true);

            // This is reached only after a break, with name holding the accepted text.
            if (simulation.setSimulationName(name))
            {
                return ReturnValues.OK;
            }
            else
            {
                return showError(simulation.ErrorMessage);
            }

        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Always returns Error after the user closes the box.
        /// </summary>
        private static ReturnValues showError(string msg)
        {
            MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return ReturnValues.Error;
        }

        public static void webHelp()
        {
            string site = "http://www.gcd-research.example/Home/research/software/GCD/";
            // Process.Start opens the address with the shell's default handler, normally a web
            // browser.
            System.Diagnostics.Process.Start(site);
        }

        #endregion
    }
}
