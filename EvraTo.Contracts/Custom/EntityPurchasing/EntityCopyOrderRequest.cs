/*
 * Asks for an order to be copied from a source company and order number into a destination
 * company. It also carries the notes, name, type, project, catalogue, account and auxiliary
 * details for the copy.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityCopyOrderRequest
    {
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string SourceAccountingCompanyId { get; set; }
        [DataMember]
        public string SourceOrderNumber { get; set; }
        [DataMember]
        public string DestinationAccountingCompanyId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        /// <summary>
        /// Non-nullable, so a sender that omits it sends DateTime.MinValue instead of no date.
        /// </summary>
        [DataMember]
        public DateTime ExpectedDeliveryDate { get; set; }
    }
}
