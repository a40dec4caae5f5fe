/*
 * Asks for a tank capacity summary for one vessel, DischargeType and date; the date and type are
 * non-nullable, so they always carry a value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class DischargeTankSummaryRequest
    {
        [DataMember]
        public DateTime DischargeDate { get; set; }
        [DataMember]
        public DischargeType DischargeType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
