/*
 * Data contract for one row of a consolidated invoice view, serialized through its DataMember
 * properties. Almost every value is nullable, so missing columns arrive as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ViewInvoiceConsolidatedDetails
    {
        [DataMember]
        public decimal? AmountPaid { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public DateTime? InhDatePaid { get; set; }
        [DataMember]
        public DateTime? InhDatePost { get; set; }
        [DataMember]
        public string InhId { get; set; }
        /// <summary>
        /// Unlike the other numbers, InhStatus is a non-nullable short, so an omitted value
        /// deserializes as 0.
        /// </summary>
        [DataMember]
        public short InhStatus { get; set; }
        [DataMember]
        public string InhSupInv { get; set; }
        /// <summary>
        /// InhTotalBase and InhTotalCurr are stored side by side. Nothing here derives one from the
        /// other.
        /// </summary>
        [DataMember]
        public decimal? InhTotalBase { get; set; }
        [DataMember]
        public decimal? InhTotalCurr { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public string InvPayrunNo { get; set; }
    }
}
