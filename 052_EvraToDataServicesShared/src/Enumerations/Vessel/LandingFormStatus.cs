using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys skip SYST00000133, and Cancelled jumps to 000246.
    /// </summary>
    public enum LandingFormStatus
    {
        [EnumValueData(Name = "Draft", KeyValue = "SYST00000131")]
        Draft = 0,
        [EnumValueData(Name = "Landed", KeyValue = "SYST00000132")]
        Landed = 1,
        [EnumValueData(Name = "Received", KeyValue = "SYST00000134")]
        Received = 2,
        [EnumValueData(Name = "Cancelled", KeyValue = "SYST00000246")]
        Cancelled = 3,
    }
}
