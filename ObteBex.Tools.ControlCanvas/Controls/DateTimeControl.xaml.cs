using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for DateTimeControl.xaml
    /// </summary>
    public partial class DateTimeControl : UserControl
    {
        /// <summary>
        /// All elements come from the XAML; there is no other setup.
        /// </summary>
        public DateTimeControl()
        {
            this.InitializeComponent();
        }
    }
}
