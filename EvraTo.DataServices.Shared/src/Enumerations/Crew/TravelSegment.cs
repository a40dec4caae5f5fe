using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Travel type Segment.
    /// </summary>
    public enum TravelSegment
    {
        /// <summary>
        /// Flight.
        /// </summary>
        [EnumValueData(Name = "Flight", KeyValue = "10")]
        Flight = 10,

        /// <summary>
        /// Hotel.
        /// </summary>
        [EnumValueData(Name = "Hotel", KeyValue = "20")]
        Hotel = 20,

        /// <summary>
        /// Transfers.
        /// </summary>
        [EnumValueData(Name = "Transfers", KeyValue = "30")]
        Transfers = 30
    }
}
