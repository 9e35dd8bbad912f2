/*
 * Dialog where the user picks the old and new DEMs, an error model for each, and an output raster
 * format, then runs the shared simulation and can add its outputs to the map. Each time it becomes
 * visible it reloads its choices from the simulation and from the .fis files in the install
 * folder's FIS directory. The old and new halves use matching controls whose names differ only by
 * the prefix "old" or "new", so most methods take a prefix and find controls by name. OK validates
 * every choice before writing anything back to the simulation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;

namespace GCDArc
{
    public partial class ProjectForm : Form
    {
        /// <summary>
        /// Index 0 is the old DEM and index 1 the new one throughout okButton_Click, and each
        /// prefix also begins that DEM's control names.
        /// </summary>
        private static readonly string[] prefixes = { "old", "new" };
        /// <summary>
        /// drivers, extensions and formatRadioButtons are parallel: one index picks a format's GDAL
        /// driver name, file extension and radio button, so all three must keep the same order.
        /// </summary>
        private static readonly string[] drivers = { "AAIGrid", "GIF", "HFA", "GTiff" };
        private static readonly string[] extensions = { ".asc", ".gif", ".img", ".tiff" };

        private IApplication application;
        private SimulationClass simulation;
        private string fisDirectory;
        // Each FIS file's name with the names of its inputs.
        private Dictionary<string, List<string>> fisOptions;
        /// <summary>
        /// The inputs the user has checked for each DEM. updateFisInputsSelection keeps them in
        /// step with the list boxes, and OK copies them into the simulation.
        /// </summary>
        private List<string> oldFisInputs = new List<string>();
        private List<string> newFisInputs = new List<string>();

        public ProjectForm()
        {
            InitializeComponent();
        }

        public IApplication Application
        {
            get { return application; }
            set { application = value; }
        }

        public SimulationClass Simulation
        {
            get { return simulation; }
            set { simulation = value; }
        }

        /// <summary>
        /// Each time the dialog opens it shows the current simulation's options.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
                showOptions();
            base.OnVisibleChanged(e);
        }

        private void showOptions()
        {
            // The FIS list is read again on every showing, so .fis files added to the folder
            // appear the next time the dialog opens.
            fisDirectory = Path.Combine(simulation.InstallFolder, "FIS");
            fisOptions = readFisOptions(fisDirectory);
            List<string> allInputs = new List<string>();
            // The union of every FIS file's inputs, without duplicates and sorted, fills both
            // DEMs' checklists.
            foreach (List<string> inputs in fisOptions.Values)
                foreach (string input in inputs)
                    if (!allInputs.Contains(input))
                        allInputs.Add(input);
            allInputs.Sort();

            // Candidate DEMs are the files in the project's Input folder, sorted by path. A
            // missing folder gives an empty list.
            string[] inputFiles = Directory.Exists(Path.Combine(simulation.ProjectFolder, "Input")) ?
                Directory.GetFiles(Path.Combine(simulation.ProjectFolder, "Input")) : new string[0];
            Array.Sort(inputFiles);
            showDEM("old", simulation.OldDEM, simulation.OldError, simulation.OldFisFile, simulation.OldFisInputs, oldFisInputs, inputFiles, allInputs);
            showDEM("new", simulation.NewDEM, simulation.NewError, simulation.NewFisFile, simulation.NewFisInputs, newFisInputs, inputFiles, allInputs);

            RadioButton[] formats = formatRadioButtons();
            int format = Array.IndexOf(drivers, simulation.OutputDriver);
            // A saved driver that is not in drivers falls back to the radio button of the
            // configured default driver.
            formats[format < 0 ? Array.IndexOf(drivers, DefaultsClass.getGeneralStr("OutputDriver")) : format].Checked = true;
        }

        private void showDEM(string prefix, string dem, double error, string fisFile, List<string> savedInputs, List<string> fisInputs, string[] inputFiles, List<string> allInputs)
        {
            ComboBox demComboBox = find<ComboBox>(prefix + "DemComboBox");
            demComboBox.Items.Clear();
            // Items are numbered from 1 in sorted order. The saved DEM is selected only when its
            // path equals an input file's path exactly.
            for (int i = 0; i < inputFiles.Length; i++)
            {
                demComboBox.Items.Add(new InputFileInfoClass((i + 1).ToString(), inputFiles[i]));
                if (inputFiles[i] == dem)
                    demComboBox.SelectedIndex = i;
            }
            // A zero or negative saved error shows an empty box. Positive values are written with
            // the invariant culture so they parse back on OK.
            find<TextBox>(prefix + "ErrorTextBox").Text = error > 0 ? error.ToString(CultureInfo.InvariantCulture) : "";

            // The saved inputs are checked as a user would, so the matching FIS is found again.
            CheckedListBox clb = find<CheckedListBox>(prefix + "FisInputsCheckedListBox");
            clb.Items.Clear();
            clb.Items.AddRange(allInputs.ToArray());
            clb.Parent.Text = "FIS inputs (0)";
            // The list, label, radio button and Tag are reset before the saved inputs are
            // replayed, because each replayed check rebuilds them through the ItemCheck handler.
            fisInputs.Clear();
            RadioButton defaultFisRadioButton = find<RadioButton>(prefix + "DefaultFisRadioButton");
            find<Label>(prefix + "DefaultFisLabel").Text = "";
            defaultFisRadioButton.Enabled = false;
            defaultFisRadioButton.Tag = null;
            foreach (string input in savedInputs)
            {
                int index = clb.Items.IndexOf(input);
                if (index >= 0)
                {
                    // The item must be selected first, because updateFisInputsSelection reads
                    // SelectedIndex to find the item that is changing. Saved inputs that no FIS
                    // file offers any more are skipped.
                    clb.SelectedIndex = index;
                    clb.SetItemChecked(index, true);
                }
            }
            // The default FIS is chosen again only if the simulation had a FIS file and the
            // replayed inputs still match one exactly. Otherwise uniform error is chosen.
            if (fisFile != "" && defaultFisRadioButton.Enabled)
                defaultFisRadioButton.Checked = true;
            else
                find<RadioButton>(prefix + "UniformErrorRadioButton").Checked = true;
        }

        /// <summary>
        /// The input names of each .fis file ([InputN] sections, Name='...').
        /// </summary>
        private static Dictionary<string, List<string>> readFisOptions(string directory)
        {
            Dictionary<string, List<string>> options = new Dictionary<string, List<string>>();
            if (!Directory.Exists(directory))
                return options;
            foreach (string file in Directory.GetFiles(directory, "*.fis"))
            {
                List<string> inputs = new List<string>();
                bool inInput = false;
                // Any bracketed line ends the current section, and only Name lines inside
                // [Input...] sections count. For example, [Input1], Name='Slope', [Output1],
                // Name='Error' give just Slope. Single quotes are trimmed only from the ends of
                // the value.
                foreach (string line in File.ReadAllLines(file))
                {
                    string text = line.Trim();
                    if (text.StartsWith("["))
                        inInput = text.StartsWith("[Input");
                    else if (inInput && text.StartsWith("Name="))
                        inputs.Add(text.Substring(5).Trim('\''));
                }
                options[Path.GetFileName(file)] = inputs;
            }
            return options;
        }

        /// <summary>
        /// True when both lists hold the same names, in any order.
        /// </summary>
        private static bool compareLists(List<string> first, List<string> second)
        {
            // For example, [a, b] and [b, a] match, but [a] and [a, b] do not. Each item of first
            // only has to occur somewhere in second.
            if (first.Count != second.Count)
                return false;
            foreach (string item in first)
                if (!second.Contains(item))
                    return false;
            return true;
        }

        private T find<T>(string name) where T : Control
        {
            // The search includes nested controls. It throws if no control has the name or the
            // control is not a T, so every name built from a prefix must exist on the form.
            return (T)this.Controls.Find(name, true)[0];
        }

        private RadioButton[] formatRadioButtons()
        {
            return new RadioButton[] { asciiRadioButton, gifRadioButton, hfaRadioButton, tiffRadioButton };
        }

        private void fisInputsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            CheckedListBox clb = (CheckedListBox)sender;
            bool old = clb.Name.StartsWith("old");
            updateFisInputsSelection(clb, old ? oldFisInputs : newFisInputs, old ? "old" : "new");
        }

        private void techniqueCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            if (cb.Checked)
            {
                Panel techniquePanel = (Panel)cb.Parent;
                // Panel names begin with the three-letter prefix old or new, which picks the
                // matching error text box. The first checked box in the panel supplies the default
                // error.
                string prefix = techniquePanel.Name.Substring(0, 3);
                find<TextBox>(prefix + "ErrorTextBox").Text = getDefaultUniformError(techniquePanel).ToString(CultureInfo.InvariantCulture);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string[] dems = new string[prefixes.Length];
            double[] errors = new double[prefixes.Length];
            string[] fisFiles = new string[prefixes.Length];
            // The DEMs are validated in turn. The first problem shows a message and leaves the
            // dialog open, with nothing written to the simulation.
            for (int i = 0; i < prefixes.Length; i++)
            {
                InputFileInfoClass dem = find<ComboBox>(prefixes[i] + "DemComboBox").SelectedItem as InputFileInfoClass;
                if (dem == null || !new DEMInfoClass(dem.Path).Valid)
                {
                    showSimpleError(string.Format("The {0} DEM is missing or can't be read.", prefixes[i]));
                    return;
                }
                dems[i] = dem.Path;
                fisFiles[i] = "";
                if (find<RadioButton>(prefixes[i] + "UniformErrorRadioButton").Checked)
                {
                    // Only the invariant culture is accepted, so 0.1 parses and 0,1 fails, and
                    // zero or negative values are rejected. When a FIS is chosen instead,
                    // errors[i] stays 0.
                    if (!double.TryParse(find<TextBox>(prefixes[i] + "ErrorTextBox").Text, NumberStyles.Float, CultureInfo.InvariantCulture, out errors[i]) || errors[i] <= 0)
                    {
                        showSimpleError(string.Format("The {0} DEM's uniform error must be a positive number.", prefixes[i]));
                        return;
                    }
                }
                else if (find<RadioButton>(prefixes[i] + "DefaultFisRadioButton").Tag == null)
                {
                    // A null Tag means the checked inputs match no .fis file exactly.
                    showSimpleError(string.Format("No default FIS has the {0} DEM's FIS inputs.", prefixes[i]));
                    return;
                }
                else
                {
                    // Tag holds the full .fis path that updateFisInputsSelection set.
                    fisFiles[i] = find<RadioButton>(prefixes[i] + "DefaultFisRadioButton").Tag.ToString();
                }
            }
            // The DEMs are compared only after each has passed its own checks, so both paths are
            // set.
            if (!new DEMInfoClass(dems[0]).compare(dems[1]))
            {
                showSimpleError("The new DEM's rows, columns, cell size, extent or spatial reference differ from the old DEM's.");
                return;
            }
            // An existing DoD file counts as existing outputs. Any answer but Yes cancels without
            // changing anything.
            if (File.Exists(simulation.DoD) &&
                showSimpleQuestion("The simulation already has outputs. Overwrite them?", "Overwrite?") != DialogResult.Yes)
            {
                return;
            }

            simulation.OldDEM = dems[0];
            simulation.NewDEM = dems[1];
            simulation.OldError = errors[0];
            simulation.NewError = errors[1];
            simulation.OldFisFile = fisFiles[0];
            simulation.NewFisFile = fisFiles[1];
            simulation.OldFisInputs = new List<string>(oldFisInputs);
            simulation.NewFisInputs = new List<string>(newFisInputs);
            int format = Array.FindIndex(formatRadioButtons(), r => r.Checked);
            simulation.OutputDriver = drivers[format];
            simulation.OutputExtension = extensions[format];
            if (!simulation.run())
            {
                showSimpleError(simulation.ErrorMessage);
                return;
            }
            if (fisFiles[0] != "" || fisFiles[1] != "")
            {
                showSimpleWarning("The FIS error surfaces can't be made: their input rasters are not loaded into the project. The DoD is not thresholded.");
            }

            // Layers are added only while the add-outputs panel is enabled, which the format radio
            // buttons control. The thresholded DoD is skipped when the simulation left its path
            // empty.
            if (addOutputsPanel.Enabled)
            {
                IMap map = ((IMxDocument)application.Document).FocusMap;
                if (dodCheckBox.Checked)
                    addLayer(map, simulation.DoD);
                if (thresholdedDoDCheckBox.Checked && simulation.ThresholdedDoD != "")
                    addLayer(map, simulation.ThresholdedDoD);
            }
            DialogResult = DialogResult.OK;
        }

        private static void addLayer(IMap map, string path)
        {
            IRasterLayer layer = new RasterLayerClass();
            layer.CreateFromFilePath(path);
            map.AddLayer(layer);
        }

        #region Controls events
        private void updateFisInputsSelection(CheckedListBox clb, List<string> fisInputs, string prefix)
        {
            List<string> currentOptions = new List<string>();
            foreach (string checkedInput in clb.CheckedItems)
                currentOptions.Add(checkedInput);
            // ItemCheck fires before the check state changes, so GetItemChecked still returns the
            // old state and a checked item here is being unchecked. The caption count is off by
            // one for the same reason; for example, two checked items becoming three shows FIS
            // inputs (3).
            if (clb.GetItemChecked(clb.SelectedIndex) == true)
            {
                currentOptions.Remove(clb.SelectedItem.ToString());
                fisInputs.Remove(clb.SelectedItem.ToString());
                clb.Parent.Text = string.Format("FIS inputs ({0})", clb.CheckedIndices.Count - 1);
            }
            else
            {
                currentOptions.Add(clb.SelectedItem.ToString());
                fisInputs.Add(clb.SelectedItem.ToString());
                clb.Parent.Text = string.Format("FIS inputs ({0})", clb.CheckedIndices.Count + 1);
            }
            
            // Initialize FIS option
            if (fisOptions != null)
            {
                RadioButton defaultFisRadioButton = (RadioButton)this.Controls.Find(prefix + "DefaultFisRadioButton", true)[0];
                Label defaultFisLabel = (Label)this.Controls.Find(prefix + "DefaultFisLabel", true)[0];
                bool found = false;
                // The first enumerated .fis file whose inputs equal the new set, in any order,
                // becomes the default.
                foreach (string name in fisOptions.Keys)
                {
                    if (compareLists(fisOptions[name], currentOptions))
                    {
                        defaultFisLabel.Text = name;
                        defaultFisRadioButton.Enabled = true;
                        defaultFisRadioButton.Tag = Path.Combine(fisDirectory, name);
                        found = true;
                        break;
                    }
                }
                // With no match, the default option is disabled and its Tag cleared.
                // okButton_Click reports this as an error if the option is still chosen.
                if (!found)
                {
                    defaultFisLabel.Text = "";
                    defaultFisRadioButton.Enabled = false;
                    defaultFisRadioButton.Tag = null;
                }
            }
        }

        private void addAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every check box nested under the panel to addAllCheckBox's state.
            checkBoxes(addOutputPanel, addAllCheckBox.Checked);
        }

        private void asciiRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Each format button's handler enables or disables the add-outputs panel whenever that
            // button's checked state changes.
            addOutputsPanel.Enabled = !asciiRadioButton.Checked;
        }

        private void gifRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = !gifRadioButton.Checked;
        }

        private void hfaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = hfaRadioButton.Checked;
        }

        private void tiffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = tiffRadioButton.Checked;
        }
        #endregion
        /// <summary>
        /// Recurses into every child that is not a check box, so check boxes in nested panels are
        /// reached. Controls inside a check box are not.
        /// </summary>
        private void checkBoxes(Control parent, bool check)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is CheckBox)
                {
                    CheckBox cb = (CheckBox)c;
                    cb.Checked = check;
                }
                else
                {
                    checkBoxes(c, check);
                }
            }
        }

        private double getDefaultUniformError(Panel techniquePanel)
        {
            // Returns -1 when no check box in the panel is checked. Each box's Tag text is the key
            // passed to DefaultsClass.getUniformError.
            double result = -1.0;
            foreach (Control c in techniquePanel.Controls)
            {
                if (c is CheckBox)
                {
                    CheckBox cb = (CheckBox)c;
                    if (cb.Checked)
                    {
                        result = DefaultsClass.getUniformError(cb.Tag.ToString());
                        break;
                    }
                }
            }
            return result;
        }

        private void showSimpleError(string msg)
        {
            MessageBox.Show(this, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void showSimpleError(Exception e)
        {
            showSimpleError(String.Format("{0}\n\n{1}", e.Message, e.StackTrace));
        }

        private DialogResult showSimpleQuestion(string msg, string title)
        {
            return MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private void showSimpleWarning(string msg)
        {
            MessageBox.Show(this, msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
