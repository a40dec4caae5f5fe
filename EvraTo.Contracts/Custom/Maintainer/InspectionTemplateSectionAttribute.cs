/*
 * One attribute of a template section, keyed by SecId and SdlId, with a type id, a label, a
 * checked state and a deleted flag; both bools read false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateSectionAttribute
    {
        [DataMember]
        public string IalIdType { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string SectionAttribute { get; set; }
        [DataMember]
        public string SecId { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
