/*
 * Exercises the add-in through an ArcMapApplication object: the simulation's folders, names, XML
 * round trip and error messages, which commands are enabled at each stage, how names reach the
 * project tool control, and how DEMInfoClass reads and compares grids. The extension is looked up
 * by class id, and its Simulation is the one the commands on the same application consult, since
 * changing it flips their Enabled values. Each test gets a new temporary folder, so the
 * "Simulations" and "Input" folders one test creates are not seen by another.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.esriSystem;
using GCDArc;
using Xunit;

/// <summary>
/// The add-in through the ArcMap stand-in's application object, as the host joins it.
/// </summary>
public class AddInTests
{
    /// <summary>
    /// NaN marks a no-data cell in the grids passed to TestRasters.Write, which writes it as -9999.
    /// </summary>
    const double N = double.NaN;
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets its own new folder.
    /// </summary>
    readonly string folder = TestRasters.Folder();

    public AddInTests()
    {
        // Registers every GDAL driver; being in the constructor, it runs before each test.
        OSGeo.GDAL.Gdal.AllRegister();
    }

    /// <summary>
    /// Looks the extension up by its ProgID in a UID and casts it, so tests and FormTests.Start
    /// reach the same Simulation the commands see.
    /// </summary>
    internal static GCDJITExtension Extension(ArcMapApplication application)
    {
        UID id = new UIDClass();
        id.Value = "GCDArc.GCDJITExtension";
        return (GCDJITExtension)application.FindExtensionByCLSID(id);
    }

    static GCDCommand Command(ArcMapApplication application, int subType)
    {
        // SetSubType comes before OnCreate, so the command knows which of the numbered commands it
        // is when it joins the application.
        GCDCommand command = (GCDCommand)ArcMapApplication.Create("GCDArc.GCDCommand");
        command.SetSubType(subType);
        command.OnCreate(application);
        return command;
    }

    [Fact]
    public void SimulationFoldersNamesAndXml()
    {
        SimulationClass simulation = new SimulationClass();
        // A valid project folder gets its "Simulations" and "Input" subfolders created by
        // setProjectFolder.
        Assert.True(simulation.setProjectFolder(folder));
        Assert.True(Directory.Exists(Path.Combine(folder, "Simulations")));
        Assert.True(Directory.Exists(Path.Combine(folder, "Input")));
        Assert.Equal(Path.Combine(folder, "Simulations"), simulation.SimulationsFolder);

        // Naming a simulation makes its own subfolder, and the XML file takes the simulation's
        // name: Simulations/first/first.xml.
        Assert.True(simulation.setSimulationName("first"));
        Assert.True(Directory.Exists(Path.Combine(folder, "Simulations", "first")));
        Assert.Equal(Path.Combine(folder, "Simulations", "first", "first.xml"), simulation.XMLFilename);

        simulation.OldDEM = "old.tif";
        simulation.NewError = 0.25;
        simulation.NewFisFile = "a.fis";
        simulation.NewFisInputs.Add("Slope");
        simulation.OutputDriver = "HFA";
        simulation.DoD = "DoD.img";
        Assert.True(simulation.saveXML());

        // A second instance reads the file back; OldFisFile was never set, so unset strings come
        // back as "" rather than null.
        SimulationClass read = new SimulationClass();
        read.setProjectFolder(folder);
        read.setSimulationName("first");
        Assert.True(read.loadXML());
        Assert.Equal("old.tif", read.OldDEM);
        Assert.Equal(0.25, read.NewError);
        Assert.Equal("a.fis", read.NewFisFile);
        Assert.Equal("", read.OldFisFile);
        Assert.Equal(new[] { "Slope" }, read.NewFisInputs);
        Assert.Equal("HFA", read.OutputDriver);
        Assert.Equal("DoD.img", read.DoD);

        // A new project clears the current simulation.
        Assert.True(read.setProjectFolder(folder));
        Assert.Equal("", read.Name);
        Assert.Equal("", read.OldDEM);
    }

    [Fact]
    public void SimulationFailuresSayWhy()
    {
        SimulationClass simulation = new SimulationClass();
        string file = Path.Combine(folder, "file");
        File.WriteAllText(file, "");
        // A plain file where a folder is expected is rejected, and the message names that path.
        Assert.False(simulation.setProjectFolder(file));
        Assert.Contains(file, simulation.ErrorMessage);

        simulation.setProjectFolder(folder);
        // run fails before any simulation is named; the same applies to an empty name.
        Assert.False(simulation.run());
        Assert.Contains("no current simulation", simulation.ErrorMessage);
        Assert.False(simulation.setSimulationName(""));
        Assert.Contains("name", simulation.ErrorMessage);

        simulation.setSimulationName("missing");
        Assert.False(simulation.loadXML());
        Assert.Contains("does not exist", simulation.ErrorMessage);
        // An unclosed "<Simulation>" makes the file exist but not parse, giving the read error
        // instead of the missing-file one.
        File.WriteAllText(simulation.XMLFilename, "<Simulation>");
        Assert.False(simulation.loadXML());
        Assert.Contains("Unable to read", simulation.ErrorMessage);

        // Removing the simulation's folder leaves saveXML nowhere to write.
        Directory.Delete(Path.GetDirectoryName(simulation.XMLFilename), true);
        Assert.False(simulation.saveXML());
        Assert.Contains("Unable to write", simulation.ErrorMessage);
    }

    [Fact]
    public void CommandsNeedAProjectAndSegregationTheSimulationXml()
    {
        ArcMapApplication application = new ArcMapApplication();
        // Twelve slots so that index i holds subtype i for 1 to 11; slot 0 is left null.
        GCDCommand[] commands = new GCDCommand[12];
        for (int i = 1; i <= 11; i++)
            commands[i] = Command(application, i);
        // With no project, subtypes 3 to 6 and 8 are disabled while subtype 1 is enabled.
        for (int i = 3; i <= 6; i++)
            Assert.False(commands[i].Enabled);
        Assert.False(commands[8].Enabled);
        Assert.True(commands[1].Enabled);

        SimulationClass simulation = Extension(application).Simulation;
        simulation.setProjectFolder(folder);
        // Setting the project folder enables 3 to 6 but not 7 or 9.
        for (int i = 3; i <= 6; i++)
            Assert.True(commands[i].Enabled);
        Assert.False(commands[7].Enabled);
        Assert.False(commands[9].Enabled);

        simulation.setSimulationName("sim");
        // Naming the simulation alone is not enough for subtype 8; it becomes enabled only once
        // the XML is saved.
        Assert.False(commands[8].Enabled);
        simulation.saveXML();
        Assert.True(commands[8].Enabled);
    }

    [Fact]
    public void ProjectAndSimulationNamesReachTheToolControl()
    {
        ArcMapApplication application = new ArcMapApplication();
        ProjectToolControl tool = (ProjectToolControl)ArcMapApplication.Create("GCDArc.ProjectToolControl");
        tool.OnCreate(application);
        // The host may poll Enabled before it asks for the control's window.
        Assert.True(tool.Enabled);
        // hWnd is turned back into its WinForms control, the ProjectUserControl the host would
        // embed.
        ProjectUserControl shown = (ProjectUserControl)Control.FromHandle(new IntPtr(tool.hWnd));

        GCDJITExtension extension = Extension(application);
        // Setting the names on the extension updates the shown control with no other call.
        extension.ProjectName = "river";
        extension.SimulationName = "flood";
        Assert.Equal("river", shown.ProjectName);
        Assert.Equal("flood", shown.SimulationName);
        Assert.True(tool.Enabled);
    }

    [Fact]
    public void DEMInfoReadsAndComparesGrids()
    {
        // Two rows of three cells of size 2 with left edge 100.123456 and bottom 0: Left rounds to
        // 100.123 (three decimals by default), Right = 100.123 + 3 * 2 = 106.123, Top = 0 + 2 * 2
        // = 4, and CellHeight is negative because rows run top-down.
        string dem = TestRasters.Write(Path.Combine(folder, "dem.asc"), new double[,] { { 1, 2, 3 }, { 4, 5, N } }, 2.0, 100.123456);
        DEMInfoClass info = new DEMInfoClass(dem);
        Assert.True(info.Valid);
        Assert.Equal(2, info.Rows);
        Assert.Equal(3, info.Columns);
        Assert.Equal(2.0, info.CellWidth);
        Assert.Equal(-2.0, info.CellHeight);
        Assert.Equal(100.123, info.Left);
        Assert.Equal(106.123, info.Right);
        Assert.Equal(4.0, info.Top);
        Assert.Equal(0.0, info.Bottom);
        Assert.True(info.HasNoData);
        // The writer always declares -9999 as no data, and the file carries no spatial reference,
        // hence "Unknown".
        Assert.Equal(-9999.0, info.NoData);
        Assert.Equal("Unknown", info.SpatialReference);

        string same = TestRasters.Write(Path.Combine(folder, "same.asc"), new double[,] { { 0, 0, 0 }, { 0, 0, 0 } }, 2.0, 100.123456);
        // shifted moves the left edge to 101 and smaller has two columns, so each fails against
        // the 3-column grid at 100.123.
        string shifted = TestRasters.Write(Path.Combine(folder, "shifted.asc"), new double[,] { { 0, 0, 0 }, { 0, 0, 0 } }, 2.0, 101);
        string smaller = TestRasters.Write(Path.Combine(folder, "smaller.asc"), new double[,] { { 0, 0 }, { 0, 0 } }, 2.0, 100.123456);
        Assert.True(info.compare(same));
        Assert.False(info.compare(shifted));
        Assert.False(info.compare(smaller));
        // Both corners are rounded to this instance's precision.
        Assert.True(new DEMInfoClass(dem, 2).compare(same));

        // A missing file gives an invalid instance rather than an exception.
        Assert.False(new DEMInfoClass(Path.Combine(folder, "missing.asc")).Valid);
    }
}
