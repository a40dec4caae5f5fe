/*
 * Reports, for each row, a nullable Process value along with the row id and the invoice number and
 * date it refers to, as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceErrorsResponse
    {
        [DataMember]
        public int? Process { get; set; }
        [DataMember]
        public string RowId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
    }
}
