/*
 * Describes one break in a sea passage: its ids, nullable FromDate and ToDate, break, off-hire and
 * activity types, OutDistance, the affected component, a linked defect work order and a list of
 * attribute values.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class LinketalteFenBreakInPassageDetail
    {
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SpbId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// Each type travels as an id and a display name in separate members, so both must be set
        /// together to stay consistent.
        /// </summary>
        [DataMember]
        public string BreakInPassageTypeId { get; set; }
        [DataMember]
        public string BreakInPassageType { get; set; }
        [DataMember]
        public string OffHireTypeId { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
        [DataMember]
        public string ActivityTypeId { get; set; }
        [DataMember]
        public string ActivityType { get; set; }
        [DataMember]
        public float? OutDistance { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public LinkedDefectWorkOrderDetail LinkedDefectWorkOrderDetail { get; set; }
        /// <summary>
        /// The type is fully qualified to POSSeaBreakAttributeData in this namespace, and the list
        /// stays null unless it is set.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.VoyageReporting.POSSeaBreakAttributeData> Attributes { get; set; }
    }
}
