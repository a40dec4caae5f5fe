/*
 * Describes an advance notification to a port. It holds the waste records, the arrival, departure
 * and last discharge times, the ports to notify and pass through, agency and company contact
 * details, and the certifier. Each member is set on its own, and nothing in the type ties one
 * member to another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationDetail
    {
        /// <summary>
        /// Each element is an AdvancedNotificationWasteDetails. A null list and an empty list are
        /// serialized differently.
        /// </summary>
        [DataMember]
        public List<AdvancedNotificationWasteDetails> WasteRecords { get; set; }
        /// <summary>
        /// All times are nullable, so a notification may omit any of them. Nothing here checks that
        /// departure comes after arrival.
        /// </summary>
        [DataMember]
        public DateTime? ArrivalDateTime { get; set; }
        [DataMember]
        public DateTime? DepartureDateTime { get; set; }
        [DataMember]
        public DateTime? LastDischargeDatetime { get; set; }
        /// <summary>
        /// Ports appear both as names and as id strings: LastDischargePort with
        /// LastDischargePortId, PortToNotify with PortToNotifyId, LastPort with LastPortId,
        /// NextPort with NextPortId and NextDischargePort with NextDischargePortId. This type does
        /// not keep each pair in step.
        /// </summary>
        [DataMember]
        public string LastDischargePort { get; set; }
        [DataMember]
        public string Location { get; set; }
        /// <summary>
        /// Nullable int, so null means no notice period was given, which differs from 0.
        /// </summary>
        [DataMember]
        public int? NotificationDays { get; set; }
        [DataMember]
        public string PortToNotify { get; set; }
        /// <summary>
        /// The agency contact members and the company members below (CompanyId, Address, Email,
        /// CompanyName) are separate sets that are filled independently.
        /// </summary>
        [DataMember]
        public string AgencyAddress { get; set; }
        [DataMember]
        public string AgencyEmail { get; set; }
        [DataMember]
        public string AgencyId { get; set; }
        [DataMember]
        public string AgencyName { get; set; }
        [DataMember]
        public string LastDischargePortId { get; set; }
        [DataMember]
        public string LastPort { get; set; }
        [DataMember]
        public string NextDischargePort { get; set; }
        [DataMember]
        public string NextPort { get; set; }
        [DataMember]
        public string PortToNotifyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string EnnId { get; set; }
        [DataMember]
        public string LastPortId { get; set; }
        [DataMember]
        public string NextPortId { get; set; }
        [DataMember]
        public string NextDischargePortId { get; set; }
        [DataMember]
        public string CertifiedById { get; set; }
        [DataMember]
        public string CertifierFirstName { get; set; }
        [DataMember]
        public string CertifierLastName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
