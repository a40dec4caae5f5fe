/*
 * Carries one general-ledger memo tied to an accounting company and a voucher number: its date,
 * sender and recipient users, role, note type, title, message and whether a reply is requested.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class GeneralLedgerMemoMain
    {
        [DataMember]
        public string AccoutingCompanyId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        /// <summary>
        /// Sender, recipient, role and note type each come as an id plus a display name; nothing in
        /// this type keeps a pair in step, so a sender must fill both.
        /// </summary>
        [DataMember]
        public string FromUserId { get; set; }
        [DataMember]
        public string FromUserName { get; set; }
        [DataMember]
        public string GeneralLedgerMemoId { get; set; }
        [DataMember]
        public bool? IsReplyRequested { get; set; }
        [DataMember]
        public string MemoNoteTypeId { get; set; }
        [DataMember]
        public string MemoNoteTypeName { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleRoleName { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string ToUserId { get; set; }
        [DataMember]
        public string ToUserName { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
