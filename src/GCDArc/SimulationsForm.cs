/*
 * Fills a fixed-size dialog's list with the names of the immediate subfolders of the folder given
 * to SimulationsFolder and shows the Directions text above it. SimulationName returns the selected
 * folder name. OK starts disabled and is enabled only while a row is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GCDArc
{
    /// <summary>
    /// Lists the simulations (subfolders) of a project's simulations folder to choose one.
    /// </summary>
    public partial class SimulationsForm : Form
    {
        public SimulationsForm()
        {
            InitializeComponent();
        }

        public string Directions
        {
            get { return directionsLabel.Text; }
            set { directionsLabel.Text = value; }
        }

        public string SimulationsFolder
        {
            set
            {
                simulationsListBox.Items.Clear();
                // A missing folder leaves the list empty, so nothing can be chosen and
                // SimulationName stays empty.
                if (Directory.Exists(value))
                    foreach (string folder in Directory.GetDirectories(value))
                        simulationsListBox.Items.Add(Path.GetFileName(folder));
            }
        }

        /// <summary>
        /// Empty while none is chosen.
        /// </summary>
        public string SimulationName
        {
            get { return simulationsListBox.SelectedItem == null ? "" : simulationsListBox.SelectedItem.ToString(); }
        }

        private void simulationsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, which disables OK again.
            okButton.Enabled = simulationsListBox.SelectedIndex >= 0;
        }
    }
}
