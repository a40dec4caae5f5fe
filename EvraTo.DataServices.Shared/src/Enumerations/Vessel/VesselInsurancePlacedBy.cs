/*
 * Lists who placed a vessel's insurance. Default, Client and Manager carry EnumValueData, and the
 * rest are explicit values 3 to 9.
 */
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Interfaces;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;
public enum VesselInsurancePlacedBy
{
    /// <summary>
    /// Default is value 0, which is what an unset field of this type holds.
    /// </summary>
    [EnumValueData(Name = "", KeyValue = null)]
    Default,

    [EnumValueData(Name = "Client", KeyValue = "C")]
    Client,

    [EnumValueData(Name = "Manager", KeyValue = "V")]
    Manager,
    BYMANAGERMARSH = 3,
    BYOWNERS = 4,
    HullMachinery = 5,
    Office = 6,
    Owner = 7,
    ProtectAndIndemnity = 8,
    Vessel = 9,
}
