/*
 * Filter for listing a vessel's e-permits by parent, statuses, locations, form name, permit
 * number, SsmId and a date range.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitRequest
    {
        [DataMember]
        public string EpmParentId { get; set; }
        /// <summary>
        /// The id lists are null unless set, and the nullable dates let either end of the range
        /// stay open.
        /// </summary>
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public List<string> LocationIds { get; set; }
        [DataMember]
        public string PermitNumber { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
