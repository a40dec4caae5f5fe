/*
 * Names the waste discharge record to approve by its string id and the DischargeType it was
 * recorded under.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ApproveWasteDischargeRequest
    {
        [DataMember]
        public string WasteId { get; set; }
        [DataMember]
        public DischargeType WasteType { get; set; }
    }
}
