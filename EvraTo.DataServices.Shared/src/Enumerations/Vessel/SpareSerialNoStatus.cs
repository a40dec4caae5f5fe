/*
 * Lists spare serial number statuses as an int-backed enum. Only the first four members carry
 * EnumValueData with a display Name and key. The rest have numbers but no attribute, and the last
 * two take the implicit values 15 and 16.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys run 189 to 192 in the same order as the values 0 to 3.
    /// </summary>
    public enum SpareSerialNoStatus
    {
        [EnumValueData(Name = "Available", KeyValue = "SYST00000189")]
        Available = 0,

        [EnumValueData(Name = "Damaged", KeyValue = "SYST00000190")]
        Damaged = 1,

        [EnumValueData(Name = "Landed", KeyValue = "SYST00000191")]
        Landed = 2,

        [EnumValueData(Name = "Fitted", KeyValue = "SYST00000192")]
        Fitted = 3,
        Active = 4,
        Mounted = 5,
        OnBoard = 6,
        OutOfService = 7,
        Reserved = 8,
        Scrapped = 9,
        ServiceDue = 10,
        Serviceable = 11,
        Used = 12,
        Added = 13,
        New = 14,

        AcceptedOrUpdated,
        Received,
    }
}
