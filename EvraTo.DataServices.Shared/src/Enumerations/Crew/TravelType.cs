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
        Offsigner = 20,
        Extra = 21,
        GetRelieverTravel = 22,
        Lineup = 23,
        OnBoard = 24,
        Onboard = 25,
        Reliever = 26,
        TravelBooked = 27,
        TravelNeeded = 28,
        WHC = 29,
        WNW = 30,
    }
}
