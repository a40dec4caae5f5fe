/*
 * Asks about one vessel on a single required date rather than a range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesselVoyageRequest
    {
        [DataMember]
        public DateTime SelectedDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
