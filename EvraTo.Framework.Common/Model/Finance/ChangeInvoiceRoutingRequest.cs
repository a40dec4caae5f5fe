/*
 * Has the same two members as the entity variant of this request: one department id and a list of
 * invoice header ids.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ChangeInvoiceRoutingRequest
    {
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public List<string> InvoiceHeaderIds { get; set; }
    }
}
