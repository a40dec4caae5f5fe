/*
 * Describes one open order tied to a defect as a dashboard row. The defect side covers the vessel,
 * the defect's number, status, category and dates, damage-form and guarantee-claim details, spare
 * and approval flags, CoC and flag status ids, a linked hotel defect, the highest risk factor and
 * VOI rating. The order side covers its id, number, name, priority, status, type and dates. Most
 * members share name and type with DefectOpenActionsResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectOpenOrdersResponse
    {
        /// <summary>
        /// Members are listed alphabetically. With DataContractSerializer and no Order set, members
        /// are written alphabetically anyway, so moving a property does not change that
        /// serializer's output.
        /// </summary>
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DalIdCocStatus { get; set; }
        [DataMember]
        public string DalIdFlagStatus { get; set; }
        [DataMember]
        public string DamageFormNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DefectStatus { get; set; }
        [DataMember]
        public string DefectStatusId { get; set; }
        [DataMember]
        public string DefectStatusShortCode { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
        /// <summary>
        /// ExpectedDeliveryDate and RequestedDate have no counterpart in DefectOpenActionsResponse.
        /// Both are DateTime? and null when not supplied.
        /// </summary>
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string GuaranteeClaimCode { get; set; }
        [DataMember]
        public bool? GuaranteeClaimRequired { get; set; }
        [DataMember]
        public bool HasAllocatedSpare { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string HotelDefectNumber { get; set; }
        [DataMember]
        public string HotelDefectStatus { get; set; }
        [DataMember]
        public bool? IncludeInDamageForm { get; set; }
        [DataMember]
        public bool IsDefectOnCriticalComponent { get; set; }
        [DataMember]
        public bool IsDispensationInPlace { get; set; }
        [DataMember]
        public bool IsJSARequired { get; set; }
        [DataMember]
        public bool IsMOCRequired { get; set; }
        [DataMember]
        public bool IsROBLessThanAllocatedQty { get; set; }
        [DataMember]
        public bool IsRobLessThanReq { get; set; }
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public string MaxRiskFactorDesc { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        /// <summary>
        /// The Ord* members, with OrderPgrId and OrderPtrId, are all strings, so priority and
        /// status compare as text.
        /// </summary>
        [DataMember]
        public string OrdId { get; set; }
        [DataMember]
        public string OrdName { get; set; }
        [DataMember]
        public string OrdNumber { get; set; }
        [DataMember]
        public string OrdPriority { get; set; }
        [DataMember]
        public string OrdStatus { get; set; }
        [DataMember]
        public string OrdType { get; set; }
        [DataMember]
        public string OrderPgrId { get; set; }
        [DataMember]
        public string OrderPtrId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
    }
}
