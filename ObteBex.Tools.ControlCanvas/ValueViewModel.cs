/*
 * Label and value pair that raises a change notification only when a property actually changes.
 */
using ObteBex.Tools.ControlCanvas.Infrastructure;

namespace ObteBex.Tools.ControlCanvas
{
    public class ValueViewModel : ViewModelBase
    {
        #region public Variables

        private string label;
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                if (value == label)
                    return;
                label = value;
                RaisePropertyChanged("Label");
            }
        }

        private object thevalue;
        public object Value
        {
            get
            {
                return thevalue;
            }
            set
            {
                // Uses reference equality on object, so a boxed number equal in value but a
                // separate instance still counts as a change.
                if (thevalue == value)
                    return;
                thevalue = value;
                RaisePropertyChanged("Value");
            }
        }

        #endregion

        public ValueViewModel()
        {

        }

        /// <summary>
        /// Goes through both setters; no listener can be attached yet.
        /// </summary>
        public ValueViewModel(string label, object value)
        {
            Label = label;
            Value = value;
        }
    }
}
