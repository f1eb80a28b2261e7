/*
 * Reads the Description attribute text of an enum member, falling back to the member name, and
 * pairs every value of an enum type with that text in ValueDescription objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FolderVisualizer.Extensions
{
    public static class EnumExtensions
    {
        public static string Description(this System.Enum eValue)
        {
            var nAttributes = eValue.GetType().GetField(eValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            return nAttributes.Any() ? (nAttributes.First() as DescriptionAttribute).Description : eValue.ToString();
        }

        public static IEnumerable<ValueDescription> GetAllValuesAndDescriptions<TEnum>() where TEnum : struct, IConvertible, IComparable, IFormattable
        {
            // The generic constraints cannot require an enum, so this check is done at run time
            // instead.
            if (!typeof (TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an Enumeration type");
            }

            return from Enum e in Enum.GetValues(typeof (TEnum)) select new ValueDescription {Value = e, Description = e.Description()};
        }
    }

    public class ValueDescription
    {
        public object Value { get; set; }
        public object  Description { get; set; }
    }
}
