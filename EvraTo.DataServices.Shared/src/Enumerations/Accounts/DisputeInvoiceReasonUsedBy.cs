/*
 * States whether a dispute invoice reason applies to entities, vessels or both, each keyed by one
 * letter.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum DisputeInvoiceReasonUsedBy
    {
        /// <summary>
        /// Entity is keyed "A" and the combined case "B", so these keys are not the initials of the
        /// member names.
        /// </summary>
        [EnumValueData(Name = "Entity", KeyValue = "A")]
        Entity = 0,
        [EnumValueData(Name = "Vessel", KeyValue = "V")]
        Vessel = 1,
        [EnumValueData(Name = "Entity and Vessel", KeyValue = "B")]
        EntityAndVessel = 2
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
