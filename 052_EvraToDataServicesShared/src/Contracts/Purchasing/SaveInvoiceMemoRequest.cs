using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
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
