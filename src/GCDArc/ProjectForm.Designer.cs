namespace GCDArc
{
    partial class ProjectForm
    {
        private void InitializeComponent()
        {
            this.outputFormatGroupBox = new System.Windows.Forms.GroupBox();
            this.asciiRadioButton = new System.Windows.Forms.RadioButton();
            this.gifRadioButton = new System.Windows.Forms.RadioButton();
            this.hfaRadioButton = new System.Windows.Forms.RadioButton();
            this.tiffRadioButton = new System.Windows.Forms.RadioButton();
            this.addOutputsPanel = new System.Windows.Forms.Panel();
            this.addAllCheckBox = new System.Windows.Forms.CheckBox();
            this.addOutputPanel = new System.Windows.Forms.Panel();
            this.dodCheckBox = new System.Windows.Forms.CheckBox();
            this.thresholdedDoDCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.Controls.Add(this.createDemGroupBox("old", "Old DEM", 12));
            this.Controls.Add(this.createDemGroupBox("new", "New DEM", 364));
            // 
            // outputFormatGroupBox
            // 
            this.outputFormatGroupBox.Controls.Add(this.asciiRadioButton);
            this.outputFormatGroupBox.Controls.Add(this.gifRadioButton);
            this.outputFormatGroupBox.Controls.Add(this.hfaRadioButton);
            this.outputFormatGroupBox.Controls.Add(this.tiffRadioButton);
            this.outputFormatGroupBox.Location = new System.Drawing.Point(12, 418);
            this.outputFormatGroupBox.Name = "outputFormatGroupBox";
            this.outputFormatGroupBox.Size = new System.Drawing.Size(340, 70);
            this.outputFormatGroupBox.Text = "Output format";
            // 
            // asciiRadioButton
            // 
            this.asciiRadioButton.Location = new System.Drawing.Point(10, 18);
            this.asciiRadioButton.Name = "asciiRadioButton";
            this.asciiRadioButton.Size = new System.Drawing.Size(150, 20);
            this.asciiRadioButton.Text = "ASCII grid (.asc)";
            this.asciiRadioButton.CheckedChanged += new System.EventHandler(this.asciiRadioButton_CheckedChanged);
            // 
            // gifRadioButton
            // 
            this.gifRadioButton.Location = new System.Drawing.Point(10, 42);
            this.gifRadioButton.Name = "gifRadioButton";
            this.gifRadioButton.Size = new System.Drawing.Size(150, 20);
            this.gifRadioButton.Text = "GIF (.gif)";
            this.gifRadioButton.CheckedChanged += new System.EventHandler(this.gifRadioButton_CheckedChanged);
            // 
            // hfaRadioButton
            // 
            this.hfaRadioButton.Location = new System.Drawing.Point(170, 18);
            this.hfaRadioButton.Name = "hfaRadioButton";
            this.hfaRadioButton.Size = new System.Drawing.Size(160, 20);
            this.hfaRadioButton.Text = "Erdas Imagine (.img)";
            this.hfaRadioButton.CheckedChanged += new System.EventHandler(this.hfaRadioButton_CheckedChanged);
            // 
            // tiffRadioButton
            // 
            this.tiffRadioButton.Location = new System.Drawing.Point(170, 42);
            this.tiffRadioButton.Name = "tiffRadioButton";
            this.tiffRadioButton.Size = new System.Drawing.Size(160, 20);
            this.tiffRadioButton.Text = "GeoTIFF (.tiff)";
            this.tiffRadioButton.CheckedChanged += new System.EventHandler(this.tiffRadioButton_CheckedChanged);
            // 
            // addOutputsPanel
            // 
            this.addOutputsPanel.Controls.Add(this.addAllCheckBox);
            this.addOutputsPanel.Controls.Add(this.addOutputPanel);
            this.addOutputsPanel.Location = new System.Drawing.Point(364, 418);
            this.addOutputsPanel.Name = "addOutputsPanel";
            this.addOutputsPanel.Size = new System.Drawing.Size(340, 70);
            // 
            // addAllCheckBox
            // 
            this.addAllCheckBox.Location = new System.Drawing.Point(0, 0);
            this.addAllCheckBox.Name = "addAllCheckBox";
            this.addAllCheckBox.Size = new System.Drawing.Size(300, 20);
            this.addAllCheckBox.Text = "Add all outputs to the map";
            this.addAllCheckBox.CheckedChanged += new System.EventHandler(this.addAllCheckBox_CheckedChanged);
            // 
            // addOutputPanel
            // 
            this.addOutputPanel.Controls.Add(this.dodCheckBox);
            this.addOutputPanel.Controls.Add(this.thresholdedDoDCheckBox);
            this.addOutputPanel.Location = new System.Drawing.Point(16, 22);
            this.addOutputPanel.Name = "addOutputPanel";
            this.addOutputPanel.Size = new System.Drawing.Size(320, 46);
            // 
            // dodCheckBox
            // 
            this.dodCheckBox.Location = new System.Drawing.Point(0, 0);
            this.dodCheckBox.Name = "dodCheckBox";
            this.dodCheckBox.Size = new System.Drawing.Size(300, 20);
            this.dodCheckBox.Text = "DoD";
            // 
            // thresholdedDoDCheckBox
            // 
            this.thresholdedDoDCheckBox.Location = new System.Drawing.Point(0, 22);
            this.thresholdedDoDCheckBox.Name = "thresholdedDoDCheckBox";
            this.thresholdedDoDCheckBox.Size = new System.Drawing.Size(300, 20);
            this.thresholdedDoDCheckBox.Text = "Thresholded DoD";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(548, 498);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(629, 498);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // ProjectForm
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(716, 533);
            this.Controls.Add(this.outputFormatGroupBox);
            this.Controls.Add(this.addOutputsPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Simulation";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The controls of one DEM, named by prefix ("old" or "new"): {prefix}DemComboBox,
        /// {prefix}UniformErrorRadioButton, {prefix}ErrorTextBox, {prefix}TechniquePanel (a CheckBox
        /// per survey technique, Tag = its key), {prefix}DefaultFisRadioButton, {prefix}DefaultFisLabel
        /// and {prefix}FisInputsCheckedListBox in a GroupBox.
        /// </summary>
        private System.Windows.Forms.GroupBox createDemGroupBox(string prefix, string title, int left)
        {
            System.Windows.Forms.GroupBox demGroupBox = new System.Windows.Forms.GroupBox();
            demGroupBox.Location = new System.Drawing.Point(left, 12);
            demGroupBox.Name = prefix + "GroupBox";
            demGroupBox.Size = new System.Drawing.Size(340, 400);
            demGroupBox.Text = title;

            System.Windows.Forms.ComboBox demComboBox = new System.Windows.Forms.ComboBox();
            demComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            demComboBox.Location = new System.Drawing.Point(10, 20);
            demComboBox.Name = prefix + "DemComboBox";
            demComboBox.Size = new System.Drawing.Size(320, 21);

            System.Windows.Forms.RadioButton uniformErrorRadioButton = new System.Windows.Forms.RadioButton();
            uniformErrorRadioButton.Checked = true;
            uniformErrorRadioButton.Location = new System.Drawing.Point(10, 50);
            uniformErrorRadioButton.Name = prefix + "UniformErrorRadioButton";
            uniformErrorRadioButton.Size = new System.Drawing.Size(105, 20);
            uniformErrorRadioButton.Text = "Uniform error";

            System.Windows.Forms.TextBox errorTextBox = new System.Windows.Forms.TextBox();
            errorTextBox.Location = new System.Drawing.Point(120, 49);
            errorTextBox.Name = prefix + "ErrorTextBox";
            errorTextBox.Size = new System.Drawing.Size(80, 20);

            System.Windows.Forms.Panel techniquePanel = new System.Windows.Forms.Panel();
            techniquePanel.Location = new System.Drawing.Point(28, 74);
            techniquePanel.Name = prefix + "TechniquePanel";
            techniquePanel.Size = new System.Drawing.Size(300, 92);
            string[] techniques = { "TotalStation", "GPS", "Lidar", "GreenLidar", "TLS", "MultiBeam", "Photogrammetry", "Radar" };
            for (int i = 0; i < techniques.Length; i++)
            {
                System.Windows.Forms.CheckBox techniqueCheckBox = new System.Windows.Forms.CheckBox();
                techniqueCheckBox.Location = new System.Drawing.Point(150 * (i % 2), 22 * (i / 2));
                techniqueCheckBox.Name = prefix + techniques[i] + "CheckBox";
                techniqueCheckBox.Size = new System.Drawing.Size(145, 20);
                techniqueCheckBox.Tag = techniques[i];
                techniqueCheckBox.Text = techniques[i];
                techniqueCheckBox.CheckedChanged += new System.EventHandler(this.techniqueCheckBox_CheckedChanged);
                techniquePanel.Controls.Add(techniqueCheckBox);
            }

            System.Windows.Forms.RadioButton defaultFisRadioButton = new System.Windows.Forms.RadioButton();
            defaultFisRadioButton.Enabled = false;
            defaultFisRadioButton.Location = new System.Drawing.Point(10, 172);
            defaultFisRadioButton.Name = prefix + "DefaultFisRadioButton";
            defaultFisRadioButton.Size = new System.Drawing.Size(105, 20);
            defaultFisRadioButton.Text = "Default FIS:";

            System.Windows.Forms.Label defaultFisLabel = new System.Windows.Forms.Label();
            defaultFisLabel.Location = new System.Drawing.Point(120, 175);
            defaultFisLabel.Name = prefix + "DefaultFisLabel";
            defaultFisLabel.Size = new System.Drawing.Size(210, 15);

            System.Windows.Forms.GroupBox fisInputsGroupBox = new System.Windows.Forms.GroupBox();
            fisInputsGroupBox.Location = new System.Drawing.Point(10, 200);
            fisInputsGroupBox.Name = prefix + "FisInputsGroupBox";
            fisInputsGroupBox.Size = new System.Drawing.Size(320, 190);
            fisInputsGroupBox.Text = "FIS inputs (0)";

            System.Windows.Forms.CheckedListBox fisInputsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            fisInputsCheckedListBox.CheckOnClick = true;
            fisInputsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            fisInputsCheckedListBox.Name = prefix + "FisInputsCheckedListBox";
            fisInputsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.fisInputsCheckedListBox_ItemCheck);
            fisInputsGroupBox.Controls.Add(fisInputsCheckedListBox);

            demGroupBox.Controls.Add(demComboBox);
            demGroupBox.Controls.Add(uniformErrorRadioButton);
            demGroupBox.Controls.Add(errorTextBox);
            demGroupBox.Controls.Add(techniquePanel);
            demGroupBox.Controls.Add(defaultFisRadioButton);
            demGroupBox.Controls.Add(defaultFisLabel);
            demGroupBox.Controls.Add(fisInputsGroupBox);
            return demGroupBox;
        }

        private System.Windows.Forms.GroupBox outputFormatGroupBox;
        private System.Windows.Forms.RadioButton asciiRadioButton;
        private System.Windows.Forms.RadioButton gifRadioButton;
        private System.Windows.Forms.RadioButton hfaRadioButton;
        private System.Windows.Forms.RadioButton tiffRadioButton;
        private System.Windows.Forms.Panel addOutputsPanel;
        private System.Windows.Forms.CheckBox addAllCheckBox;
        private System.Windows.Forms.Panel addOutputPanel;
        private System.Windows.Forms.CheckBox dodCheckBox;
        private System.Windows.Forms.CheckBox thresholdedDoDCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
