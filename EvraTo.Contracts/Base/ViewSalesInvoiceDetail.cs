/*
 * Carries one row of invoice data between service and caller as a data contract with no behaviour
 * of its own.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Base
{
    /// <summary>
    /// Only members marked DataMember are serialized, and with no Order set DataContractSerializer
    /// writes them in alphabetical order rather than in the order declared here.
    /// </summary>
    [DataContract]
    public class ViewSalesInvoiceDetail
    {
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public string InhSupInv { get; set; }
        /// <summary>
        /// Both dates are nullable, so an unset date travels as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? InhDatePost { get; set; }
        [DataMember]
        public DateTime? InhDatePaid { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public decimal? InhTotalCurr { get; set; }
        [DataMember]
        public decimal? InhTotalBase { get; set; }
        [DataMember]
        public string InhApCoy { get; set; }
        [DataMember]
        public string InhApVoucher { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public decimal? AmountPaid { get; set; }
        [DataMember]
        public string InvPayrunNo { get; set; }
        /// <summary>
        /// InhStatus is a non-nullable short, so a caller that never sets it sends 0.
        /// </summary>
        [DataMember]
        public short InhStatus { get; set; }
    }
}
