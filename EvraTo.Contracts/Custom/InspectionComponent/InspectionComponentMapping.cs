/*
 * Links one component, by PgrId and PtrId, to a template section and inspection type on a vessel,
 * with an applicability flag and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class InspectionComponentMapping
    {
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        /// <summary>
        /// IsApplicableForVessel is bool?, so null, true and false are three distinct states.
        /// </summary>
        [DataMember]
        public bool? IsApplicableForVessel { get; set; }
        [DataMember]
        public string ItcId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
