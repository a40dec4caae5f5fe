/*
 * Request contract that filters work order history by component, parent component, category,
 * names, statuses, top system area and vessel, with an optional date range.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// FromDate and ToDate are nullable, so either bound may be omitted.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// A list of status identifiers, null unless a caller sets it.
        /// </summary>
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
