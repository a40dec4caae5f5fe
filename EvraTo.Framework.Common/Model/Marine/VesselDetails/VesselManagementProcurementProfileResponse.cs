/*
 * Returns a vessel's procurement profile as a data contract: the same CoyId and VesselId as the
 * request, office and fleet names, a primary and a secondary port with names and country ids, a
 * company, supply settings, and preference ids paired with descriptions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselManagementProcurementProfileResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RespOffice { get; set; }
        [DataMember]
        public string TechFleet { get; set; }
        /// <summary>
        /// Every flag here is bool?, so three states travel: true, false and null for not set;
        /// treat null explicitly rather than as false.
        /// </summary>
        [DataMember]
        public bool? IsSplitOrder { get; set; }
        [DataMember]
        public bool? IsExcludeOpex { get; set; }
        [DataMember]
        public bool? IsMarketplace { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public bool? IsWarehouseAutomation { get; set; }
        [DataMember]
        public string SecondaryPortId { get; set; }
        [DataMember]
        public string SecondaryPortName { get; set; }
        /// <summary>
        /// SupplyPeriod is an int? with no unit or range enforced here.
        /// </summary>
        [DataMember]
        public int? SupplyPeriod { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string SecondaryCntId { get; set; }
        [DataMember]
        public string Client { get; set; }
        /// <summary>
        /// Each preference is sent as an id and a description side by side; nothing here keeps the
        /// two consistent.
        /// </summary>
        [DataMember]
        public string SparePartPrefId { get; set; }
        [DataMember]
        public string SparePartPrefDesc { get; set; }
        [DataMember]
        public string ConsumablePrefId { get; set; }
        [DataMember]
        public string ConsumablePrefDesc { get; set; }
        [DataMember]
        public bool? IsAutoSpareReq { get; set; }
        [DataMember]
        public bool? IsAutoServiceReq { get; set; }
        [DataMember]
        public bool? IsExcludeOpexNonPo { get; set; }
    }
}
