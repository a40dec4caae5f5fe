using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SaveInvoiceMemoRequest
    {
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        [DataMember]
        public string InvoiceMemoToSave { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public bool IsForCrewAccountsPayable { get; set; }
        [DataMember]
        public bool IsForEntitySales { get; set; }
    }
}
