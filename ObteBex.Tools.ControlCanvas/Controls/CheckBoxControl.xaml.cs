/*
 * Code-behind for a check box view; its constructor only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for CheckBoxControl.xaml
    /// </summary>
    public partial class CheckBoxControl : UserControl
    {
        public CheckBoxControl()
        {
            this.InitializeComponent();
        }
    }
}
