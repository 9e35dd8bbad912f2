namespace GCDArc
{
    partial class SegregateForm
    {
        private void InitializeComponent()
        {
            this.maskLabel = new System.Windows.Forms.Label();
            this.maskTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.resultsListView = new System.Windows.Forms.ListView();
            this.okButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // maskLabel
            // 
            this.maskLabel.AutoSize = true;
            this.maskLabel.Location = new System.Drawing.Point(12, 15);
            this.maskLabel.Name = "maskLabel";
            this.maskLabel.Text = "Mask:";
            // 
            // maskTextBox
            // 
            this.maskTextBox.Location = new System.Drawing.Point(60, 12);
            this.maskTextBox.Name = "maskTextBox";
            this.maskTextBox.Size = new System.Drawing.Size(430, 20);
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(497, 10);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // resultsListView
            // 
            this.resultsListView.Columns.Add("Class", 70);
            this.resultsListView.Columns.Add("Erosion area", 95);
            this.resultsListView.Columns.Add("Erosion volume", 100);
            this.resultsListView.Columns.Add("Deposition area", 100);
            this.resultsListView.Columns.Add("Deposition volume", 110);
            this.resultsListView.Columns.Add("Net volume", 80);
            this.resultsListView.Location = new System.Drawing.Point(12, 42);
            this.resultsListView.Name = "resultsListView";
            this.resultsListView.Size = new System.Drawing.Size(560, 200);
            this.resultsListView.View = System.Windows.Forms.View.Details;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(416, 252);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(497, 252);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // SegregateForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(584, 287);
            this.Controls.Add(this.maskLabel);
            this.Controls.Add(this.maskTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.resultsListView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SegregateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Budget Segregation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label maskLabel;
        private System.Windows.Forms.TextBox maskTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.ListView resultsListView;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button closeButton;
    }
}
