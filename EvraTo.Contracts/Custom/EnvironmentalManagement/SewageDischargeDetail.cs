/*
 * Summarises a sewage discharge: a required volume, an optional initial volume, a nullable
 * overboard flag, the waste type by its fully qualified enum name, and a nested
 * WasteDischargeDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SewageDischargeDetail
    {
        [DataMember]
        public bool? OverBoardMethod { get; set; }
        [DataMember]
        public decimal DischargeVolume { get; set; }
        [DataMember]
        public decimal? InitialVolume { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeWasteType SewageType { get; set; }
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
    }
}
