namespace ObteBex.Tools.ControlCanvas.Infrastructure
{
    /// <summary>
    /// Kind of field a ControlViewModel builds; TextBox is a new field's default.
    /// </summary>
    public enum ControlTypeEnum
    {
        TextBox,
        NumericTextBox,
        CheckBox,
        DropDown,
        DateTimePicker,
        Label
    }
}
