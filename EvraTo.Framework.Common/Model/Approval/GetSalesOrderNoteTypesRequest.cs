/*
 * Carries one IsReplyPending flag that reads as false when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Approval
{
    [DataContract]
    public class GetSalesOrderNoteTypesRequest
    {
        [DataMember]
        public bool IsReplyPending { get; set; }
    }
}
