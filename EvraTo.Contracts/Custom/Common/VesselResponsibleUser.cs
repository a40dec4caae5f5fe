/*
 * Response contract for one vessel's management and ordering data. It holds the accounting
 * company, a management id with two pairs of nullable start and end dates, account and order
 * references, and a nested particulars object. It also carries one line's price data and a list of
 * user responsibility entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class VesselResponsibleUser
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselManagementIdentifier { get; set; }
        [DataMember]
        public DateTime? VesselManagementStartDate { get; set; }
        [DataMember]
        public DateTime? VesselManagementEndDate { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchaseStartDate { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchaseEndDate { get; set; }
        [DataMember]
        public string VesselResponsibilityId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string SupplierCurrency { get; set; }
        /// <summary>
        /// A nested contract serialized through its own type's contract; it is null unless set.
        /// </summary>
        [DataMember]
        public VesparticularDetails Vesparticular { get; set; }
        [DataMember]
        public string VesInventory { get; set; }
        /// <summary>
        /// RodLineNo, UnitPrice and SubTotal are non-nullable and read as 0 when omitted; SubTotal
        /// is not computed from UnitPrice here.
        /// </summary>
        [DataMember]
        public int RodLineNo { get; set; }
        [DataMember]
        public decimal UnitPrice { get; set; }
        [DataMember]
        public decimal SubTotal { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.Custom.Common.UserResponsibilityDetail> UserResponsibilityDetails { get; set; }
    }
}
