using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    /// <summary>
    /// The header of a vessel cash account an invoice is drafted from: the company, the supplier, the
    /// payment terms and the end of the period.
    /// </summary>
    [DataContract]
    public class GetCashAccDetForInvHeaderDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public int? PaymentTerms { get; set; }
        [DataMember]
        public DateTime? PeriodEndDate { get; set; }
    }
}
