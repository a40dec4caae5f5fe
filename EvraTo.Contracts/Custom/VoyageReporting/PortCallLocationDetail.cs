/*
 * One port location entry for a vessel. It holds PosId, port name and identifier, voyage number,
 * four PosDate slots, PAX and Crew as decimal?, nullable mapping flags, charter fields, a list of
 * AgentDetail, and activity type and status ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortCallLocationDetail
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public int? VoyageNumber { get; set; }
        /// <summary>
        /// The four dates are numbered slots, and this class does not say which event each slot
        /// holds.
        /// </summary>
        [DataMember]
        public DateTime? PosDate1 { get; set; }
        [DataMember]
        public DateTime? PosDate2 { get; set; }
        [DataMember]
        public DateTime? PosDate3 { get; set; }
        [DataMember]
        public DateTime? PosDate4 { get; set; }
        [DataMember]
        public decimal? PAX { get; set; }
        [DataMember]
        public decimal? Crew { get; set; }
        /// <summary>
        /// Nullable bools carry three states: true, false and null.
        /// </summary>
        [DataMember]
        public bool? PortAlertAdded { get; set; }
        [DataMember]
        public bool? PortServiceMapped { get; set; }
        [DataMember]
        public bool? PortAgentMapped { get; set; }
        [DataMember]
        public bool? CompanyPortMapped { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string CharterName { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        /// <summary>
        /// The class never creates this list, so it stays null unless the sender sets it. Iterating
        /// it without a null check throws a NullReferenceException.
        /// </summary>
        [DataMember]
        public List<AgentDetail> AgentDetailList { get; set; }
        /// <summary>
        /// IsPortLocationSelect and IsPortPlanning are plain bools and arrive as false when not
        /// set.
        /// </summary>
        [DataMember]
        public bool IsPortLocationSelect { get; set; }
        [DataMember]
        public string PortLocType { get; set; }
        [DataMember]
        public string ActivityType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PlkIdActivityStatus { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public bool IsPortPlanning { get; set; }
    }
}
