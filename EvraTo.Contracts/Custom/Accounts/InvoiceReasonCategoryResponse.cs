/*
 * Describes one invoice reason category, with its id, name, active flag and creation and update
 * stamps, as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceReasonCategoryResponse
    {
        /// <summary>
        /// Plain bool, so an unset category reads as inactive (false).
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ReasonCategoryId { get; set; }
        [DataMember]
        public string ReasonCategoryName { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
    }
}
