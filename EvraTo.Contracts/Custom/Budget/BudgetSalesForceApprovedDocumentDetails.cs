/*
 * Carries one approved budget document record with content and version ids, approval state, the
 * bid request it links to, a file path and log and error fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetSalesForceApprovedDocumentDetails
    {
        [DataMember]
        public string BudId { get; set; }
        [DataMember]
        public string ContentVersionId { get; set; }
        [DataMember]
        public string ContentDocumentId { get; set; }
        /// <summary>
        /// Text form of the latest flag; boolIsLatest is a separate bool, and nothing in this class
        /// keeps the two in step.
        /// </summary>
        [DataMember]
        public string IsLatest { get; set; }
        [DataMember]
        public string ApprovalStage { get; set; }
        [DataMember]
        public string IsApproved { get; set; }
        /// <summary>
        /// Kept as text; dtLastModifiedDate is a separate non-nullable DateTime that holds
        /// DateTime.MinValue when never set.
        /// </summary>
        [DataMember]
        public string LastModifiedDate { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string LinkedEntityId { get; set; }
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string SFBidRequestId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string LogId { get; set; }
        [DataMember]
        public string ErrorMsg { get; set; }
        [DataMember]
        public string SFBidReqName { get; set; }
        [DataMember]
        public bool boolIsLatest { get; set; }
        [DataMember]
        public DateTime dtLastModifiedDate { get; set; }
        /// <summary>
        /// Non-nullable, so a payload that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsUploadedOnSf { get; set; }
    }
}
