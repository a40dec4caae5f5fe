/*
 * Close details of one order, sent as the Item of CloseEntityOrderRequest: notes, CoyId, order
 * number, PsoId and voucher number, all strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntityCloseOrderDetail
    {
        [DataMember]
        public string CloseOrderNotes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
