/*
 * Serializable query naming a vessel, identifier and menu type over a date range whose FromDate
 * and ToDate are non-nullable and default to DateTime.MinValue if omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazOccPendingActionRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
