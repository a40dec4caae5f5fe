/*
 * Collects the details an order communication carries: the delivery details from the purchasing
 * contracts, plus superintendent and vessel e-mail addresses and names.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class OrderCommunicationDetail
    {
        [DataMember]
        public OrderDeliveryDetails DeliveryDetail { get; set; }
        /// <summary>
        /// This is serialized under this exact name, so renaming it changes the contract.
        /// </summary>
        [DataMember]
        public string SuperintendenEmailId { get; set; }
        [DataMember]
        public string SuperintendentFirstName { get; set; }
        [DataMember]
        public string SuperintendentLastName { get; set; }
        [DataMember]
        public string VesselEmailId { get; set; }
        [DataMember]
        public string VesselRecipientName { get; set; }
    }
}
