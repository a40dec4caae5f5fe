/*
 * Lists eight categories, values 0 to 7, each tagged with an EnumValueData name and key. For most
 * members the key repeats the name. CrewAssignedStatus and CrewMovementTypes shorten Crew to CRW
 * in the key only, and CrewReEmployStatus uses the CRW form in both name and key, so the member
 * name alone does not give the stored strings.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewStatusColorCategory : int
    {
        [DataAttributes.EnumValueData(Name = "CrewAssignedStatus", KeyValue = "CRWAssignedStatus")]
        CrewAssignedStatus = 0,

        [DataAttributes.EnumValueData(Name = "CrewMovementTypes", KeyValue = "CRWMovementTypes")]
        CrewMovementTypes = 1,

        [DataAttributes.EnumValueData(Name = "CrewDebriefingStatus", KeyValue = "CrewDebriefingStatus")]
        CrewDebriefingStatus = 2,

        [DataAttributes.EnumValueData(Name = "RARiskTypes", KeyValue = "RARiskTypes")]
        RARiskTypes = 3,

        [DataAttributes.EnumValueData(Name = "TorvalixStatus", KeyValue = "TorvalixStatus")]
        TorvalixStatus = 4,

        [DataAttributes.EnumValueData(Name = "TravelBookingStatus", KeyValue = "TravelBookingStatus")]
        TravelBookingStatus = 5,

        [DataAttributes.EnumValueData(Name = "TravelProvider", KeyValue = "TravelProvider")]
        TravelProvider = 6,

        [DataAttributes.EnumValueData(Name = "CRWReEmployStatus", KeyValue = "CRWReEmployStatus")]
        CrewReEmployStatus = 7,
    }    
}
