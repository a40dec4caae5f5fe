/*
 * Carries the data for saving a catalogue: identity, maker, model and serial number, status,
 * dates, currency, duration, a category, a URL and several flags. Items, suppliers and attachments
 * travel as XML text in string fields. The serializer therefore treats them as opaque strings, and
 * their structure is checked only by whatever parses them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class SaveCatalogueRequest
    {
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string ItemsXml { get; set; }
        [DataMember]
        public string CatalogueStatusId { get; set; }
        [DataMember]
        public string SuppliersXml { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing here enforces that the start comes before the
        /// expiry.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public string CatalogueDurationId { get; set; }
        [DataMember]
        public string PTOMCategoryId { get; set; }
        [DataMember]
        public string XmlAttachments { get; set; }
        [DataMember]
        public string CatalogueUrl { get; set; }
        [DataMember]
        public string CatalogueEquipmentName { get; set; }
        [DataMember]
        public bool? GotoMarketPlace { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsReplicateToAllVes { get; set; }
        /// <summary>
        /// Type is a non-nullable PurchaseOrderType, so a request that omits it carries the enum's
        /// zero value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType Type { get; set; }
        [DataMember]
        public bool IsNewDuration { get; set; }
        [DataMember]
        public bool IsContract { get; set; }
    }
}
