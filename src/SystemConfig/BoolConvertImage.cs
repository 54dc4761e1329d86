/*
 * A one-way WPF converter that turns a bool into a bitmap from the application resources. True
 * gives the "MBT" image and false gives the "MBF" image. Null gives the "Empty" resource. A
 * non-bool input or a failed lookup returns null rather than throwing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    [ValueConversion(typeof(bool), typeof(BitmapImage))]
    public class BoolConvertImage : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null) return (BitmapImage)Application.Current.TryFindResource("Empty");
                BitmapImage bitmapImage;

                // A non-bool value throws InvalidCastException here, and the catch returns null.
                bool _value = (bool)value;
                if (_value)
                {
                    // The "as" cast yields null when the resource is missing or is not a
                    // BitmapImage.
                    bitmapImage = Application.Current.TryFindResource("MBT") as BitmapImage;
                }
                else
                {
                    bitmapImage = Application.Current.TryFindResource("MBF") as BitmapImage;
                }

                return bitmapImage;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Always returns null, so the converter only supports source-to-target binding.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
