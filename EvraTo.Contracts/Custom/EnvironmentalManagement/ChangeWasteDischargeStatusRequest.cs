/*
 * Asks to set a new EnvironmentalStatus on one waste discharge record, identified by WasteId and
 * its DischargeType, with a discharge type id string and a remark.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ChangeWasteDischargeStatusRequest
    {
        [DataMember]
        public DischargeType DischargeType { get; set; }
        [DataMember]
        public string WasteId { get; set; }
        [DataMember]
        public EnvironmentalStatus Status { get; set; }
        [DataMember]
        public string DischargeTypeId { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
