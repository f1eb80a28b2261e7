/*
 * Positions a text label against a bar. From the bar width and the label's measured width it
 * builds a margin raised by 2 units. The label sits inside the bar's right end when it fits, and
 * just past the bar otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace FolderVisualizer.Converters
{
    public class WidthToMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double barWidth = (double) values[0];
            double textBlockWidth = (double) values[1]; 
            Thickness margin = new Thickness(0, -2.0, 0, 0);     
            if (textBlockWidth == 0)
                return margin;
            // For a bar of 100 and a label of 40, 95 > 40, so Left = 55; for a label of 120, Left
            // = 105.
            if ((barWidth - 5) > textBlockWidth)
                margin.Left = (barWidth - textBlockWidth) - 5;
            else
                margin.Left = barWidth + 5;
            return margin;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
