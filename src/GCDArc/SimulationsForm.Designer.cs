namespace GCDArc
{
    partial class SimulationsForm
    {
        private void InitializeComponent()
        {
            this.directionsLabel = new System.Windows.Forms.Label();
            this.simulationsListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // directionsLabel
            // 
            this.directionsLabel.AutoSize = true;
            this.directionsLabel.Location = new System.Drawing.Point(12, 9);
            this.directionsLabel.Name = "directionsLabel";
            // 
            // simulationsListBox
            // 
            this.simulationsListBox.Location = new System.Drawing.Point(12, 28);
            this.simulationsListBox.Name = "simulationsListBox";
            this.simulationsListBox.Size = new System.Drawing.Size(260, 160);
            this.simulationsListBox.SelectedIndexChanged += new System.EventHandler(this.simulationsListBox_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(116, 196);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 196);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // SimulationsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 231);
            this.Controls.Add(this.directionsLabel);
            this.Controls.Add(this.simulationsListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimulationsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Simulations";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label directionsLabel;
        private System.Windows.Forms.ListBox simulationsListBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
