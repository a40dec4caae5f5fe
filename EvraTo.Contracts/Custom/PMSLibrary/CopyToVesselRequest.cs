/*
 * Request contract for copying library content to a vessel. It carries the target vessel, rank and
 * department assignments, condition-monitoring settings, copy-all switches and optional forecast
 * averages. Lastdate, the three averages and the two PPM flags are nullable and can be left unset.
 * The plain bool switches read as false when missing. SelectedComponent is a list that can arrive
 * null, and it is separate from the string ComponentList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class CopyToVesselRequest
    {
        [DataMember]
        public DateTime? Lastdate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ApproverRankId { get; set; }
        [DataMember]
        public string CMTAnalysingCompany { get; set; }
        [DataMember]
        public string CMTGrade { get; set; }
        [DataMember]
        public string CMTSource { get; set; }
        [DataMember]
        public string CMTTemplate { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        /// <summary>
        /// Deserializes to null, not to an empty list, when the sender leaves it out, so check it
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<string> SelectedComponent { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public bool CopyAllScheduleTask { get; set; }
        [DataMember]
        public bool CopyAllSpares { get; set; }
        [DataMember]
        public bool CopyAllChildComponents { get; set; }
        /// <summary>
        /// The forecast averages are nullable ints, so an unset average stays distinct from an
        /// explicit 0.
        /// </summary>
        [DataMember]
        public int? RunningHoursForecastAverage { get; set; }
        [DataMember]
        public int? RevolutionsForecastAverage { get; set; }
        [DataMember]
        public int? EventsForecastAverage { get; set; }
        /// <summary>
        /// Nullable, so three states reach the receiver: true, false, or not given.
        /// </summary>
        [DataMember]
        public bool? CopyJobWithPPMComponent { get; set; }
        [DataMember]
        public string ComponentList { get; set; }
        [DataMember]
        public bool? CopySpareWithPPMComponent { get; set; }
        [DataMember]
        public string SpareList { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
    }
}
