/*
 * One appraisal question that owns its list of AppraisalItemDetail choices and itself sits inside
 * an AppraisalItemSection's question list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalItemQuestion
    {
        [DataMember]
        public string AihId { get; set; }
        [DataMember]
        public string AihId_Parent { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// Text, so ordering by it compares characters and "10" sorts before "2"; SortOrder is the
        /// numeric field.
        /// </summary>
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public List<AppraisalItemDetail> AppraisalItemDetailList { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
