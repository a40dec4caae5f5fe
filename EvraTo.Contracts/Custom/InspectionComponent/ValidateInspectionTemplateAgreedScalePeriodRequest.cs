/*
 * Request pairing a TplId with a VesselId; both are plain strings and nothing here checks them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class ValidateInspectionTemplateAgreedScalePeriodRequest
    {
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
