/*
 * Linked recharge recovery request: the linked id and an include-on-invoice flag that is false by
 * default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class IncludeLinkedRechargeRecoveryDocumentRequest
    {
        [DataMember]
        public bool IncludeOnInvoice { get; set; }
        [DataMember]
        public string LinkedId { get; set; }
    }
}
