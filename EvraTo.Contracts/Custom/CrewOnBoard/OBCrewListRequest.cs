/*
 * A serializable crew list query with an optional date range, a vessel id and a bool switch that
 * reads false if it is not sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewListRequest
    {
        /// <summary>
        /// Both dates are nullable, so either end of the range can be left open.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsCrewStructureApplicable { get; set; }
    }
}
