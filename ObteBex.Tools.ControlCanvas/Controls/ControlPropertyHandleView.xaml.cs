/*
 * A user control with an IsChecked dependency property, false by default, which its two handlers
 * set to true and false so that bindings on the view can follow a button's checked state.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Controls
{
    /// <summary>
    /// Interaction logic for ControlPropertyHandleView.xaml
    /// </summary>
    public partial class ControlPropertyHandleView : UserControl
    {
        /// <summary>
        /// Registered with plain metadata, so no change callback runs and bindings to it are
        /// one-way by default.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(ControlPropertyHandleView),
                new FrameworkPropertyMetadata(false));

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public ControlPropertyHandleView()
        {
            this.InitializeComponent();
        }

        private void PropButtonChecked(object sender, RoutedEventArgs e)
        {
            IsChecked = true;
        }

        private void PropButtonUnchecked(object sender, RoutedEventArgs e)
        {
            IsChecked = false;
        }
    }
}
