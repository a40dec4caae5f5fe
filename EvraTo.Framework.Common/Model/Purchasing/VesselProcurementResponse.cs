/*
 * Describes a vessel's procurement settings: consumable and spare part preference ids, a set of
 * feature flags, a supply period and start date, and primary and secondary port ids and names,
 * plus two company id-and-name pairs.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesselProcurementResponse
    {
        [DataMember]
        public string ConsumablePrefId { get; set; }
        [DataMember]
        public string SparePartPrefId { get; set; }
        /// <summary>
        /// Each bool member in this class is nullable, so for every flag a null value stays
        /// distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsSplitOrder { get; set; }
        [DataMember]
        public bool? IsMarketplace { get; set; }
        [DataMember]
        public bool? VarianceApproval { get; set; }
        [DataMember]
        public bool? ReqFoAuth { get; set; }
        [DataMember]
        public bool? IsWarehouseAutomation { get; set; }
        [DataMember]
        public bool? IsExcludeBudget { get; set; }
        /// <summary>
        /// SupplyPeriod is a nullable int, and no unit is stated in this class.
        /// </summary>
        [DataMember]
        public int? SupplyPeriod { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public bool? IsAutoSpareReq { get; set; }
        [DataMember]
        public bool? IsAutoServiceReq { get; set; }
        [DataMember]
        public bool? IsExcludeOpexNonPo { get; set; }
        [DataMember]
        public bool? ShowWHDetails { get; set; }
        [DataMember]
        public bool? EnableFleetSpares { get; set; }
        /// <summary>
        /// The primary port fields are PortIdentifier, PortName, PortId and CntId, and the
        /// secondary ones are SecondaryPortId, SecondaryPortName and SecondaryCntId. They are set
        /// independently, and PortIdentifier has no secondary counterpart.
        /// </summary>
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// CompanyId with CompanyName, and CmpId with CmpName, are two separate id-and-name pairs,
        /// and this class links neither to the other.
        /// </summary>
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string SecondaryPortId { get; set; }
        [DataMember]
        public string SecondaryPortName { get; set; }
        [DataMember]
        public string SecondaryCntId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
    }
}
