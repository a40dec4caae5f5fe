/*
 * Service states; only OnBoard (OB) and OnVessel (OV) carry KeyValue codes, and OnBoard, value 0,
 * is the default.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CurrentServiceStatus
    {
        [EnumValueData(Name = "On Board", KeyValue = "OB")]
        OnBoard = 0,

        [EnumValueData(Name = "On Vessel", KeyValue = "OV")]
        OnVessel = 1,
        On = 2,
        OnContract = 3,
        PlanningCrew = 4,
        SignOnCrew = 5,
        Sign_Off = 6,
    }
}
