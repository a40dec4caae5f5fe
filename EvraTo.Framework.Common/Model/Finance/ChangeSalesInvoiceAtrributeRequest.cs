/*
 * Carries a comment, a list of invoice ids and the TemporaryInvoiceHeaderAttribute value to apply
 * to them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ChangeSalesInvoiceAtrributeRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public List<string> InvoiceIds { get; set; }
        /// <summary>
        /// A non-nullable enum, so when omitted it deserializes to the enum's zero value.
        /// </summary>
        [DataMember]
        public TemporaryInvoiceHeaderAttribute UpdateToStatus { get; set; }
    }
}
