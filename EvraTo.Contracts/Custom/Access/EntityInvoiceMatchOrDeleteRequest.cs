/*
 * Request applying one RequestedStatus and one MatchReason to a list of InvoiceIds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Access
{
    [DataContract]
    public class EntityInvoiceMatchOrDeleteRequest
    {
        [DataMember]
        public List<string> InvoiceIds { get; set; }
        [DataMember]
        public string MatchReason { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value travels as the InvoiceStatus value 0.
        /// </summary>
        [DataMember]
        public InvoiceStatus RequestedStatus { get; set; }
    }
}
