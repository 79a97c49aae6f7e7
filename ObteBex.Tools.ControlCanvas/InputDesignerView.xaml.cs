namespace ObteBex.Tools.ControlCanvas
{
    public partial class InputDesignerView
    {
        public InputDesignerView()
        {
            // Builds MainCanvas from the markup before any DataContext change is handled.
            InitializeComponent();
            DataContextChanged += InputDesignerView_DataContextChanged;
        }

        /// <summary>
        /// Hands the canvas the ControlCollection that the new DataContext is; anything else gives
        /// null, and the canvas then keeps its children.
        /// </summary>
        private void InputDesignerView_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            MainCanvas.Controls = e.NewValue as ControlCollection;
        }
    }
}
