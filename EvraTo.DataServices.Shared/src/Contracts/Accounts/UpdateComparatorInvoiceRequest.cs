using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// SciId is a plain int, so if omitted it arrives as 0. The memo and reason strings may be
    /// null. Members travel under their property names.
    /// </summary>
    [DataContract]
    public class UpdateComparatorInvoiceRequest
    {
        /// <summary>
        /// Gets or sets InvoiceComparatorId
        /// </summary>
        [DataMember] public String InvoiceComparatorId { get; set; }
        /// <summary>
        /// Gets or sets Modified By
        /// </summary>
        [DataMember] public int SciId { get; set; }
        /// <summary>
        /// Gets or sets DirId
        /// </summary>
        [DataMember] public String DirId { get; set; }
        /// <summary>
        /// Gets or sets Reason
        /// </summary>
        [DataMember] public String Reason { get; set; }
        /// <summary>
        /// Gets or Sets Memo Title
        /// </summary>
        [DataMember] public String MemoTitle { get; set; }
        /// <summary>
        /// Gets or sets Memo Subject
        /// </summary>
        [DataMember] public String MemoSubject { get; set; }
        /// <summary>
        /// Gets or sets Officetitle For Memo
        /// </summary>
        [DataMember] public String OfficeTitleForMemo { get; set; }
        [DataMember]
        public bool IsApplicableForAccCompanyRate { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
    }
}
