/*
 * Describes one entry with a maintenance type id and name, start and end dates, yard fields and a
 * remark, together with the dates and detail records of a previous and a next event.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselDrydockIwsResponse
    {
        [DataMember]
        public string VesselMaintenanceTypeId { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Each neighbouring event is sent twice, as a nullable date and as a nested
        /// VesselDryDockIwsdetail. Nothing here keeps the two in step, and either can be null on
        /// its own.
        /// </summary>
        [DataMember]
        public DateTime? NextEventDate { get; set; }
        [DataMember]
        public VesselDryDockIwsdetail NextEventDetail { get; set; }
        [DataMember]
        public DateTime? PreviousEventDate { get; set; }
        [DataMember]
        public VesselDryDockIwsdetail PreviousEventDetail { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselMaintenanceType { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public string YardName { get; set; }
        [DataMember]
        public string CmpIdYard { get; set; }
        [DataMember]
        public string YrdId { get; set; }
        [DataMember]
        public string VdiRemark { get; set; }
    }
}
