/*
 * Data contract with the header values of a sales quote: company and order identifiers, currency,
 * customer references, project, name, requested dates and location, expiry date and a note.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class CreateEntitySalesQuoteDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string CustCmpId { get; set; }
        [DataMember]
        public string CustCoyId { get; set; }
        [DataMember]
        public string CustOrderNumber { get; set; }
        [DataMember]
        public string CustReference { get; set; }
        /// <summary>
        /// All dates here are nullable, so an omitted expiry, delivery or ship date stays null.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string QuoteName { get; set; }
        [DataMember]
        public DateTime? ReqDeliveryDate { get; set; }
        [DataMember]
        public string ReqDeliveryLocation { get; set; }
        [DataMember]
        public DateTime? ReqShipDate { get; set; }
        /// <summary>
        /// SloId, CompanyId and AccountingCompanyId are separate members beside CoyId. Each is
        /// serialized on its own, and none is derived from another here.
        /// </summary>
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
