/*
 * Two WPF value converters map a bool to a display value: BoolConvert picks one of two shared
 * bitmap images and ForegroundConvert picks a blue or yellow brush. Both handle null as one of the
 * two cases, and ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;
namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class BoolConvert : IValueConverter
    {
        /// <summary>
        /// Static, so each image is created once when the type is first used and shared by every
        /// converter instance and binding.
        /// </summary>
        static BitmapImage TrueImageSource
                    = new BitmapImage(new Uri(@"../../Images/ManualButton4.png", UriKind.Relative));
        static BitmapImage FalseImageSource
            = new BitmapImage(new Uri(@"../../Images/ManualButton3.png", UriKind.Relative));
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null shows the same image as false; a non-null value that is not a bool fails the
            // cast below with an exception.
            if (value == null)
                return FalseImageSource;
            bool result = (bool)value;
            if (result)
            {
                return TrueImageSource;
            }
            else
            {
                return FalseImageSource;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    public class ForegroundConvert : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gets the same blue as true, so only an explicit false turns yellow; a new brush
            // is created on every call.
            if (value == null)
                return new SolidColorBrush(Colors.Blue);
            bool result = (bool)value;
            if (result)
            {
                return new SolidColorBrush(Colors.Blue);
            }
            else
            {
                return new SolidColorBrush(Colors.Yellow);
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
