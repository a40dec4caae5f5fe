/*
 * Lists the embarking-overview categories as integer values. The first nine also carry a display
 * name and a stored key through EnumValueData attributes.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The keys are the value plus one, for example SignedOn = 5 is stored as "6".
    /// </summary>
    public enum MOEmbarkingType : int
    {
        [DataAttributes.EnumValueData(Name = "Contracts Signed", KeyValue = "1")]
        ContractsSigned = 0,

        [DataAttributes.EnumValueData(Name = "Contracts Pending", KeyValue = "2")]
        ContractsPending = 1,

        [DataAttributes.EnumValueData(Name = "Missing Travel", KeyValue = "3")]
        MissingTravel = 2,

        [DataAttributes.EnumValueData(Name = "Promotions", KeyValue = "4")]
        Promotions = 3,

        [DataAttributes.EnumValueData(Name = "New Hires", KeyValue = "5")]
        NewHires = 4,

        [DataAttributes.EnumValueData(Name = "Signed On", KeyValue = "6")]
        SignedOn = 5,

        [DataAttributes.EnumValueData(Name = "Signed Off", KeyValue = "7")]
        SignedOff = 6,

        [DataAttributes.EnumValueData(Name = "Availability", KeyValue = "8")]
        Availability = 7,

        [DataAttributes.EnumValueData(Name = "Debriefings", KeyValue = "9")]
        Debriefings = 8,
        /// <summary>
        /// From AltCrewAvail on, members declare no EnumValueData attribute, so they have no
        /// display name or key. The plus-one keys stop at Debriefings = 8, which is stored as "9".
        /// </summary>
        AltCrewAvail = 9,
        EmbarkingLessThanThirtyDays = 10,
        EmbarkingNextSevenDays = 11,
        EmbarkingWithinSixtyDays = 12,
        EmbarkingWithinNinetyDays = 13,
        EmbarkingNextTwoEightDays = 14,
        EmbarkingNextFourEightDays = 15,
        /// <summary>
        /// EmbarkingOver90Days = 16 is the highest value, so an integer above 16 matches no named
        /// member.
        /// </summary>
        EmbarkingOver90Days = 16,
    }
}
