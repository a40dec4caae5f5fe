/*
 * Three vessel summary filters. MyVessel is pinned to 1, so VesselType and Client follow as 2 and
 * 3 to match their keys, and 0 names no member.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselSummaryFilter
    {
        [EnumValueData(Name = "My Vessel", KeyValue = "1")]
        MyVessel = 1,
        [EnumValueData(Name = "Vessel Type", KeyValue = "2")]
        VesselType,
        [EnumValueData(Name = "Client", KeyValue = "3")]
        Client
    }
}
