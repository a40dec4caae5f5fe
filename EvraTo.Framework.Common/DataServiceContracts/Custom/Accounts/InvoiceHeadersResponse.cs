/*
 * A serializable data contract returning invoice header identifiers, status and currency. Every
 * member is a string except InhStatus.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceHeadersResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string InhApcoy { get; set; }
        [DataMember]
        public string InhAptype { get; set; }
        [DataMember]
        public string InhApvoucher { get; set; }
        [DataMember]
        public string InhDebtorCode { get; set; }
        [DataMember]
        public string InhId { get; set; }
        /// <summary>
        /// This is a non-nullable int, so an unset status is sent as 0.
        /// </summary>
        [DataMember]
        public int InhStatus { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
    }
}
