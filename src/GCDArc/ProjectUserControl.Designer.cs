namespace GCDArc
{
    partial class ProjectUserControl
    {
        private void InitializeComponent()
        {
            this.projectLabel = new System.Windows.Forms.Label();
            this.projectNameLabel = new System.Windows.Forms.Label();
            this.simulationLabel = new System.Windows.Forms.Label();
            this.simulationNameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // projectLabel
            // 
            this.projectLabel.AutoSize = true;
            this.projectLabel.Location = new System.Drawing.Point(3, 3);
            this.projectLabel.Name = "projectLabel";
            this.projectLabel.Text = "Project:";
            // 
            // projectNameLabel
            // 
            this.projectNameLabel.Location = new System.Drawing.Point(62, 3);
            this.projectNameLabel.Name = "projectNameLabel";
            this.projectNameLabel.Size = new System.Drawing.Size(110, 20);
            // 
            // simulationLabel
            // 
            this.simulationLabel.AutoSize = true;
            this.simulationLabel.Location = new System.Drawing.Point(178, 3);
            this.simulationLabel.Name = "simulationLabel";
            this.simulationLabel.Text = "Simulation:";
            // 
            // simulationNameLabel
            // 
            this.simulationNameLabel.Location = new System.Drawing.Point(266, 3);
            this.simulationNameLabel.Name = "simulationNameLabel";
            this.simulationNameLabel.Size = new System.Drawing.Size(110, 20);
            // 
            // ProjectUserControl
            // 
            this.Controls.Add(this.projectLabel);
            this.Controls.Add(this.projectNameLabel);
            this.Controls.Add(this.simulationLabel);
            this.Controls.Add(this.simulationNameLabel);
            this.Name = "ProjectUserControl";
            this.Size = new System.Drawing.Size(380, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label projectLabel;
        private System.Windows.Forms.Label projectNameLabel;
        private System.Windows.Forms.Label simulationLabel;
        private System.Windows.Forms.Label simulationNameLabel;
    }
}
