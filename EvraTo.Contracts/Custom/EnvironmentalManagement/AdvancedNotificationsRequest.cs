/*
 * Carries the filter for an advanced-notifications query: a date range, port, location and vessel,
 * plus a flag for including deleted records.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationsRequest
    {
        /// <summary>
        /// Both date bounds are nullable, so an open bound arrives as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public bool ShowDeleted { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
