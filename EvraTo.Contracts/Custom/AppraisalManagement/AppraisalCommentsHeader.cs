/*
 * Describes one appraisal comment header: its ids, name, description, category, comment type, who
 * fills it in, and two nullable flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalCommentsHeader
    {
        [DataMember]
        public string ActId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CommentTypeId { get; set; }
        [DataMember]
        public string FilledById { get; set; }
        /// <summary>
        /// IsMandatory and IsDeleted are bool?, so each carries true, false or null when not set.
        /// </summary>
        [DataMember]
        public bool? IsMandatory { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
