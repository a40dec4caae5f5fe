/*
 * General header fields of a sales order: note, project, order name, currency, close reason and
 * its description, total and SloId. SaveSalesOrderNotesRequest carries one of these as its Item,
 * so a change here changes that request too.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderGeneralDetail
    {
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string CloseReason { get; set; }
        [DataMember]
        public string CloseReasonDesc { get; set; }
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
    }
}
