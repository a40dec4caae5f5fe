/*
 * Holds one named part's Previous, Daily and Total decimal figures plus a power output. Total is
 * stored as sent, not computed here from the other two.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageRunningHour
    {
        [DataMember]
        public decimal? Previous { get; set; }
        [DataMember]
        public decimal? Daily { get; set; }
        [DataMember]
        public decimal? Total { get; set; }
        [DataMember]
        public decimal? PowerOutput { get; set; }
        [DataMember]
        public string PartName { get; set; }
    }
}
