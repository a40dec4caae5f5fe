/*
 * Describes a pay allowance item set for a vessel, with its currency, validity dates and flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortManagementAgency
{
    [DataContract]
    public class PayAllowanceVesselDetail
    {
        [DataMember]
        public string PavId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string AlhId { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// StartDate and EndDate are both nullable and unchecked, so either may be open and nothing
        /// orders them. IsActive is stored apart from them.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool UseDefaultRank { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
