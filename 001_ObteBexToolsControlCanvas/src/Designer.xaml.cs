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
    }
}
