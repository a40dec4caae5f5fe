/*
 * Carries the fields for saving one sales order memo, all as strings: CoyId, order number, title,
 * message, justification, memo type id, role identifier, MemoTo, ToUserId and RepliedToMemoId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Approval
{
    [DataContract]
    public class SaveSalesOrderMemoRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Justification { get; set; }
        [DataMember]
        public string MemoMessage { get; set; }
        [DataMember]
        public string MemoTitle { get; set; }
        [DataMember]
        public string MemoTo { get; set; }
        [DataMember]
        public string MemoTypeId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// This member is null when omitted, like every member here, since none is marked
        /// IsRequired.
        /// </summary>
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string ToUserId { get; set; }
    }
}
