/*
 * A one-way WPF converter that maps a bool to a text resource: true gives "W1118", and both false
 * and null give "W1119". The return value is a string taken from the application resources. There
 * is no try/catch, so a non-bool input throws out of Convert.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    [ValueConversion(typeof(bool), typeof(Color))]
    public class BoolConvertString : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Null is shown the same as false, through the same "W1119" key.
            if (value == null)
                return (string)Application.Current.TryFindResource("W1119");
            else
            {
                // A non-bool value throws InvalidCastException to the caller.
                bool _value = (bool)value;
                if (_value)
                {
                    return (string)Application.Current.TryFindResource("W1118");
                }
                else
                {
                    return (string)Application.Current.TryFindResource("W1119");
                }
            }
        }

        /// <summary>
        /// Always returns null; edits in the target are never written back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
