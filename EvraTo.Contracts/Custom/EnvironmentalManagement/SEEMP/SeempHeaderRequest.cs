/*
 * Asks for SEEMP headers of one vessel between two non-nullable dates, with a list of status
 * identifiers that is null when the sender omits it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempHeaderRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
