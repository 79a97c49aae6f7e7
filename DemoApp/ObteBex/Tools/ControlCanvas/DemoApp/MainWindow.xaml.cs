/*
 * Hosts a canvas of control view models and lets the user build a form on it. After the window
 * loads, the canvas is put in design mode with grid lines hidden. Each add handler builds a fresh
 * ControlViewModel with preset values and puts it in the canvas's Controls collection. The remove
 * handler takes the canvas's current selection out of that collection, and the align handlers hand
 * the selection work entirely to the canvas.
 */
namespace ObteBex.Tools.ControlCanvas.DemoApp
{
    using System.Linq;
    using System.Windows;
    using ObteBex.Tools.ControlCanvas.Infrastructure;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
            // The canvas settings are applied in the Loaded handler, after the window has loaded,
            // rather than here in the constructor.
            this.Loaded += this.MainWindowLoaded;
        }

        private void MainWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.MainCanvas.IsInDesignMode = true;
            this.MainCanvas.ShowGridLines = false;
        }

        private void RemoveSelectedClick(object sender, RoutedEventArgs e)
        {
            // Taken into a list first: each removal takes a node out of the Children that the
            // lazy SelectedControls query walks.
            foreach (ControlViewModel control in this.MainCanvas.SelectedControls.ToList())
            {
                // Removing from Controls takes the item off the canvas; an empty selection leaves
                // the loop with nothing to do.
                this.MainCanvas.Controls.Remove(control);
            }
        }

        private void AddLabelClick(object sender, RoutedEventArgs e)
        {
            // Each click makes a new view model, so repeated clicks add separate controls rather
            // than reusing one.
            ControlViewModel control = new ControlViewModel();
            control.Name = "Label";
            control.Prompt = "Name:";
            control.ParameterValue = "Sam";
            control.ControlType = ControlTypeEnum.Label;
            control.Width = 50;
            control.Height = 25;
            // Every add handler uses the same spot (left 50, top 100), so new controls land on top
            // of each other until moved.
            control.LeftPosition = 50;
            control.TopPosition = 100;
            // Copies the canvas mode at the moment of the click; a later change to IsInDesignMode
            // is not pushed to this control by any handler in this window.
            control.IsInDesign = this.MainCanvas.IsInDesignMode;
            this.MainCanvas.Controls.Add(control);
        }

        private void AddTextBoxClick(object sender, RoutedEventArgs e)
        {
            ControlViewModel control = new ControlViewModel();
            control.Name = "TextBox";
            control.Prompt = "John Doe";
            control.ParameterValue = "John Doe";
            control.ControlType = ControlTypeEnum.TextBox;
            control.Width = 50;
            control.Height = 25;
            control.LeftPosition = 50;
            control.TopPosition = 100;
            control.IsInDesign = this.MainCanvas.IsInDesignMode;
            this.MainCanvas.Controls.Add(control);
        }

        private void AddNumericTextBoxClick(object sender, RoutedEventArgs e)
        {
            ControlViewModel control = new ControlViewModel();
            control.Name = "TextBox";
            control.Prompt = "John Doe";
            // The value is given as the string "1234", not as a number.
            control.ParameterValue = "1234";
            control.ControlType = ControlTypeEnum.NumericTextBox;
            control.Width = 50;
            control.Height = 25;
            control.LeftPosition = 50;
            control.TopPosition = 100;
            control.IsInDesign = this.MainCanvas.IsInDesignMode;
            this.MainCanvas.Controls.Add(control);
        }

        private void AddDropDownClick(object sender, RoutedEventArgs e)
        {
            ControlViewModel control = new ControlViewModel();
            control.Name = "TextBox";
            control.Prompt = "John Doe";
            control.ParameterValue = "John Doe";
            control.ControlType = ControlTypeEnum.DropDown;
            control.Width = 50;
            control.Height = 25;
            control.LeftPosition = 50;
            control.TopPosition = 100;
            control.IsInDesign = this.MainCanvas.IsInDesignMode;
            // A new collection is made for each drop-down, so its entries are not shared with
            // other drop-downs.
            control.ValidValues = new System.Collections.ObjectModel.ObservableCollection<ValueViewModel>();
            // Three entries are added, each built from a display string and an integer.
            control.ValidValues.Add(new ValueViewModel("Orange", 1));
            control.ValidValues.Add(new ValueViewModel("Apple", 2));
            control.ValidValues.Add(new ValueViewModel("Grape", 3));
            this.MainCanvas.Controls.Add(control);
        }

        private void AddCheckBoxClick(object sender, RoutedEventArgs e)
        {
            ControlViewModel control = new ControlViewModel();
            control.Name = "TextBox";
            control.Prompt = "John Doe";
            // ParameterValue takes a bool here, where the text handlers give it a string.
            control.ParameterValue = true;
            control.ControlType = ControlTypeEnum.CheckBox;
            // The check box and date picker get width 150; the other control types get 50.
            control.Width = 150;
            control.Height = 25;
            control.LeftPosition = 50;
            control.TopPosition = 100;
            control.IsInDesign = this.MainCanvas.IsInDesignMode;
            this.MainCanvas.Controls.Add(control);
        }

        private void AddDateTimeClick(object sender, RoutedEventArgs e)
        {
            ControlViewModel control = new ControlViewModel();
            control.Name = "TextBox";
            control.Prompt = "John Doe";
            // DateTime.Now is read at the click, so each picker starts at the time it was added.
            control.ParameterValue = System.DateTime.Now;
            control.ControlType = ControlTypeEnum.DateTimePicker;
            control.Width = 150;
            control.Height = 25;
            control.LeftPosition = 50;
            control.TopPosition = 100;
            control.IsInDesign = this.MainCanvas.IsInDesignMode;
            this.MainCanvas.Controls.Add(control);
        }

        private void AlignLeftClick(object sender, RoutedEventArgs e)
        {
            // The alignment itself is carried out by the canvas; the alignment handlers only pass
            // the click on.
            this.MainCanvas.AlignLeft();
        }

        private void AlignRightClick(object sender, RoutedEventArgs e)
        {
            this.MainCanvas.AlignRight();
        }

        private void AlignTopClick(object sender, RoutedEventArgs e)
        {
            this.MainCanvas.AlignTop();
        }

        private void AlignBottomClick(object sender, RoutedEventArgs e)
        {
            this.MainCanvas.AlignBottom();
        }
    }
}
