/*
 * Request identifying a section detail by SectionDetailId together with its SectionId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTemplate
{
    [DataContract]
    public class DeleteInspectionTemplateSectionDetailRequest
    {
        [DataMember]
        public string SectionDetailId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
    }
}
