/*
 * Memory units whose attributes pair a display name with a byte count held as a string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public enum MemoryUnitInBytes
    {
        [EnumValueData(Name = "Kilobyte", KeyValue = "1024")]
        KB,

        /// <summary>
        /// 1024 × 1024 = 1048576 bytes.
        /// </summary>
        [EnumValueData(Name = "Megabyte", KeyValue = "1048576")]
        MB
    }
}
