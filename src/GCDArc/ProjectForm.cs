using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;

namespace GCDArc
{
    public partial class ProjectForm : Form
    {
        #region Controls events
        private void updateFisInputsSelection(CheckedListBox clb, List<string> fisInputs, string prefix)
        {
            List<string> currentOptions = new List<string>();
            foreach (string checkedInput in clb.CheckedItems)
                currentOptions.Add(checkedInput);
            if (clb.GetItemChecked(clb.SelectedIndex) == true)
            {
                currentOptions.Remove(clb.SelectedItem.ToString());
                fisInputs.Remove(clb.SelectedItem.ToString());
                clb.Parent.Text = string.Format("FIS inputs ({0})", clb.CheckedIndices.Count - 1);
            }
            else
            {
                currentOptions.Add(clb.SelectedItem.ToString());
                fisInputs.Add(clb.SelectedItem.ToString());
                clb.Parent.Text = string.Format("FIS inputs ({0})", clb.CheckedIndices.Count + 1);
            }
            
            // Initialize FIS option
            if (fisOptions != null)
            {
                RadioButton defaultFisRadioButton = (RadioButton)this.Controls.Find(prefix + "DefaultFisRadioButton", true)[0];
                Label defaultFisLabel = (Label)this.Controls.Find(prefix + "DefaultFisLabel", true)[0];
                bool found = false;
                foreach (string name in fisOptions.Keys)
                {
                    if (compareLists(fisOptions[name], currentOptions))
                    {
                        defaultFisLabel.Text = name;
                        defaultFisRadioButton.Enabled = true;
                        defaultFisRadioButton.Tag = Path.Combine(fisDirectory, name);
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    defaultFisLabel.Text = "";
                    defaultFisRadioButton.Enabled = false;
                    defaultFisRadioButton.Tag = null;
                }
            }
        }

        private void addAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes(addOutputPanel, addAllCheckBox.Checked);
        }

        private void asciiRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = !asciiRadioButton.Checked;
        }

        private void gifRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = !gifRadioButton.Checked;
        }

        private void hfaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = hfaRadioButton.Checked;
        }

        private void tiffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            addOutputsPanel.Enabled = tiffRadioButton.Checked;
        }
        #endregion
        private void checkBoxes(Control parent, bool check)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is CheckBox)
                {
                    CheckBox cb = (CheckBox)c;
                    cb.Checked = check;
                }
                else
                {
                    checkBoxes(c, check);
                }
            }
        }

        private double getDefaultUniformError(Panel techniquePanel)
        {
            double result = -1.0;
            foreach (Control c in techniquePanel.Controls)
            {
                if (c is CheckBox)
                {
                    CheckBox cb = (CheckBox)c;
                    if (cb.Checked)
                    {
                        result = DefaultsClass.getUniformError(cb.Tag.ToString());
                        break;
                    }
                }
            }
            return result;
        }

        private void showSimpleError(string msg)
        {
            DialogResult result = MessageBox.Show(this, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void showSimpleError(Exception e)
        {
            showSimpleError(String.Format("{0}\n\n{1}", e.Message, e.StackTrace));
        }

        private DialogResult showSimpleQuestion(string msg, string title)
        {
            return MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private void showSimpleWarning(string msg)
        {
            DialogResult result = MessageBox.Show(this, msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
