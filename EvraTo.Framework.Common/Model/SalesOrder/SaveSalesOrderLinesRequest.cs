/*
 * Wraps an AddSalesOrderLinesRequest for saving, with RefetchAfterSave as a flag for the receiver
 * that is false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SaveSalesOrderLinesRequest
    {
        [DataMember]
        public AddSalesOrderLinesRequest AddSalesOrderLinesRequest { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
