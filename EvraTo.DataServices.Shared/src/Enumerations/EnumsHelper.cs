using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// Reads the <see cref="EnumValueDataAttribute"/> metadata of enumeration members: the stored key
    /// (KeyValue) and the display name (Name, returned as the description). A member without the attribute
    /// answers with its own name for both.
    /// </summary>
    public static class EnumsHelper
    {
        public static TAttribute GetEnumMetadata<TEnum, TAttribute>(this TEnum value) where TAttribute : Attribute
        {
            var member = typeof(TEnum).IsEnum || Nullable.GetUnderlyingType(typeof(TEnum)) != null
                ? value.GetType().GetField(value.ToString())
                : null;
            return member == null ? null : member.GetCustomAttribute<TAttribute>(false);
        }

        public static TAttribute GetEnumMetadata<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            var member = value == null ? null : value.GetType().GetField(value.ToString());
            return member == null ? null : member.GetCustomAttribute<TAttribute>(false);
        }

        /// <summary>
        /// The member's <see cref="EnumValueDataAttribute"/> (its display name and key), or null when it
        /// has none.
        /// </summary>
        public static EnumValueDataAttribute GetEnumMetadata(this Enum value)
        {
            return value.GetEnumMetadata<EnumValueDataAttribute>();
        }

        public static string GetKeyValue(this Enum value)
        {
            if (value == null)
            {
                return null;
            }

            var data = GetValueData(value.GetType(), value.ToString());
            return data != null && data.KeyValue != null ? data.KeyValue : value.ToString();
        }

        public static string GetKeyValue<T>(this T value)
        {
            return value == null ? null : GetKeyValue((Enum)(object)value);
        }

        /// <summary>
        /// The member's key, as GetKeyValue gives it.
        /// </summary>
        public static string ToKeyValue(this Enum value)
        {
            return GetKeyValue(value);
        }

        public static string GetDescription(this Enum value)
        {
            if (value == null)
            {
                return null;
            }

            var data = GetValueData(value.GetType(), value.ToString());
            return data != null && data.Name != null ? data.Name : value.ToString();
        }

        public static string GetDescription<T>(this T value)
        {
            return value == null ? null : GetDescription((Enum)(object)value);
        }

        /// <summary>
        /// The text a member stands for where it is stored as a string: its name in
        /// <see cref="EnumValueDataAttribute"/>, or the member's name when it has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            return GetDescription(value);
        }

        /// <summary>
        /// Returns the message an exception member carries (its <see cref="EnumExceptionDataAttribute"/>),
        /// or the member's name when it has none.
        /// </summary>
        public static string GetErrorMessageFromValue(Enum value)
        {
            if (value == null)
            {
                return null;
            }

            var data = GetEnumMetadata<EnumExceptionDataAttribute>(value);
            return data != null && data.Message != null ? data.Message : value.ToString();
        }

        public static int GetIntValue<T>(T value)
        {
            return Convert.ToInt32(value);
        }

        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        public static IEnumerable<KeyValuePair<T, string>> GetEnumDataSource<T>()
        {
            return GetValues<T>().Select(x => new KeyValuePair<T, string>(x, GetDescription(x))).ToList();
        }

        /// <summary>
        /// Returns the member name whose key is <paramref name="keyValue"/>, or null when none has it.
        /// </summary>
        public static string GetEnumItemFromKeyValue(Type enumType, string keyValue)
        {
            return Enum.GetNames(enumType).FirstOrDefault(x => string.Equals(GetKey(enumType, x), keyValue, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetEnumNameFromKeyValue(this Type enumType, string keyValue)
        {
            return GetEnumItemFromKeyValue(enumType, keyValue);
        }

        /// <summary>
        /// Returns the member name whose description is <paramref name="description"/>, or null when none has it.
        /// </summary>
        public static string GetEnumItemFromDescription(Type enumType, string description)
        {
            return Enum.GetNames(enumType).FirstOrDefault(x =>
            {
                var data = GetValueData(enumType, x);
                return string.Equals(data != null && data.Name != null ? data.Name : x, description, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>
        /// Returns the member whose key is <paramref name="id"/>; throws ArgumentException when none has it.
        /// </summary>
        public static T GetEnumById<T>(this string id)
        {
            var name = GetEnumItemFromKeyValue(typeof(T), id);
            if (name == null)
            {
                throw new ArgumentException(string.Format("No {0} has the key '{1}'.", typeof(T).Name, id), "id");
            }

            return (T)Enum.Parse(typeof(T), name);
        }

        public static bool HasValidEnumById<T>(this string id)
        {
            return GetEnumItemFromKeyValue(typeof(T), id) != null;
        }

        public static T? TryGetEnumById<T>(this string id) where T : struct
        {
            var name = GetEnumItemFromKeyValue(typeof(T), id);
            return name == null ? null : (T)Enum.Parse(typeof(T), name);
        }

        private static string GetKey(Type enumType, string name)
        {
            var data = GetValueData(enumType, name);
            return data != null && data.KeyValue != null ? data.KeyValue : name;
        }

        private static EnumValueDataAttribute GetValueData(Type enumType, string name)
        {
            var field = enumType.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field == null ? null : field.GetCustomAttribute<EnumValueDataAttribute>(false);
        }
    }
}
