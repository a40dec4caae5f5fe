/*
 * Describes one company service entry: its identifiers, name, category, status, dates, source, and
 * who added, closed or cancelled it. History holds further entries of this same type, so the shape
 * nests. Every date and flag is nullable, which keeps a missing value distinct from false or a
 * default date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class SearchCompanyServicesByCompanyIdResponse
    {
        [DataMember]
        public string CMT_ID { get; set; }
        /// <summary>
        /// Each history item is itself this type and may carry its own History. Code walking the
        /// list should stop at a null or empty list rather than assume only one level.
        /// </summary>
        [DataMember]
        public List<SearchCompanyServicesByCompanyIdResponse> History { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string AddedBy { get; set; }
        [DataMember]
        public DateTime? AddedOn { get; set; }
        [DataMember]
        public string CMS_ID { get; set; }
        [DataMember]
        public string CSS_ID { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CloseOrCalcellationRemarks { get; set; }
        [DataMember]
        public string ClosedOrCancelledBy { get; set; }
        [DataMember]
        public DateTime? ClosedOrCancelledOn { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool? IsCreditControl { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public bool? VettingRequired { get; set; }
        [DataMember]
        public string Source { get; set; }
    }
}
