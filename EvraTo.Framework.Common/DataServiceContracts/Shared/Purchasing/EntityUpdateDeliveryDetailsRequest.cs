/*
 * Request that names an order by accounting company and order number and carries new confirmation
 * and expected delivery dates. Both dates are nullable, so either can be left unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class EntityUpdateDeliveryDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? ConfirmationDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
