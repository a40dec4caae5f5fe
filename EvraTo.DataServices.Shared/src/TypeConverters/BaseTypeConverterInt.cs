/*
 * Generic TypeConverter mapping enum T to and from integer key values through EnumsHelper. Int16,
 * Int32 and Int64 inputs are turned into text, looked up as key values and parsed into T; going
 * the other way, a member's key value is converted to the requested integer width. String is not
 * among the supported source or target types.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.DataServices.Shared.TypeConverters
{
    public abstract class BaseTypeConverterInt<T> : TypeConverter where T : struct, IConvertible
    {
        #region TypeConverter Members

        /// <summary>
        /// Besides the three integer types it answers true for two enum type names by full name,
        /// the same list for every T.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            switch (sourceType.FullName)
            {
                case "EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceComparatorStatus":
                    return true;
                case "System.Int32":
                    return true;
                case "System.Int64":
                    return true;
                case "System.Int16":
                    return true;
                default:
                    return false;
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {

            switch (destinationType.FullName)
            {
                case "EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus":
                    return true;
                case "EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceComparatorStatus":
                    return true;
                case "System.Int64":
                    return true;
                case "System.Int32":
                    return true;
                case "System.Int16":
                    return true;
                default:
                    return false;
            }
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Any value whose text is empty yields T's zero value before the type check, so an
            // empty string succeeds while a non-empty string throws below.
            if (value != null)
            {
                var s1 = value.ToString();
                if(string.IsNullOrEmpty(s1))
                {
                    return default(T);
                }
            }
            // A null value skips the block above and throws NullReferenceException here.
            switch (value.GetType().FullName)
            {
                case "System.Int64":
                        // Example: Int32 3 becomes "3", which EnumsHelper maps to an enum item
                        // whose string form Enum.Parse turns back into T.
                        var s = EnumsHelper.GetEnumItemFromKeyValue(typeof(T), value.ToString());
                        return Enum.Parse(typeof(T), s.ToString());
                case "System.Int32":
                        var s2 = EnumsHelper.GetEnumItemFromKeyValue(typeof(T), value.ToString());
                        return Enum.Parse(typeof(T), s2.ToString());
                case "System.Int16":
                    var s3 = EnumsHelper.GetEnumItemFromKeyValue(typeof(T), value.ToString());
                    return Enum.Parse(typeof(T), s3.ToString());
                default:
                    throw new NotSupportedException("Conversion from a value of type '" + value.GetType().ToString() + "' is not supported");

            }

        }
        /// <summary>
        /// No null check: a null value throws at value.ToString(). The value's string form is
        /// parsed into T, so it may be a T, a member name or a numeric string.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            switch (destinationType.FullName)
            {
                case "System.Int64":
                        var valueToreturn1 = EnumsHelper.GetKeyValue((T)Enum.Parse(typeof(T), value.ToString()));
                        // Convert.ToInt64 and its narrower siblings throw if the key value is not
                        // numeric or does not fit the target width, which matters most for Int16.
                        return Convert.ToInt64(valueToreturn1);
                case "System.Int32":
                        var valueToreturn2 = EnumsHelper.GetKeyValue((T)Enum.Parse(typeof(T), value.ToString()));
                        return Convert.ToInt32(valueToreturn2);
                case "System.Int16":
                    var valueToreturn3 = EnumsHelper.GetKeyValue((T)Enum.Parse(typeof(T), value.ToString()));
                    return Convert.ToInt16(valueToreturn3);
                default:
                    throw new NotSupportedException("Conversion to a value of type '" + destinationType.ToString() + "' isn't supported");
            }
        }

        /// <summary>
        /// Ignores propertyValues and returns T's zero value.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context,
        IDictionary propertyValues)
        {
            return default(T);
        }

        #endregion
    }


   
}
