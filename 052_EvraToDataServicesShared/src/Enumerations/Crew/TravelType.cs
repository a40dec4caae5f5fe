using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// travel types.
    /// </summary>
    public enum TravelType
    {
        /// <summary>
        /// On Signer travel type.
        /// </summary>
        [EnumValueData(Name = "Onsigner", KeyValue = "10")]
        Onsigner = 10,

        /// <summary>
        /// Off Signer travel type.
        /// </summary>
        [EnumValueData(Name = "Offsigner", KeyValue = "20")]
        Offsigner = 20
    }
}
