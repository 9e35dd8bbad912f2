using System.Windows.Forms;

namespace GCDArc
{
    /// <summary>
    /// Asks for one line of text; the form's Text is the question.
    /// </summary>
    public partial class InputTextForm : Form
    {
        public InputTextForm()
        {
            InitializeComponent();
        }

        public string UserInput
        {
            get { return inputTextBox.Text; }
            set { inputTextBox.Text = value; }
        }
    }
}
