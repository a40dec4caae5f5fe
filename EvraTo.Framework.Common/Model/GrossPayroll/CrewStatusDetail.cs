/*
 * Data contract for one crew status period between nullable FromDate and ToDate. It is linked to a
 * crew member, a service detail, a pay record and a rank by string ids.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewStatusDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewServiceDetailId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// IsCurrentStatus and IsStatusOnBoard are plain bools, so omitted values deserialize as
        /// false.
        /// </summary>
        [DataMember]
        public bool IsCurrentStatus { get; set; }
        [DataMember]
        public bool IsStatusOnBoard { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// This uses the CrewServiceActiveStatus enum, and an omitted value becomes the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        public CrewServiceActiveStatus SetActiveStatus { get; set; }
        [DataMember]
        public string SetExternalRecordId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
