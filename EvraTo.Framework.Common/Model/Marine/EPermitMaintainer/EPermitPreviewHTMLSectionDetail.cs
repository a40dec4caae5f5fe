/*
 * Item type of EPermitPreviewHTMLResponse.MappedSectionList: a section name with EspId,
 * MlaIdSection, SsmId and the owning EpmId, all plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitPreviewHTMLSectionDetail
    {
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EspId { get; set; }
        [DataMember]
        public string MlaIdSection { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string SsmId { get; set; }
    }
}
