/*
 * Gives one history row for an item: its type, quantity, and the port, country and date where it
 * was landed or received.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class ExpectedItemHistoryResponse
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public DateTime? LandedOrReceivedDate { get; set; }
    }
}
