/*
 * Carries one order memo note: title, sender and recipient, message body, company and order ids,
 * dates, reply values, recipient user and company, note type, display name, email parameters and
 * the RepliedToMemoId. RefetchAfterSave is a plain flag carried alongside the note data and
 * defaults to false.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class OrderNoteDetails
    {
        [DataMember]
        public string MorTitle { get; set; }
        [DataMember]
        public string MorTo { get; set; }
        [DataMember]
        public string MorFrom { get; set; }
        [DataMember]
        public string MorMessage { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// MorDate and MorUpdatedOn are non-nullable, so an absent date deserializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime MorDate { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string OntId { get; set; }
        /// <summary>
        /// MorReplied and OntReplyRequested are nullable ints rather than bools, so null or any
        /// integer value can be sent.
        /// </summary>
        [DataMember]
        public int? MorReplied { get; set; }
        [DataMember]
        public int? OntReplyRequested { get; set; }
        [DataMember]
        public string MorToUserId { get; set; }
        [DataMember]
        public string MorId { get; set; }
        [DataMember]
        public string MorToCompanyId { get; set; }
        [DataMember]
        public string MorUpdatedBy { get; set; }
        [DataMember]
        public DateTime MorUpdatedOn { get; set; }
        [DataMember]
        public OrderNoteTypeDetails OrderNoteType { get; set; }
        [DataMember]
        public string UsrDisplayName { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
    }
}
