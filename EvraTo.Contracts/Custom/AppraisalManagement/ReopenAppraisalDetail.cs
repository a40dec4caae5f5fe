/*
 * Identifies an appraisal to reopen by CahId, SetId and VesselId, with a free-text ReopenComment.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class ReopenAppraisalDetail
    {
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
