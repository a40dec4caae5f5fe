/*
 * Lists vessel communication channels. Four members carry a display name and key through
 * EnumValueData, and two have only explicit numeric values.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;

public enum VesselCommunicationType
{
    [EnumValueData(Name="E-MAIL", KeyValue = "MAIN14" )]
    Email,
    
    [EnumValueData(Name="MMSI Number", KeyValue = "MAIN15" )]
    MMSINumber,
    
    [EnumValueData(Name="TLX (SAT C)", KeyValue = "MAIN03")]
    TLXSATC,
    
    [EnumValueData(Name="V-SAT", KeyValue = "OSLO24" )]
    VSAT,
    SatelliteTelex = 4,
    /// <summary>
    /// VSat differs from VSAT only by letter case, so they are separate members with values 5 and
    /// 3.
    /// </summary>
    VSat = 5,
}
