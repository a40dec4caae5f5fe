using System;
using System.Reflection;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Reads a dotted member path ("Vessel.Name") from an object by reflection.
    /// </summary>
    internal static class MemberPathReader
    {
        public static object Read(object item, string path)
        {
            if (item == null || string.IsNullOrWhiteSpace(path) || path == ".")
            {
                return item;
            }

            object current = item;
            foreach (string member in path.Split('.'))
            {
                if (current == null)
                {
                    return null;
                }

                Type type = current.GetType();
                PropertyInfo property = type.GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    current = property.GetValue(current, null);
                    continue;
                }

                FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.Instance);
                if (field == null)
                {
                    return null;
                }

                current = field.GetValue(current);
            }

            return current;
        }

        public static string ReadText(object item, string path)
        {
            object value = Read(item, path);
            return value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
