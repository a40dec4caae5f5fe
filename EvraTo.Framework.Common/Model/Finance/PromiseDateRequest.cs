/*
 * Request carrying one list of shared Lookup entries; the list is null unless the sender supplies
 * it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PromiseDateRequest
    {
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> InvoiceCoyVoucherIds { get; set; }
    }
}
