// Stand-in for `AutoScale.Common.ConvertHelper<T>` of the outside data layer (not in this
// repository): turns the rows of a DataTable into objects, column name = property name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace AutoScale.Common
{
    public class ConvertHelper<T> where T : new()
    {
        /// <summary>
        /// One object per row. Each writable public property takes the value of the column of the
        /// same name (case ignored), converted to the property's type; DBNull and missing columns
        /// leave the default.
        /// </summary>
        public List<T> ConvertToList(DataTable dt)
        {
            List<T> list = new List<T>();
            List<KeyValuePair<PropertyInfo, DataColumn>> map = new List<KeyValuePair<PropertyInfo, DataColumn>>();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanWrite && property.GetIndexParameters().Length == 0 && dt.Columns.Contains(property.Name))
                {
                    map.Add(new KeyValuePair<PropertyInfo, DataColumn>(property, dt.Columns[property.Name]));
                }
            }
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (var pair in map)
                {
                    object value = row[pair.Value];
                    if (value != DBNull.Value)
                    {
                        pair.Key.SetValue(item, ChangeType(value, pair.Key.PropertyType), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }

        private static object ChangeType(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return value is string text
                    ? Enum.Parse(target, text, true)
                    : Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
