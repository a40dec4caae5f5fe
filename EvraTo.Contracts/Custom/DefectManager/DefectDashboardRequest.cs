/*
 * Carries dashboard filters: a vessel and identifier, a menu type, a date window, a look-back in
 * months, two rating id lists and a set of IsShow flags. Every flag is a plain bool, so any flag
 * not sent is false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectDashboardRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an omitted bound reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Plain int. An omitted value deserializes to 0, so it cannot be told apart from an
        /// explicit 0.
        /// </summary>
        [DataMember]
        public int CreatedInLastNMonths { get; set; }
        /// <summary>
        /// Nothing initializes the rating id lists, so they may arrive null as well as empty.
        /// </summary>
        [DataMember]
        public List<string> ShowRatingIds { get; set; }
        [DataMember]
        public List<string> VOIRatingIds { get; set; }
        [DataMember]
        public bool IsShowAwaitingClosureDefectVessel { get; set; }
        [DataMember]
        public bool IsShowLessThanFourVOIDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenActionDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenApprovedCOCDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenApprovedFlagDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenAwtCOCDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenAwtFlagDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenCriticalDefectVessel { get; set; }
        [DataMember]
        public bool IsShowOpenTechnicalDefectVessel { get; set; }
        /// <summary>
        /// Serialized names follow the property names as written, so renaming any flag changes the
        /// contract.
        /// </summary>
        [DataMember]
        public bool IsShowPendingRescheuleDefectVessel { get; set; }
        [DataMember]
        public bool IsShowPlannedAtPortDefectVessel { get; set; }
        [DataMember]
        public bool IsShowPlannedAtSeaDefectVessel { get; set; }
        [DataMember]
        public bool IsShowPlannedForDrydockDefectVessel { get; set; }
        [DataMember]
        public bool IsShowPlannedForLayoverDefectVessel { get; set; }
        [DataMember]
        public bool IsShowReopenedDefectVessel { get; set; }
        [DataMember]
        public bool IsShowTotalOpenDefectVessel { get; set; }
    }
}
