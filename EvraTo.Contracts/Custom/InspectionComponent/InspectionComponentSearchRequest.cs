/*
 * Search filters for components: ids for designer, maker, model and section, text for names and
 * codes, two int flags and a vessel scope.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class InspectionComponentSearchRequest
    {
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        /// <summary>
        /// IsCritical and OnlyWithClassCode are int, not bool, and default to 0 when absent; the
        /// search response types its IsCritical as byte? instead.
        /// </summary>
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public int OnlyWithClassCode { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool SearchAcrossVessel { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
