/*
 * Describes one comment header of an appraisal form: its name and description, its category,
 * comment type and rank ids, and who fills it. It also carries flags for mandatory, office
 * purpose, selected and deleted, with the ActId, CanId and AfmId keys.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer
{
    [DataContract]
    public class AppraisalCommentsHeadersResponse
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CommentTypeId { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FilledById { get; set; }
        /// <summary>
        /// IsMandatory and IsDeleted are nullable, so null means no value was sent, while
        /// IsForOfficePurpose and IsSelected default to false.
        /// </summary>
        [DataMember]
        public bool? IsMandatory { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ActId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public bool IsForOfficePurpose { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public string CanId { get; set; }
    }
}
