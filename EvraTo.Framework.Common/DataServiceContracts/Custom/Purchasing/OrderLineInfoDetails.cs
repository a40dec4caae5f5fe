/*
 * Describes one order line: company and order ids, line number, several quantities, pricing,
 * account and supplier currency, and nested VesInventoryDetails and VesparticularDetails records.
 * The quantities are nullable ints, so a stage with no figure stays null. SubTotal, UnitPrice and
 * Discount are non-nullable decimals that default to 0 when absent.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class OrderLineInfoDetails
    {
        [DataMember]
        public VesInventoryDetails VesInventory { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public int RodLineNo { get; set; }
        [DataMember]
        public int? RodQuantityOrdered { get; set; }
        [DataMember]
        public decimal SubTotal { get; set; }
        [DataMember]
        public decimal UnitPrice { get; set; }
        [DataMember]
        public VesparticularDetails Vesparticular { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string SupplierCurrency { get; set; }
        [DataMember]
        public int? RodQuantityEnquired { get; set; }
        [DataMember]
        public int? RodRob { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public DateTime? RodDateReceived { get; set; }
        [DataMember]
        public string RodId { get; set; }
        /// <summary>
        /// RodIncorrectItem and RodPoorQuality are bytes rather than bools, so any value from 0 to
        /// 255 can arrive. The contract itself does not limit them to 0 and 1.
        /// </summary>
        [DataMember]
        public byte RodIncorrectItem { get; set; }
        [DataMember]
        public byte RodPoorQuality { get; set; }
        [DataMember]
        public int? RodQuantityReceived { get; set; }
        [DataMember]
        public int? RodQuantityRequested { get; set; }
    }
}
