/*
 * One dated inspection activity on a vessel, typed by InspectionActivityType, with details text,
 * the vessel name and an Id.
 */
using System;
using System.Runtime.Serialization;
using Sdcontracts.Enums.Inspections;

namespace Sdcontracts.Custom
{
    [DataContract]
    public class InspectionActivitySummary
    {
        /// <summary>
        /// Non-nullable, so an omitted date arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public InspectionActivityType ActivityType { get; set; }
        [DataMember]
        public string Details { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Id { get; set; }
    }
}
