/*
 * Pairs a list of VesselSummary records with a nullable IsImoExists flag, so the flag can be true,
 * false or absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselImoDetail
    {
        [DataMember]
        public List<VesselSummary> VesselSummaryDetails { get; set; }
        [DataMember]
        public bool? IsImoExists { get; set; }
    }
}
