/*
 * Describes one question of an appraisal section: its title, description and list of item details,
 * with the AihId and AihId_Parent keys and a nullable deleted flag. SortOrder is a nullable int,
 * while SequenceNumber is a string, so the two order differently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer
{
    [DataContract]
    public class AppraisalItemQuestionsResponse
    {
        [DataMember]
        public string AihId { get; set; }
        [DataMember]
        public List<AppraisalItemDetailsResponse> AppraisalItemDetailList { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string AihId_Parent { get; set; }
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
