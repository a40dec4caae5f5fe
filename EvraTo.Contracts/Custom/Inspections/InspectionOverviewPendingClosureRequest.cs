/*
 * Data contract combining optional date bounds, a list of inspection type ids, a VesselId and four
 * bool switches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionOverviewPendingClosureRequest
    {
        [DataMember]
        public bool IsAuditInspection { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// The list is not initialized, so it is null unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<string> InspectionTypeIds { get; set; }
        /// <summary>
        /// The four bools default to false when omitted, so a sender that leaves them out gets
        /// every switch off.
        /// </summary>
        [DataMember]
        public bool PendingClosure { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool WithFindingOutstanding { get; set; }
        [DataMember]
        public bool WithFindingOverdue { get; set; }
    }
}
