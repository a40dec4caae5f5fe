using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationsResponse
    {
        [DataMember]
        public DateTime ArrivalDate { get; set; }
        [DataMember]
        public string CertifierLastName { get; set; }
        [DataMember]
        public string CertififerFirstName { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public int? NotificationDays { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
    }
}
