using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Rejection type.
    /// </summary>
    public enum RejectionType
    {
        /// <summary>
        /// Represents Incompatible.
        /// </summary>
        [EnumValueData(Name = "Incompatible", KeyValue = "1")]
        Incompatible = 0,

        /// <summary>
        /// Represents One Time.
        /// </summary>
        [EnumValueData(Name = "Onetime", KeyValue = "2")]
        Onetime,

        /// <summary>
        /// Represents Accept.
        /// </summary>
        [EnumValueData(Name = "Accept", KeyValue = "3")]
        Accept
    }
}
