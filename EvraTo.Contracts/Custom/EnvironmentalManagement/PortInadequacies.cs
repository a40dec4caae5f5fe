/*
 * Describes one port reception facility inadequacy report: arrival, departure and occurrence
 * dates, port, company, certifier, confirmation flags and the per-waste-type records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class PortInadequacies
    {
        /// <summary>
        /// The three dates are non-nullable DateTime, so any of them that is unset reads as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ArrivalDate { get; set; }
        [DataMember]
        public string Berth { get; set; }
        [DataMember]
        public string CompanyEmail { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public DateTime DepartureDate { get; set; }
        [DataMember]
        public DateTime OccurenceDate { get; set; }
        [DataMember]
        public string Port { get; set; }
        /// <summary>
        /// Nullable. PortTypeOtherDesc carries free text beside it.
        /// </summary>
        [DataMember]
        public PortOperationType? PortType { get; set; }
        /// <summary>
        /// Confirmation and IsConfirm are separate booleans, as are PriorNotification and
        /// IsPriorNotificationGiven. Setting one does not set the other.
        /// </summary>
        [DataMember]
        public bool Confirmation { get; set; }
        [DataMember]
        public string PortTypeOtherDesc { get; set; }
        [DataMember]
        public bool PriorNotification { get; set; }
        /// <summary>
        /// A separate list from PortInadequacyRecords below, despite the similar name. Each one is
        /// serialised by its own name, so callers must fill the one the receiver reads.
        /// </summary>
        [DataMember]
        public List<PortInadequacyRecords> PortInadequcyRecords { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public bool IsPriorNotificationGiven { get; set; }
        [DataMember]
        public bool IsConfirm { get; set; }
        [DataMember]
        public string CertifiedBy { get; set; }
        [DataMember]
        public string CertifierFirstName { get; set; }
        [DataMember]
        public string CertifierLastName { get; set; }
        [DataMember]
        public string EnpId { get; set; }
        [DataMember]
        public List<PortInadequacyRecords> PortInadequacyRecords { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
