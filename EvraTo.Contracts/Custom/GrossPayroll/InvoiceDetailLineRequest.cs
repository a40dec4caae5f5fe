/*
 * One invoice detail line: account id, currency id, a non-nullable amount in that currency, a
 * description and an int record number; an omitted amount or number reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class InvoiceDetailLineRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public decimal IndAmountCurr { get; set; }
        [DataMember]
        public string IndDescription { get; set; }
        [DataMember]
        public int IndRecNumber { get; set; }
    }
}
