/*
 * Describes one pending sales order, with company id, order number, quantity, expected date and
 * status. Status arrives as three separate strings (id, name, description). OrderedQuantity is a
 * plain int that stays 0 when not sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Purchasing
{
    [DataContract]
    public class PendingSalesOrderResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public int OrderedQuantity { get; set; }
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
    }
}
