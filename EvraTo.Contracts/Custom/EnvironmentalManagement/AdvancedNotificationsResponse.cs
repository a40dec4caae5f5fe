/*
 * One row of an advanced-notifications result, pairing arrival, port, location and certifier
 * details with the record's status, deletion flag and creation date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationsResponse
    {
        /// <summary>
        /// ArrivalDate and CreatedDate are non-nullable, so an unset value serializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ArrivalDate { get; set; }
        [DataMember]
        public string CertifierLastName { get; set; }
        [DataMember]
        public string CertififerFirstName { get; set; }
        [DataMember]
        public string Location { get; set; }
        /// <summary>
        /// Nullable, so a row with no day count serializes with no value rather than 0.
        /// </summary>
        [DataMember]
        public int? NotificationDays { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Named in full here; it is the same EnvironmentalStatus the status-change requests
        /// import.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus Status { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string CertifiedByRankDescription { get; set; }
        [DataMember]
        public string EnnId { get; set; }
        [DataMember]
        public string InitiatorRole { get; set; }
    }
}
