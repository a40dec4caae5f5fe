/*
 * Requests saving an InvoiceMemo with email parameters, an optional replied-to memo id, and two
 * flags for crew accounts payable and entity sales; both flags default to false.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SaveInvoiceMemoRequest
    {
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        [DataMember]
        public InvoiceMemo InvoiceMemoToSave { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public bool IsForCrewAccountsPayable { get; set; }
        [DataMember]
        public bool IsForEntitySales { get; set; }
    }
}
