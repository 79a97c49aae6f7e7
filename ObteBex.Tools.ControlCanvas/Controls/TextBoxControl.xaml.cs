using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for TextBoxControl.xaml
    /// </summary>
    public partial class TextBoxControl : UserControl
    {
        /// <summary>
        /// All elements come from the XAML; there is no other setup.
        /// </summary>
        public TextBoxControl()
        {
            this.InitializeComponent();
        }
    }
}
