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
        /// The elements come from the XAML; the type list is filled with every ControlTypeEnum
        /// value.
        /// </summary>
        public InputControlPropertyView()
        {
            this.InitializeComponent();
            myControlType.ItemsSource = System.Enum.GetValues(typeof(ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum));
        }
    }
}
