/*
 * Request contract combining paging, a vessel, an identifier, a menu type, two mode flags, an
 * optional closure date range and three lists of status or type identifiers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingJobRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// These are non-nullable ints, so an omitted page number or size arrives as 0.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public bool IsPendingRequest { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public bool IsHistoryRequest { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a sender can omit either one.
        /// </summary>
        [DataMember]
        public DateTime? CloseFromDate { get; set; }
        [DataMember]
        public DateTime? CloseToDate { get; set; }
        /// <summary>
        /// The three lists are null unless a caller sets them; nothing here creates empty lists.
        /// </summary>
        [DataMember]
        public List<string> LibraryStatusIds { get; set; }
        [DataMember]
        public List<string> RequestType { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
    }
}
