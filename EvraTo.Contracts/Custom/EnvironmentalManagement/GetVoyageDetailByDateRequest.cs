/*
 * Asks for voyage detail for a vessel on a given date; EntryDate is not nullable, so it is
 * DateTime.MinValue if never set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GetVoyageDetailByDateRequest
    {
        [DataMember]
        public DateTime EntryDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
