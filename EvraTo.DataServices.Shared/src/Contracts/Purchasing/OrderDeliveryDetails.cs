/*
 * Groups the details of where and to whom an order is delivered as a serializable contract. It
 * covers the receiving company's contact details, the port, the expected and received dates, the
 * current and previous order status, and the supplier classification. Most values are nullable,
 * but IsBELVITO, IsGroupCompany and SupplierRating always carry a value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderDeliveryDetails
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public CompanyTypeEnum? CompanyType { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string DefaultCurrency { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
        /// <summary>
        /// IsBELVITO and IsGroupCompany are plain bools, so values that are absent read as false.
        /// </summary>
        [DataMember]
        public bool IsBELVITO { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        /// <summary>
        /// The global:: prefix makes the name resolve from the root namespace, so this is the
        /// Purchasing PurchaseOrderStatus whatever the file's using directives bring in.
        /// OrderPreviousStatus uses the same nullable type.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderPreviousStatus { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string TypeOfCompany { get; set; }
        [DataMember]
        public string Rating { get; set; }
        [DataMember]
        public string ProcurementType { get; set; }
        [DataMember]
        public bool IsGroupCompany { get; set; }
        [DataMember]
        public string Top1Currency { get; set; }
        /// <summary>
        /// Unlike the nullable CompanyType, SupplierRating is non-nullable, so a rating that is
        /// omitted deserializes as the enum's zero value rather than as null.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating SupplierRating { get; set; }
    }
}
