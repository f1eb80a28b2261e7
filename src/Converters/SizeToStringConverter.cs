using System;
using System.Globalization;
using System.Windows.Data;
using FolderEngine.Helper;

namespace FolderVisualizer.Converters
{
    /// <summary>
    /// Shows a byte count (long or ulong) as text, e.g. "1.5 GB".
    /// </summary>
    public class SizeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : FileSizeHelper.GetSizeAsString(System.Convert.ToInt64(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
