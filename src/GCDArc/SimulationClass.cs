/*
 * Holds one project and its current simulation: the folders, the options (DEMs, errors, FIS
 * settings, output format) and the paths of the outputs produced. The expected order is
 * setProjectFolder, then setSimulationName, optionally followed by loadXML, then run, which writes
 * the outputs and ends with saveXML. XMLFilename is derived from the project folder and the name,
 * so it stays empty until both are set. Each failing method returns false and stores the reason in
 * ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GCDArc
{
    /// <summary>
    /// The current project and simulation: their folders, the simulation's options and outputs, kept
    /// in the simulation's XML file. Methods return false and set ErrorMessage when they fail.
    /// </summary>
    public class SimulationClass
    {
        /// <summary>
        /// Only stored and returned here; nothing in this class reads it.
        /// </summary>
        private string installFolder = "";
        private string projectFolder = "";
        private string name = "";
        private string errorMessage = "";

        #region Options
        public string OldDEM = "";
        public string NewDEM = "";
        public double OldError;
        public double NewError;
        public string OldFisFile = "";
        public string NewFisFile = "";
        public List<string> OldFisInputs = new List<string>();
        public List<string> NewFisInputs = new List<string>();
        /// <summary>
        /// Read from the defaults when each instance is created. A fresh SimulationClass therefore
        /// carries the default output format.
        /// </summary>
        public string OutputDriver = DefaultsClass.getGeneralStr("OutputDriver");
        public string OutputExtension = DefaultsClass.getGeneralStr("OutputExtension");
        #endregion

        #region Outputs
        /// <summary>
        /// Paths of the files run produced; an empty string means none.
        /// </summary>
        public string DoD = "";
        public string ThresholdedDoD = "";
        public string BudgetCSV = "";
        #endregion

        /// <summary>
        /// Makes the project's Simulations and Input folders where they are missing and clears the
        /// current simulation.
        /// </summary>
        public bool setProjectFolder(string path)
        {
            try
            {
                // CreateDirectory succeeds when the folder already exists, so reopening a project
                // is fine.
                Directory.CreateDirectory(Path.Combine(path, "Simulations"));
                Directory.CreateDirectory(Path.Combine(path, "Input"));
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Unable to make the project folder \"{0}\": {1}", path, e.Message);
                return false;
            }
            projectFolder = path;
            // Copying from a new instance resets the options to their defaults and clears the
            // outputs.
            setOptions(new SimulationClass());
            // With the name empty, XMLFilename is empty until a simulation is named.
            name = "";
            return true;
        }

        /// <summary>
        /// Makes the simulation's folder in the project's Simulations folder.
        /// </summary>
        public bool setSimulationName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                errorMessage = "A simulation needs a name.";
                return false;
            }
            try
            {
                Directory.CreateDirectory(Path.Combine(SimulationsFolder, name));
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Unable to make the simulation folder \"{0}\": {1}", name, e.Message);
                return false;
            }
            this.name = name;
            // The options are kept for the new simulation, but the outputs are cleared because
            // they belong to the old folder.
            DoD = "";
            ThresholdedDoD = "";
            BudgetCSV = "";
            return true;
        }

        public bool loadXML()
        {
            if (!File.Exists(XMLFilename))
            {
                errorMessage = string.Format("The simulation file \"{0}\" does not exist.", XMLFilename);
                return false;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XMLFilename);
                // The values are parsed into a fresh instance and copied only at the end. A file
                // that fails partway leaves the current options untouched.
                SimulationClass read = new SimulationClass();
                // A missing element makes the indexer return null, and the resulting exception is
                // reported through the catch below. The name attribute is not read back; the name
                // stays the one already set.
                XmlElement options = (XmlElement)doc.SelectSingleNode("/Simulation/Options");
                read.OldDEM = options["OldDEM"].InnerText;
                read.NewDEM = options["NewDEM"].InnerText;
                // Invariant culture matches the way saveXML writes the errors, so "0.25" reads
                // back on any locale.
                read.OldError = double.Parse(options["OldError"].InnerText, CultureInfo.InvariantCulture);
                read.NewError = double.Parse(options["NewError"].InnerText, CultureInfo.InvariantCulture);
                read.OldFisFile = options["OldFisFile"].InnerText;
                read.NewFisFile = options["NewFisFile"].InnerText;
                foreach (XmlNode input in options["OldFisInputs"].ChildNodes)
                    read.OldFisInputs.Add(input.InnerText);
                foreach (XmlNode input in options["NewFisInputs"].ChildNodes)
                    read.NewFisInputs.Add(input.InnerText);
                read.OutputDriver = options["OutputDriver"].InnerText;
                read.OutputExtension = options["OutputExtension"].InnerText;
                XmlElement outputs = (XmlElement)doc.SelectSingleNode("/Simulation/Outputs");
                read.DoD = outputs["DoD"].InnerText;
                read.ThresholdedDoD = outputs["ThresholdedDoD"].InnerText;
                read.BudgetCSV = outputs["BudgetCSV"].InnerText;
                setOptions(read);
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Unable to read the simulation file \"{0}\": {1}", XMLFilename, e.Message);
                return false;
            }
            return true;
        }

        public bool saveXML()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement simulation = doc.CreateElement("Simulation");
                simulation.SetAttribute("name", name);
                doc.AppendChild(simulation);
                // The element names and nesting must match the ones loadXML reads, or loading
                // fails.
                XmlElement options = addElement(simulation, "Options", null);
                addElement(options, "OldDEM", OldDEM);
                addElement(options, "NewDEM", NewDEM);
                addElement(options, "OldError", OldError.ToString(CultureInfo.InvariantCulture));
                addElement(options, "NewError", NewError.ToString(CultureInfo.InvariantCulture));
                addElement(options, "OldFisFile", OldFisFile);
                addElement(options, "NewFisFile", NewFisFile);
                XmlElement oldInputs = addElement(options, "OldFisInputs", null);
                foreach (string input in OldFisInputs)
                    addElement(oldInputs, "Input", input);
                XmlElement newInputs = addElement(options, "NewFisInputs", null);
                foreach (string input in NewFisInputs)
                    addElement(newInputs, "Input", input);
                addElement(options, "OutputDriver", OutputDriver);
                addElement(options, "OutputExtension", OutputExtension);
                XmlElement outputs = addElement(simulation, "Outputs", null);
                addElement(outputs, "DoD", DoD);
                addElement(outputs, "ThresholdedDoD", ThresholdedDoD);
                addElement(outputs, "BudgetCSV", BudgetCSV);
                // Saving needs a name and project, since XMLFilename is empty otherwise.
                doc.Save(XMLFilename);
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Unable to write the simulation file \"{0}\": {1}", XMLFilename, e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The DoD and its budget CSV and, when both DEMs use uniform errors, the DoD thresholded at
        /// the default confidence, in the simulation's folder; then the XML file.
        /// </summary>
        public bool run()
        {
            // The name alone is checked; the DEM paths and errors are passed on as they stand.
            if (name == "")
            {
                errorMessage = "There is no current simulation: make or load one first.";
                return false;
            }
            string folder = Path.GetDirectoryName(XMLFilename);
            float noData = (float)DefaultsClass.getGeneralDbl("NoData");
            try
            {
                // The output paths are set before any file is written, so after a failure they may
                // point at files that were not made. The XML is not saved in that case.
                DoD = Path.Combine(folder, "DoD" + OutputExtension);
                BudgetCSV = Path.Combine(folder, "Budget.csv");
                // Cleared first so a FIS run leaves it empty. SegregateForm then falls back to the
                // plain DoD.
                ThresholdedDoD = "";
                using (DoDClass dod = new DoDClass(DoD, OutputDriver, noData, OldDEM, NewDEM))
                {
                    if (!dod.writeCSV(BudgetCSV))
                    {
                        errorMessage = string.Format("Unable to write the budget \"{0}\".", BudgetCSV);
                        return false;
                    }
                }
                // Thresholding uses the uniform errors, so it runs only when neither DEM has a FIS
                // file.
                if (OldFisFile == "" && NewFisFile == "")
                {
                    ThresholdedDoD = Path.Combine(folder, "DoD_Thresholded" + OutputExtension);
                    new CIThresholdUniformClass(ThresholdedDoD, OutputDriver, noData, DoD, (float)OldError, (float)NewError,
                        (float)DefaultsClass.getGeneralDbl("Confidence")).Dispose();
                }
            }
            catch (ApplicationException e)
            {
                errorMessage = e.Message;
                return false;
            }
            // Success depends on the XML being written, so a run whose outputs exist can still
            // return false here.
            return saveXML();
        }

        private void setOptions(SimulationClass from)
        {
            OldDEM = from.OldDEM;
            NewDEM = from.NewDEM;
            OldError = from.OldError;
            NewError = from.NewError;
            OldFisFile = from.OldFisFile;
            NewFisFile = from.NewFisFile;
            // The lists are shared with the source instance, not copied. Every caller passes an
            // instance it then drops.
            OldFisInputs = from.OldFisInputs;
            NewFisInputs = from.NewFisInputs;
            OutputDriver = from.OutputDriver;
            OutputExtension = from.OutputExtension;
            DoD = from.DoD;
            ThresholdedDoD = from.ThresholdedDoD;
            BudgetCSV = from.BudgetCSV;
        }

        private static XmlElement addElement(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            // Empty values are written as empty elements, whose InnerText loadXML reads back as
            // "".
            if (!string.IsNullOrEmpty(text))
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        #region Getters/Setters

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public string InstallFolder
        {
            get { return installFolder; }
            set { installFolder = value; }
        }

        public string Name
        {
            get { return name; }
        }

        public string ProjectFolder
        {
            get { return projectFolder; }
        }

        /// <summary>
        /// Empty while no project is set.
        /// </summary>
        public string SimulationsFolder
        {
            get { return projectFolder == "" ? "" : Path.Combine(projectFolder, "Simulations"); }
        }

        /// <summary>
        /// Empty while no simulation is set.
        /// </summary>
        public string XMLFilename
        {
            // Example: project folder P and name a give P\Simulations\a\a.xml.
            get { return name == "" ? "" : Path.Combine(Path.Combine(SimulationsFolder, name), name + ".xml"); }
        }

        #endregion
    }
}
