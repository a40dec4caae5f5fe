/*
 * Request naming a vessel and an IssId, the same pair carried by VesselInspectionTemplateDetail
 * and VesselInspectionTemplateResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class GetSectionDetailForEditVesselTemplateRequest
    {
        [DataMember]
        public string IssId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
