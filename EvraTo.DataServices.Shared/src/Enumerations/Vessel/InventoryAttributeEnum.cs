using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Maps five inventory item attributes, numbered 0 to 4, to a caption and a coded key value.
    /// </summary>
    public enum InventoryAttributeEnum
    {
        [EnumValueData(Name = "Width", KeyValue = "SYST00000148")]
        Width = 0,
        [EnumValueData(Name = "Height", KeyValue = "SYST00000149")]
        Height = 1,
        [EnumValueData(Name = "Length", KeyValue = "SYST00000150")]
        Length = 2,
        /// <summary>
        /// The key value suffixes jump from 150 at Length to 157 at PackSize, so a key cannot be
        /// worked out from the enum number.
        /// </summary>
        [EnumValueData(Name = "Pack Size", KeyValue = "SYST00000157")]
        PackSize = 3,
        [EnumValueData(Name = "EAN No", KeyValue = "SYST00000158")]
        EANNo = 4,
    }
}
