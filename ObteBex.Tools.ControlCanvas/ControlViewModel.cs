using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using ObteBex.Tools.ControlCanvas.Infrastructure;

namespace ObteBex.Tools.ControlCanvas
{
    /// <summary>
    /// Field shown on the design canvas: holds prompt, default values, required rules, size and
    /// position, and builds its visual element through BuildNode.
    /// </summary>
    public class ControlViewModel : ViewModelBase
    {
        #region public Variables

        private bool isDirty;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                if (value == isDirty)
                    return;
                isDirty = value;
                RaisePropertyChanged("IsDirty");
            }
        }

        private int id;
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (value == id)
                    return;
                id = value;
                RaisePropertyChanged("Id");
            }
        }

        private string name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (value == name)
                    return;
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        private string prompt;
        /// <summary>
        /// Gets or sets the prompt.
        /// </summary>
        /// <value>The prompt.</value>
        public string Prompt
        {
            get
            {
                return prompt;
            }
            set
            {
                if (value == prompt)
                    return;
                prompt = value;
                RaisePropertyChanged("Prompt");
                // Changing the prompt marks the field dirty; BuildNode is the only place shown
                // that clears the flag.
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        /// <value>The parameter value.</value>
        public object ParameterValue
        {
            get
            {
                // ParameterValue is simply the first entry of DefaultValues; null when the list is
                // missing or empty.
                if (DefaultValues == null)
                    return null;
                if(DefaultValues.Count==0)
                    return null;
                return DefaultValues[0];
            }
            set
            {
                // Setting creates the list on demand and then overwrites slot 0, so later default
                // values are kept and only the first is replaced.
                if (DefaultValues == null)
                    DefaultValues = new ObservableCollection<object>();
                // On an empty list the value is added and then assigned again to index 0, which
                // raises a second collection change for the same value.
                if(DefaultValues.Count==0)
                    DefaultValues.Add(value);
                DefaultValues[0] = value;
                RaisePropertyChanged("ParameterValue");
                RaisePropertyChanged("SelectedValue");
                // IsRequired depends on ParameterValue, so its notification is raised with it.
                RaisePropertyChanged("IsRequired");
                IsDirty = true;
            }
        }

        /// <summary>
        /// Gets the parameter value string.
        /// </summary>
        /// <value>The parameter value string.</value>
        public string ParameterValueString
        {
            get
            {
                // No first default value gives an empty string; any other value gives its
                // ToString().
                if (ParameterValue == null)
                    return string.Empty;
                return ParameterValue.ToString();
            }
        }


        private string parameterMask;
        /// <summary>
        /// Gets or sets the parameter mask.
        /// </summary>
        /// <value>The parameter mask.</value>
        public string ParameterMask
        {
            get
            {
                return parameterMask;
            }
            set
            {
                if (value == parameterMask)
                    return;
                parameterMask = value;
                RaisePropertyChanged("ParameterMask");
            }
        }

        private ObservableCollection<object> defaultValues;
        /// <summary>
        /// Gets or sets the default values.
        /// </summary>
        /// <value>The default values.</value>
        public ObservableCollection<object> DefaultValues
        {
            get
            {
                return defaultValues;
            }
            set
            {
                // Reference comparison: assigning a different list with the same contents still
                // notifies.
                if (value == defaultValues)
                    return;
                defaultValues = value;
                RaisePropertyChanged("DefaultValues");
                // Replacing the list changes its first entry, so ParameterValue, SelectedValue and
                // IsRequired, which reads it, are announced as well.
                RaisePropertyChanged("ParameterValue");
                RaisePropertyChanged("SelectedValue");
                RaisePropertyChanged("IsRequired");
            }
        }

        private bool multiValue;
        /// <summary>
        /// Gets or sets a value indicating whether [multi value].
        /// </summary>
        /// <value><c>true</c> if [multi value]; otherwise, <c>false</c>.</value>
        public bool MultiValue
        {
            get
            {
                return multiValue;
            }
            set
            {
                if (value == multiValue)
                    return;
                multiValue = value;
                RaisePropertyChanged("MultiValue");
            }
        }

        private bool allowBlank;
        /// <summary>
        /// Gets or sets a value indicating whether [allow blank].
        /// </summary>
        /// <value><c>true</c> if [allow blank]; otherwise, <c>false</c>.</value>
        public bool AllowBlank
        {
            get
            {
                return allowBlank;
            }
            set
            {
                if (value == allowBlank)
                    return;
                allowBlank = value;
                RaisePropertyChanged("AllowBlank");
                // IsRequired reads AllowBlank, so its binding is refreshed here.
                RaisePropertyChanged("IsRequired");
            }
        }

        private bool nullable;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is nullable.
        /// </summary>
        /// <value><c>true</c> if this instance is nullable; otherwise, <c>false</c>.</value>
        public bool Nullable
        {
            get
            {
                return nullable;
            }
            set
            {
                if (value == nullable)
                    return;
                nullable = value;
                RaisePropertyChanged("Nullable");
                // IsRequired reads Nullable, so its binding is refreshed here.
                RaisePropertyChanged("IsRequired");
            }
        }

        private int tabOrder;
        /// <summary>
        /// Gets or sets the tab order.
        /// </summary>
        /// <value>The tab order.</value>
        public int TabOrder
        {
            get
            {
                return tabOrder;
            }
            set
            {
                if (value == tabOrder)
                    return;
                tabOrder = value;
                RaisePropertyChanged("TabOrder");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is required.
        /// </summary>
        /// <value><c>true</c> if this instance is required; otherwise, <c>false</c>.</value>
        public bool IsRequired
        {
            get
            {
                // Required means there is no value and either blanks or nulls are disallowed; with
                // any value present the result is always false. Example: AllowBlank true, Nullable
                // false, no value gives true.
                if (AllowBlank == false && ParameterValue == null)
                    return true;
                else if (Nullable == false && ParameterValue == null)
                    return true;
                else
                    return false;
            }
        }

        private ObservableCollection<ValueViewModel> validValues;
        /// <summary>
        /// Gets or sets the valid values.
        /// </summary>
        /// <value>The valid values.</value>
        public ObservableCollection<ValueViewModel> ValidValues
        {
            get
            {
                return validValues;
            }
            set
            {
                if (value == validValues)
                    return;
                validValues = value;
                RaisePropertyChanged("ValidValues");
            }
        }

        private bool isLabel;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is label.
        /// </summary>
        /// <value><c>true</c> if this instance is label; otherwise, <c>false</c>.</value>
        public bool IsLabel
        {
            get
            {
                return isLabel;
            }
            set
            {
                if (value == isLabel)
                    return;
                isLabel = value;
                RaisePropertyChanged("IsLabel");
            }
        }

        private bool isParameter;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is parameter.
        /// </summary>
        /// <value><c>true</c> if this instance is parameter; otherwise, <c>false</c>.</value>
        public bool IsParameter
        {
            get
            {
                return isParameter;
            }
            set
            {
                if (value == isParameter)
                    return;
                isParameter = value;
                RaisePropertyChanged("IsParameter");
            }
        }

        private bool promptUser;
        /// <summary>
        /// Gets or sets a value indicating whether [prompt user].
        /// </summary>
        /// <value><c>true</c> if [prompt user]; otherwise, <c>false</c>.</value>
        public bool PromptUser
        {
            get
            {
                return promptUser;
            }
            set
            {
                if (value == promptUser)
                    return;
                promptUser = value;
                RaisePropertyChanged("PromptUser");
                IsDirty = true;
            }
        }

        private int width;
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                if (value == width)
                    return;
                width = value;
                RaisePropertyChanged("Width");
            }
        }

        private int height;
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                if (value == height)
                    return;
                height = value;
                RaisePropertyChanged("Height");
            }
        }

        private bool isInDesign;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is in design.
        /// </summary>
        /// <value><c>true</c> if this instance is in design; otherwise, <c>false</c>.</value>
        public bool IsInDesign
        {
            get
            {
                return isInDesign;
            }
            set
            {
                if (value == isInDesign)
                    return;
                isInDesign = value;
                RaisePropertyChanged("IsInDesign");
                IsDirty = true;
            }
        }

        private int? leftPosition;
        /// <summary>
        /// Gets or sets the left position.
        /// </summary>
        /// <value>The left position.</value>
        public int? LeftPosition
        {
            get
            {
                return leftPosition;
            }
            set
            {
                // Nullable comparison: null equals only null, so going from null to 10 notifies.
                if (value == leftPosition)
                    return;
                leftPosition = value;
                RaisePropertyChanged("LeftPosition");
            }
        }

        private int? topPosition;
        /// <summary>
        /// Gets or sets the top position.
        /// </summary>
        /// <value>The top position.</value>
        public int? TopPosition
        {
            get
            {
                return topPosition;
            }
            set
            {
                if (value == topPosition)
                    return;
                topPosition = value;
                RaisePropertyChanged("TopPosition");
            }
        }

        private ControlViewModel linkedControl;
        /// <summary>
        /// Gets or sets the linked control.
        /// </summary>
        /// <value>The linked control.</value>
        public ControlViewModel LinkedControl
        {
            get
            {
                return linkedControl;
            }
            set
            {
                if (value == linkedControl)
                    return;
                linkedControl = value;
                RaisePropertyChanged("LinkedControl");
            }
        }

        private ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum controlType;
        /// <summary>
        /// Gets or sets the type of the control (like TextBox, ComboBox ...)
        /// </summary>
        /// <value>The type of the control.</value>
        public ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum ControlType
        {
            get
            {
                return controlType;
            }
            set
            {
                if (value == controlType)
                    return;
                controlType = value;
                RaisePropertyChanged("ControlType");
            }
        }

        private string path;
        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                if (value == path)
                    return;
                path = value;
                RaisePropertyChanged("Path");
            }
        }

        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaultValuesList">The default values list.</param>
        public void SetDefaultParameters(List<string> defaultValuesList)
        {
            // A null list leaves the current DefaultValues untouched; an empty list replaces them
            // with an empty collection, so ParameterValue becomes null.
            if (defaultValuesList == null)
                return;
            // The new list is filled before it is assigned, so its change notifications fire with
            // the new first value in place.
            var newDefaultValues = new ObservableCollection<object>();
            foreach (string defaultValue in defaultValuesList)
            {
                newDefaultValues.Add(defaultValue);
            }
            DefaultValues = newDefaultValues;
        }
        /// <summary>
        /// Sets the default parameters.
        /// </summary>
        /// <param name="defaultValuesList">The default values list.</param>
        public void SetDefaultParameters(string[] defaultValuesList)
        {
            if (defaultValuesList == null)
                return;
            SetDefaultParameters(new List<string>(defaultValuesList));
        }

        private DesignerItem nodeCtrl;

        public DesignerItem Node { get => nodeCtrl; set => nodeCtrl = value; }

        private ViewModelBase parentViewModel;

        public ViewModelBase ParentViewModel { get => parentViewModel; set => parentViewModel = value; }

        #endregion

        public ControlViewModel()
            : base()
        {
        }

        public DesignerItem BuildNode()
        {
            // Every call builds a new DesignerItem and replaces Node; an earlier node is no longer
            // referenced here.
            Node = new DesignerItem(this);
            switch (ControlType)
            {
                case ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.TextBox:
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.TextBoxControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.TextBoxControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.TextBoxControl)Node.Content).IsTabStop = true;
                    break;
                case ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.NumericTextBox:
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.NumericTextBoxControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.NumericTextBoxControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.NumericTextBoxControl)Node.Content).IsTabStop = true;
                    break;
                case ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.CheckBox:
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.CheckBoxControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.CheckBoxControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.CheckBoxControl)Node.Content).IsTabStop = true;
                    break;
                case ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.DropDown:
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.DropDownControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.DropDownControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.DropDownControl)Node.Content).IsTabStop = true;
                    break;
                case ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.DateTimePicker:
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.DateTimeControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.DateTimeControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.DateTimeControl)Node.Content).IsTabStop = true;
                    break;
                case ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.Label:
                    // Labels are not tab stops, unlike every input field.
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.LabelControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.LabelControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.LabelControl)Node.Content).IsTabStop = false;
                    break;
                // Unknown control types fall back to a text box.
                default:
                    Node.Content = new ObteBex.Tools.ControlCanvas.Controls.TextBoxControl();
                    ((ObteBex.Tools.ControlCanvas.Controls.TextBoxControl)Node.Content).IsHitTestVisible = true;
                    ((ObteBex.Tools.ControlCanvas.Controls.TextBoxControl)Node.Content).IsTabStop = true;
                    break;
            }
            Node.DataContext = this;
            Node.MinWidth = 75;
            Node.MinHeight = 28;
            // The container skips tab focus so tabbing lands on the inner control only.
            Node.IsTabStop = false;
            Node.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Node.VerticalContentAlignment = VerticalAlignment.Stretch;
            // Width and Height are copied as they are; at 0 the node is drawn at 0 size, since an
            // explicit Width and Height cap it below MinWidth 75 and MinHeight 28.
            Node.Width = Width;
            Node.Height = Height;
            // Missing positions default to 10, 10; assigning them raises change notifications and
            // stores the default on the model.
            if (LeftPosition.HasValue == false)
                LeftPosition = 10;
            if (TopPosition.HasValue == false)
                TopPosition = 10;            
            System.Windows.Controls.Canvas.SetLeft(Node, LeftPosition.Value);
            System.Windows.Controls.Canvas.SetTop(Node, TopPosition.Value);
            // All nodes get the same z-index of 100, so overlap order follows the order they were
            // added to the panel.
            Panel.SetZIndex(Node, 100);
            // Cleared last because IsDirty would not be reset by the position assignments above,
            // but the freshly built state counts as clean.
            IsDirty = false;
            return Node;
        }

        public override string ToString()
        {
            // Name and Path joined by a space; a null part becomes an empty string.
            return string.Format("{0} {1}", Name, Path);
        }
    }
}
