/*
 * Asks to delete one waste discharge record of a vessel, identified by id and DischargeType, and
 * carries the reason for deletion.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class DeleteWasteDischargeRecordRequest
    {
        [DataMember]
        public string DeletedReason { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WasteId { get; set; }
        [DataMember]
        public DischargeType WasteType { get; set; }
    }
}
