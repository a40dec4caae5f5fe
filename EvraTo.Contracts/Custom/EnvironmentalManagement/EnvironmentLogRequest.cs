/*
 * Requests log entries for one vessel and record, giving the discharge type both as a
 * DischargeTypeMaster value and as a DischargeTypeId string.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentLogRequest
    {
        [DataMember]
        public DischargeTypeMaster DischargeType { get; set; }
        [DataMember]
        public string DischargeTypeId { get; set; }
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
