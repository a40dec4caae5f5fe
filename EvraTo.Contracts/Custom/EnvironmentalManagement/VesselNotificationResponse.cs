/*
 * Returns one arrival: its date, which cannot be null, with port and location as plain strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesselNotificationResponse
    {
        [DataMember]
        public DateTime ArrivalDate { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public string Location { get; set; }
    }
}
