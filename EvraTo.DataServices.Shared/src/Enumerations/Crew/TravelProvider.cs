using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Represents list of travel providers.
    /// </summary>
    public enum TravelProvider
    {
        /// <summary>
        /// GMT Travel provider.
        /// </summary>
        [EnumValueData(Name = "GMT", KeyValue = "10")]
        GMT = 10,

        /// <summary>
        /// external Travel provider.
        /// </summary>
        [EnumValueData(Name = "External", KeyValue = "20")]
        External = 20,

        /// <summary>
        /// Fly2C Travel Provider.
        /// </summary>
        [EnumValueData(Name = "Fly2C", KeyValue = "30")]
        Fly2C = 30
    }
}
