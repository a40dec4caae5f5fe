/*
 * Carries a service request for a vessel component or inventory item: service name and
 * description, unit, last service date, received date and port, and certificate flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselServiceRequest
    {
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string ServiceDescription { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? LastServiceDate { get; set; }
        [DataMember]
        public string ServiceUnit { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string ReceivedPort { get; set; }
        /// <summary>
        /// CertificateRequired and CertificateReceived are nullable, so either can be left unset
        /// instead of reading as false.
        /// </summary>
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
    }
}
