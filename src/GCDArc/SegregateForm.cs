/*
 * Dialog that splits a simulation's change budget by the classes of a mask raster. Browse only
 * fills the mask path. OK runs segregate, which checks the DoD and the mask, then reads both first
 * bands into arrays that line up cell by cell. It sums erosion and deposition per class, fills the
 * list view and writes a CSV. Simulation must be set before OK. On failure segregate returns false
 * and leaves the reason in ErrorMessage, which the OK handler shows. The form stays open either
 * way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace GCDArc
{
    /// <summary>
    /// Segregates the current simulation's change budget by the classes (cell values) of a mask
    /// raster on the DoD's grid.
    /// </summary>
    public partial class SegregateForm : Form
    {
        /// <summary>
        /// Dereferenced by segregate without a null check, so it must be assigned first.
        /// </summary>
        private SimulationClass simulation;
        /// <summary>
        /// Holds the reason for the last failure; a success does not clear it.
        /// </summary>
        private string errorMessage = "";

        public SegregateForm()
        {
            InitializeComponent();
        }

        public SimulationClass Simulation
        {
            get { return simulation; }
            set { simulation = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog maskDialog = new OpenFileDialog();
            maskDialog.Title = "Select a mask raster";
            if (maskDialog.ShowDialog(this) == DialogResult.OK)
                maskTextBox.Text = maskDialog.FileName;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!segregate(maskTextBox.Text))
                MessageBox.Show(this, errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Per mask class, the erosion and deposition area and volume and the net volume of the
        /// thresholded DoD, or of the DoD where there is none, shown and written to the simulation's
        /// folder as BudgetSegregation.csv. Cells without data in either raster are left out.
        /// </summary>
        public bool segregate(string maskPath)
        {
            // An empty string means the output was not produced. The thresholded DoD is preferred,
            // and the plain DoD is the fallback.
            string dod = simulation.ThresholdedDoD != "" ? simulation.ThresholdedDoD : simulation.DoD;
            if (dod == "" || !File.Exists(dod))
            {
                errorMessage = "The simulation has no DoD: run it with Configure Simulation first.";
                return false;
            }
            if (maskPath == "")
            {
                errorMessage = "Choose a mask raster.";
                return false;
            }
            if (!new DEMInfoClass(maskPath).Valid)
            {
                errorMessage = string.Format("The mask \"{0}\" can't be read.", maskPath);
                return false;
            }
            DEMInfoClass dodInfo = new DEMInfoClass(dod);
            // The grids must match so that index i names the same cell in both arrays read below.
            if (!dodInfo.compare(maskPath))
            {
                errorMessage = "The mask's rows, columns, cell size, extent or spatial reference differ from the DoD's.";
                return false;
            }

            float[] changes = readBand(dod);
            float[] classes = readBand(maskPath);
            // Math.Abs keeps the area positive when the cell height is negative: 0.5 by -0.5 gives
            // 0.25.
            double cellArea = Math.Abs(dodInfo.CellWidth * dodInfo.CellHeight);
            // Per class: erosion area, erosion volume, deposition area, deposition volume.
            SortedDictionary<float, double[]> budgets = new SortedDictionary<float, double[]>();
            // Example with cellArea 0.25: a change of -0.2 in class 3 adds 0.25 to its erosion
            // area and 0.05 to its erosion volume.
            for (int i = 0; i < changes.Length; i++)
            {
                if (float.IsNaN(changes[i]) || float.IsNaN(classes[i]))
                    continue;
                // A class is created even when its only cells have zero change, so it is listed
                // with all zeros.
                if (!budgets.ContainsKey(classes[i]))
                    budgets[classes[i]] = new double[4];
                // Columns 0 and 1 are erosion, columns 2 and 3 are deposition. A zero change
                // selects 2 but is skipped below.
                int column = changes[i] < 0 ? 0 : 2;
                if (changes[i] != 0)
                {
                    budgets[classes[i]][column] += cellArea;
                    budgets[classes[i]][column + 1] += Math.Abs(changes[i]) * cellArea;
                }
            }

            resultsListView.Items.Clear();
            List<string> lines = new List<string>();
            lines.Add("Class,ErosionArea,ErosionVolume,DepositionArea,DepositionVolume,NetVolume");
            // SortedDictionary yields the classes in ascending order, so the rows are sorted by
            // class value.
            foreach (KeyValuePair<float, double[]> budget in budgets)
            {
                double[] b = budget.Value;
                // Net volume is deposition volume minus erosion volume: 1.5 deposited and 0.5
                // eroded gives 1.
                string[] row = { budget.Key.ToString(CultureInfo.InvariantCulture), format(b[0]), format(b[1]), format(b[2]), format(b[3]), format(b[3] - b[1]) };
                resultsListView.Items.Add(new ListViewItem(row));
                lines.Add(string.Join(",", row));
            }
            // Written beside the simulation's XML file. WriteAllLines replaces any earlier file.
            string csv = Path.Combine(Path.GetDirectoryName(simulation.XMLFilename), "BudgetSegregation.csv");
            try
            {
                File.WriteAllLines(csv, lines.ToArray());
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Unable to write \"{0}\": {1}", csv, e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rounds to six decimals and uses a dot as the separator: 0.1234567 becomes "0.123457".
        /// </summary>
        private static string format(double value)
        {
            return Math.Round(value, 6).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Band 1 as floats, NaN where it has no data.
        /// </summary>
        private static float[] readBand(string path)
        {
            using (OSGeo.GDAL.Dataset dataset = OSGeo.GDAL.Gdal.Open(path, OSGeo.GDAL.Access.GA_ReadOnly))
            {
                int columns = dataset.RasterXSize, rows = dataset.RasterYSize;
                // The whole band is read at once, as columns × rows floats in row order.
                float[] values = new float[columns * rows];
                OSGeo.GDAL.Band band = dataset.GetRasterBand(1);
                band.ReadRaster(0, 0, columns, rows, values, columns, rows, 0, 0);
                double noData;
                int hasNoData;
                band.GetNoDataValue(out noData, out hasNoData);
                // Cells are marked only when the band declares a nodata value. The comparison is
                // made at float precision to match the float buffer.
                if (hasNoData == 1)
                    for (int i = 0; i < values.Length; i++)
                        if (values[i] == (float)noData)
                            values[i] = float.NaN;
                return values;
            }
        }
    }
}
