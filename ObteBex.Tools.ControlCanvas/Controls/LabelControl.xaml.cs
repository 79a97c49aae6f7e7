/*
 * Code-behind for a label view; its constructor only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for LabelControl.xaml
    /// </summary>
    public partial class LabelControl : UserControl
    {
        public LabelControl()
        {
            this.InitializeComponent();
        }
    }
}
