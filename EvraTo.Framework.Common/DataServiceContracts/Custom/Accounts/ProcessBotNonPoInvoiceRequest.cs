/*
 * A serializable request pairing a file name with a list of InvoiceHeaderEditEntityResponse
 * headers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class ProcessBotNonPoInvoiceRequest
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public List<InvoiceHeaderEditEntityResponse> InvHeaderList { get; set; }
    }
}
