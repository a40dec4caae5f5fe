/*
 * Search filter for charters by number, vessel, port name and two optional dates, with an
 * IsAdvancePortPlanning flag. Null dates mean none was sent, and nothing here checks DateFrom
 * against DateTo.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class CharterSearchRequest
    {
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public bool IsAdvancePortPlanning { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public string PortName { get; set; }
    }
}
