/*
 * Converts between nullable booleans and UI Automation ToggleState for data binding in both
 * directions. Null and unrecognised values map to Indeterminate.
 */
namespace TriStateModeInDeep
{
    using System;
    using System.Windows.Data;
    using System.Windows.Automation;

    public class BooleanToToggleStateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A boxed bool also passes this test, because a bool? with a value boxes as a plain
            // bool. A null value fails it and falls through to the final return.
            if (value is bool?)
            {
                bool? toBool = (bool?)value;

                if (toBool.HasValue)
                {
                    return (toBool.Value == true) ? ToggleState.On : ToggleState.Off;
                }
                else
                {
                    return ToggleState.Indeterminate;
                }
            }
            else if (value is bool)
            {
                return ((bool)value == true) ? ToggleState.On : ToggleState.Off;
            }

            // Reached for null or any non-boolean input, so null becomes Indeterminate.
            return ToggleState.Indeterminate;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ToggleState)
            {
                switch ((ToggleState)value)
                {
                    case ToggleState.On:
                        return true;
                    case ToggleState.Off:
                        return false;
                }
            }

            // Indeterminate, and any value that is not a ToggleState, converts back to null.
            return null;
        }

        #endregion
    }
}
