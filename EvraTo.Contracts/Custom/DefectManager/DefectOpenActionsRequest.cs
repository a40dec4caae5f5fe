/*
 * Requests open actions for a vessel and identifier. The two fetch flags are plain bools, so any
 * flag not sent is false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectOpenActionsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsFetchDueInThirtyDays { get; set; }
        [DataMember]
        public bool IsFetchOverdue { get; set; }
    }
}
