/*
 * Filters tank ROB details for one vessel, optionally narrowed by discharge type, event date,
 * EnhId and DischargeId. The nullable type and date let a caller leave either out.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class WasteROBTankDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
    }
}
