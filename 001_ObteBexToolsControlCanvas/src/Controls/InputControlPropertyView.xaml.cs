using System.Windows;
using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for InputControlPropertyView.xaml
    /// </summary>
    public partial class InputControlPropertyView : UserControl
    {
        /// <summary>
        /// All elements come from the XAML; there is no other setup.
        /// </summary>
        public InputControlPropertyView()
        {
            this.InitializeComponent();
        }
    }
}
