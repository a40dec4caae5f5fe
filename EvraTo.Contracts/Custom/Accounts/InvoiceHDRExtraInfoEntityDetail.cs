using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceHDRExtraInfoEntityDetail
    {
        [DataMember]
        public string PrjId { get; set; }
    }
}
