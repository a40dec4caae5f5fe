using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// Reads the display attributes an enumeration member carries.
    /// </summary>
    public static class EnumValueConverter
    {
        /// <summary>
        /// Gets the short code attribute of the member; a member without one gives an attribute with no
        /// short code.
        /// </summary>
        public static ShortCodeAttribute GetEnumShortCode(Enum value)
        {
            return (value == null ? null : value.GetEnumMetadata<ShortCodeAttribute>()) ?? new ShortCodeAttribute();
        }

        /// <summary>
        /// Gets the value data attribute (display name and key) of the member; a member without one gives
        /// an attribute with no name or key.
        /// </summary>
        public static EnumValueDataAttribute GetEnumMetadata(Enum value)
        {
            return (value == null ? null : value.GetEnumMetadata<EnumValueDataAttribute>()) ?? new EnumValueDataAttribute();
        }
    }
}
