/*
 * Splits vessels into two flag groups for budgeting, each with a display Name and a KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetVesselFlag
    {
        [EnumValueData(Name = "Italian", KeyValue = "GLAS00000001")]
        Italian = 0,
        /// <summary>
        /// The key of NonItalian skips one step after the key of Italian, so keys in this enum
        /// cannot be derived from the ordinal.
        /// </summary>
        [EnumValueData(Name = "Non Italian", KeyValue = "GLAS00000003")]
        NonItalian = 1,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
