/*
 * A binding converter that inverts a boolean. The value's text is parsed as a bool and negated,
 * and any value that fails to parse, including null, gives false. ConvertBack returns the value
 * unchanged, not inverted.
 */
using System;
using System.Windows.Data;

namespace ObteBex.Tools.ControlCanvas.Infrastructure
{
    public class TrueToFalse : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            bool returnValue = false;
            try
            {
                bool input = bool.Parse(value.ToString());
                returnValue = !input;
            }
            catch
            {
                // ignored
            }
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
