using System;
using System.Windows.Forms;

namespace IrrigationCRMApp
{
    /// <summary>
    /// Checks for the forms' fields. A failed check tells the user which field is wrong and why,
    /// puts the focus on it and returns false. The field is named after its control, less the
    /// three-letter prefix (txtCost is "Cost"), since the forms set no Tag.
    /// </summary>
    public static class Validator
    {
        // Serves the TextBox and DateTimePicker fields alike: both are present when they hold text.
        public static bool IsPresent(Control control)
        {
            if (control.Text == "")
            {
                return Refuse(control, "is a required field.");
            }
            return true;
        }

        public static bool IsPresent(RadioButton radioButton)
        {
            if (!radioButton.Checked)
            {
                // The forms accept any one button of a group, so the user is told only when no
                // button of the group is checked.
                foreach (Control control in radioButton.Parent.Controls)
                {
                    if (control is RadioButton other && other.Checked)
                    {
                        return false;
                    }
                }
                return Refuse(radioButton, "or another choice must be selected.");
            }
            return true;
        }

        public static bool IsInt32(TextBox textBox)
        {
            if (!Int32.TryParse(textBox.Text, out int number))
            {
                return Refuse(textBox, "must be a whole number.");
            }
            return true;
        }

        public static bool IsDecimal(TextBox textBox)
        {
            if (!Decimal.TryParse(textBox.Text, out decimal number))
            {
                return Refuse(textBox, "must be a decimal number.");
            }
            return true;
        }

        private static bool Refuse(Control control, string reason)
        {
            MessageBox.Show(control.Name.Substring(3) + " " + reason, "Entry Error");
            control.Focus();
            return false;
        }
    }
}
