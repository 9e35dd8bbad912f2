/*
 * Drives ProjectForm and SegregateForm by finding their named controls and setting them as a user
 * would, then checks the rasters, CSV, saved XML and map layers that result. Start gives each test
 * an extension whose Simulation has an install folder, the test's project folder and a simulation
 * named "sim"; ProjectDialog is read from that extension. ReadBand pulls a written raster's first
 * band as floats through GDAL for cell-by-cell comparison. Forms are shown modeless and hidden at
 * the end of each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArcMap;
using GCDArc;
using Xunit;

/// <summary>
/// Configure Simulation (ProjectForm) and Budget Segregation (SegregateForm), driven through their
/// controls; the dialogs are shown modeless and none of these paths opens a message box.
/// </summary>
public class FormTests
{
    const double N = double.NaN;
    readonly string folder = TestRasters.Folder();

    public FormTests()
    {
        OSGeo.GDAL.Gdal.AllRegister();
    }

    /// <summary>
    /// Searches nested controls too and takes the first match; a missing name makes the array empty
    /// and the index throws.
    /// </summary>
    static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Selects the item before checking it; an absent item gives index -1, and SetItemChecked(-1)
    /// throws.
    /// </summary>
    static void Check(CheckedListBox clb, string item)
    {
        clb.SelectedIndex = clb.Items.IndexOf(item);
        clb.SetItemChecked(clb.SelectedIndex, true);
    }

    /// <summary>
    /// The project folder is set before the simulation name, because setProjectFolder clears the
    /// current simulation.
    /// </summary>
    GCDJITExtension Start(ArcMapApplication application)
    {
        GCDJITExtension extension = AddInTests.Extension(application);
        extension.Simulation.InstallFolder = AppDomain.CurrentDomain.BaseDirectory;
        extension.Simulation.setProjectFolder(folder);
        extension.Simulation.setSimulationName("sim");
        return extension;
    }

    static float[] ReadBand(string path)
    {
        using (OSGeo.GDAL.Dataset dataset = OSGeo.GDAL.Gdal.Open(path, OSGeo.GDAL.Access.GA_ReadOnly))
        {
            // One float per cell, row after row; pixel and line spacing of 0 let GDAL use the
            // packed layout.
            float[] values = new float[dataset.RasterXSize * dataset.RasterYSize];
            dataset.GetRasterBand(1).ReadRaster(0, 0, dataset.RasterXSize, dataset.RasterYSize, values, dataset.RasterXSize, dataset.RasterYSize, 0, 0);
            return values;
        }
    }

    [Fact]
    public void ConfigureSimulationRunsItAndAddsTheOutputsToTheMap()
    {
        ArcMapApplication application = new ArcMapApplication();
        GCDJITExtension extension = Start(application);
        // The combo indexes below rely on a_old listing before b_new, which the saved NewDEM
        // confirms.
        TestRasters.Write(Path.Combine(folder, "Input", "a_old.asc"), new double[,] { { 10, 10 }, { 10, 10 } });
        TestRasters.Write(Path.Combine(folder, "Input", "b_new.asc"), new double[,] { { 10.5, 9 }, { 10.25, 10 } });

        ProjectForm form = extension.ProjectDialog;
        form.Show();
        Find<ComboBox>(form, "oldDemComboBox").SelectedIndex = 0;
        Find<ComboBox>(form, "newDemComboBox").SelectedIndex = 1;
        // Lidar 0.15 and photogrammetry 0.2: the DoD is kept beyond 1.96 * 0.25 = 0.49.
        Find<CheckBox>(form, "oldLidarCheckBox").Checked = true;
        Find<CheckBox>(form, "newPhotogrammetryCheckBox").Checked = true;
        Find<RadioButton>(form, "tiffRadioButton").Checked = true;
        Find<CheckBox>(form, "addAllCheckBox").Checked = true;
        Find<Button>(form, "okButton").PerformClick();
        form.Hide();

        Assert.Equal(DialogResult.OK, form.DialogResult);
        SimulationClass simulation = extension.Simulation;
        // DoD = new - old: 10.5 - 10 = 0.5, 9 - 10 = -1, 10.25 - 10 = 0.25 and 0; only 0.5 and -1
        // pass the 0.49 limit, so the other two become -9999 in the thresholded output.
        Assert.Equal(new float[] { 0.5f, -1, 0.25f, 0 }, ReadBand(simulation.DoD));
        Assert.Equal(new float[] { 0.5f, -1, -9999, -9999 }, ReadBand(simulation.ThresholdedDoD));
        // Choosing the TIFF button gives outputs the ".tiff" extension.
        Assert.EndsWith(".tiff", simulation.ThresholdedDoD);
        Assert.True(File.Exists(simulation.BudgetCSV));

        // A fresh instance loads what OK saved; the lidar and photogrammetry check boxes set the
        // stored errors, compared to six decimals.
        SimulationClass saved = new SimulationClass();
        saved.setProjectFolder(folder);
        saved.setSimulationName("sim");
        Assert.True(saved.loadXML());
        Assert.Equal(0.15, saved.OldError, 6);
        Assert.Equal(0.2, saved.NewError, 6);
        Assert.Equal(Path.Combine(folder, "Input", "b_new.asc"), saved.NewDEM);

        ESRI.ArcGIS.Carto.IMap map = ((ESRI.ArcGIS.ArcMapUI.IMxDocument)application.Document).FocusMap;
        // With "add all" checked, the map gets both outputs, the DoD first and then the
        // thresholded DoD.
        Assert.Equal(2, map.LayerCount);
        Assert.Equal("DoD.tiff", map.get_Layer(0).Name);
        Assert.Equal("DoD_Thresholded.tiff", map.get_Layer(1).Name);
    }

    [Fact]
    public void DefaultFisFollowsTheCheckedInputs()
    {
        ProjectForm form = Start(new ArcMapApplication()).ProjectDialog;
        form.Show();
        CheckedListBox clb = Find<CheckedListBox>(form, "oldFisInputsCheckedListBox");
        Label label = Find<Label>(form, "oldDefaultFisLabel");
        RadioButton radio = Find<RadioButton>(form, "oldDefaultFisRadioButton");

        // One checked input gives no default FIS; with two, the label names a file made of both
        // input names and the radio button is enabled.
        Check(clb, "Slope");
        Assert.Equal("", label.Text);
        Check(clb, "PointDensity");
        Assert.Equal("SlopePointDensity.fis", label.Text);
        Assert.True(radio.Enabled);
        // The group box caption counts the checked inputs.
        Assert.Equal("FIS inputs (2)", clb.Parent.Text);

        // A third input clears the default again: empty label, disabled radio button and no Tag.
        Check(clb, "Roughness");
        Assert.Equal("", label.Text);
        Assert.False(radio.Enabled);
        Assert.Null(radio.Tag);
        Assert.Equal("FIS inputs (3)", clb.Parent.Text);
        form.Hide();
    }

    [Fact]
    public void OutputAndErrorControls()
    {
        ProjectForm form = Start(new ArcMapApplication()).ProjectDialog;
        form.Show();
        Panel addOutputsPanel = Find<Panel>(form, "addOutputsPanel");
        // ASCII and GIF outputs disable the add-outputs panel; HFA and TIFF enable it.
        Find<RadioButton>(form, "asciiRadioButton").Checked = true;
        Assert.False(addOutputsPanel.Enabled);
        Find<RadioButton>(form, "hfaRadioButton").Checked = true;
        Assert.True(addOutputsPanel.Enabled);
        Find<RadioButton>(form, "gifRadioButton").Checked = true;
        Assert.False(addOutputsPanel.Enabled);
        Find<RadioButton>(form, "tiffRadioButton").Checked = true;
        Assert.True(addOutputsPanel.Enabled);

        // "Add all" checks each individual output box.
        Find<CheckBox>(form, "addAllCheckBox").Checked = true;
        Assert.True(Find<CheckBox>(form, "dodCheckBox").Checked);
        Assert.True(Find<CheckBox>(form, "thresholdedDoDCheckBox").Checked);

        // Picking GPS for the new surface fills in an error of 0.07.
        Find<CheckBox>(form, "newGPSCheckBox").Checked = true;
        Assert.Equal("0.07", Find<TextBox>(form, "newErrorTextBox").Text);
        form.Hide();
    }

    [Fact]
    public void SegregationByMaskClasses()
    {
        SimulationClass simulation = new SimulationClass();
        simulation.setProjectFolder(folder);
        simulation.setSimulationName("sim");
        SegregateForm form = new SegregateForm();
        form.Simulation = simulation;
        string mask = TestRasters.Write(Path.Combine(folder, "mask.asc"), new double[,] { { 1, 1, 2 }, { 2, 2, N } }, 2.0);
        // The simulation has no DoD yet, so segregation fails before the mask is read.
        Assert.False(form.segregate(mask));
        Assert.Contains("no DoD", form.ErrorMessage);

        // Cells are 2 by 2, so each covers area 4. Class 1 holds 0.5 and -1: erosion area 4,
        // volume 1 * 4 = 4; deposition area 4, volume 0.5 * 4 = 2; net -2. Class 2 holds 2, -0.5
        // and a no-data DoD cell: erosion volume 2, deposition volume 8, net 6. The last cell has
        // no mask class and is left out.
        simulation.DoD = TestRasters.Write(Path.Combine(folder, "dod.asc"), new double[,] { { 0.5, -1, 2 }, { -0.5, N, 1 } }, 2.0);
        Assert.True(form.segregate(mask));
        string[] lines = File.ReadAllLines(Path.Combine(folder, "Simulations", "sim", "BudgetSegregation.csv"));
        Assert.Equal(new[] { "Class,ErosionArea,ErosionVolume,DepositionArea,DepositionVolume,NetVolume", "1,4,4,4,2,-2", "2,4,2,4,8,6" }, lines);

        // An empty path, a missing file and a 2-by-2 mask against the 2-by-3 DoD each fail with
        // their own message.
        Assert.False(form.segregate(""));
        Assert.Contains("Choose", form.ErrorMessage);
        Assert.False(form.segregate(Path.Combine(folder, "missing.asc")));
        Assert.Contains("can't be read", form.ErrorMessage);
        string other = TestRasters.Write(Path.Combine(folder, "other.asc"), new double[,] { { 1, 1 }, { 2, 2 } }, 2.0);
        Assert.False(form.segregate(other));
        Assert.Contains("differ from the DoD", form.ErrorMessage);
    }
}
