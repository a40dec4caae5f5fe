/*
 * Pairs one department id with a list of invoice header ids, serialized under the exact property
 * names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ChangeInvoiceRoutingForEntityRequest
    {
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public List<string> InvoiceHeaderIds { get; set; }
    }
}
