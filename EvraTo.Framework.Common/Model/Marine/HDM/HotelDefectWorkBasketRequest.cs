/*
 * Serializable filter and paging request for a vessel's hotel defect work basket: date range,
 * system area and component scope, priority and status lists, boolean switches, user and crew ids,
 * and page number and size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class HotelDefectWorkBasketRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        /// <summary>
        /// Both dates are nullable, so either bound of the range can be null.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public DateTime? ToDate { get; set; }

        [DataMember]
        public string TopSystemAreaId { get; set; }

        [DataMember]
        public string SystemAreaId { get; set; }

        [DataMember]
        public string ComponentId { get; set; }

        [DataMember]
        public List<string> Priority { get; set; }

        [DataMember]
        public List<string> Status { get; set; }

        /// <summary>
        /// The boolean switches are non-nullable and default to false when omitted, so a caller
        /// must set each one it wants enabled.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }

        [DataMember]
        public bool IsTemporaryFixed { get; set; }

        [DataMember]
        public bool IsDue { get; set; }

        [DataMember]
        public bool IsOverdue { get; set; }

        [DataMember]
        public bool IsAssignedToMe { get; set; }

        [DataMember]
        public bool IsUnassigned { get; set; }

        [DataMember]
        public bool IsCreatedByMe { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public List<string> CrewIds { get; set; }

        [DataMember]
        public bool IsShowRequireTechnicalDefect { get; set; }

        [DataMember]
        public bool IsShowTechnicalDefect { get; set; }

        [DataMember]
        public string PmsComponentId { get; set; }

        [DataMember]
        public bool HasDeletedDefects { get; set; }

        /// <summary>
        /// PageNumber and PageSize default to 0 when not supplied; this class neither sets nor
        /// checks them.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }

        [DataMember]
        public int PageSize { get; set; }
    }
}
