/*
 * Serializable extra header info for an invoice: project id and description, plus IheCoyId and
 * IheVoucher strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceHDRExtraInfoEntityDetail
    {
        [DataMember]
        public string PrjId { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string IheCoyId { get; set; }
        [DataMember]
        public string IheVoucher { get; set; }
    }
}
