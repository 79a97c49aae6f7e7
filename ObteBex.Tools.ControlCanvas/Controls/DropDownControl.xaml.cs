/*
 * Code-behind for a drop-down view; its constructor only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for DropDownControl.xaml
    /// </summary>
    public partial class DropDownControl : UserControl
    {
        public DropDownControl()
        {
            this.InitializeComponent();
        }
    }
}
