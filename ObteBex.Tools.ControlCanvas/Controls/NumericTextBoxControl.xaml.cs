/*
 * A text box view that blocks typed text containing any character other than a digit, a dot or a
 * minus sign.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for NumericTextBoxControl.xaml
    /// </summary>
    public partial class NumericTextBoxControl : UserControl
    {
        public NumericTextBoxControl()
        {
            this.InitializeComponent();
        }

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            // Setting Handled on a match cancels the input, so "1a" is rejected while "-1.5"
            // passes.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
