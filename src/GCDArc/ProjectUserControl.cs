using System.Windows.Forms;

namespace GCDArc
{
    /// <summary>
    /// Shows the current project's and simulation's names on the toolbar.
    /// </summary>
    public partial class ProjectUserControl : UserControl
    {
        public ProjectUserControl()
        {
            InitializeComponent();
        }

        public string ProjectName
        {
            get { return projectNameLabel.Text; }
            set { projectNameLabel.Text = value; }
        }

        public string SimulationName
        {
            get { return simulationNameLabel.Text; }
            set { simulationNameLabel.Text = value; }
        }
    }
}
