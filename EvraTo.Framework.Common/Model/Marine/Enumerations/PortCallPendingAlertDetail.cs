/*
 * Serializable record of a pending port call alert, carrying voyage, charter, vessel and from-port
 * identifiers with activity status and priority. Every property is a DataMember, so
 * DataContractSerializer writes each of them under its exact property name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    [DataContract]
    public class PortCallPendingAlertDetail
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string ActivityStatusName { get; set; }
        [DataMember]
        public string CharterNo { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string ExternalSourceName { get; set; }
        /// <summary>
        /// Nullable flags like this one stay null when the data omits them, which keeps a missing
        /// value distinct from false.
        /// </summary>
        [DataMember]
        public bool? FromPortAlertAdded { get; set; }
        [DataMember]
        public string FromPortCountryCode { get; set; }
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromStatus { get; set; }
        [DataMember]
        public bool? HasPortAgent { get; set; }
        /// <summary>
        /// IsAcknowledged is the only non-nullable bool here, so an unset or absent value reads as
        /// false rather than null.
        /// </summary>
        [DataMember]
        public bool IsAcknowledged { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PortLocationTypeName { get; set; }
        [DataMember]
        public bool? PortServiceMapped { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// Priority and IsAcknowledged have no counterpart among the otherwise matching,
        /// camel-cased members of VoyActivityDetailsResponse.
        /// </summary>
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyageNo { get; set; }
    }
}
