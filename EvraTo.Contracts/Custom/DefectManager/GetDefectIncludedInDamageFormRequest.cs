/*
 * Serializable query input holding a vessel id, a list of statuses and an InLastDays count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class GetDefectIncludedInDamageFormRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// InLastDays is a plain int, so it is 0 when omitted.
        /// </summary>
        [DataMember]
        public int InLastDays { get; set; }
        [DataMember]
        public List<string> DefectWorkOrderStatuses { get; set; }
    }
}
