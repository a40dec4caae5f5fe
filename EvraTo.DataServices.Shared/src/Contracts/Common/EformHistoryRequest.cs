/*
 * Filters an e-form history query by vessel, template, form name, category ids and an optional
 * date range. It also carries switches for due, overdue and never-done entries and for returning
 * only the latest records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class EformHistoryRequest
    {
        [DataMember]
        public List<string> CategoryId { get; set; }
        [DataMember]
        public bool LatestRecordsOnly { get; set; }
        [DataMember]
        public bool ShowDue { get; set; }
        [DataMember]
        public bool ShowNeverDone { get; set; }
        [DataMember]
        public bool ShowOverDue { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        /// <summary>
        /// Both bounds are nullable, so the caller can omit either one.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
