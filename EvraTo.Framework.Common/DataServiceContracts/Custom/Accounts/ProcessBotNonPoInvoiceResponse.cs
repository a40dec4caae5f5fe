/*
 * A serializable response holding a request id and a list of per-invoice error entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class ProcessBotNonPoInvoiceResponse
    {
        [DataMember]
        public List<ProcessBotNonPoInvoiceList> InvoiceErrorList { get; set; }
        [DataMember]
        public string RequestId { get; set; }
    }
}
