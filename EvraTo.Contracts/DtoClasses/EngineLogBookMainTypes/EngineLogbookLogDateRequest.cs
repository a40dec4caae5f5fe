/*
 * Requests a logbook by VesselId and date. EngineLogbookDate is a non-nullable DateTime, so an
 * unset request sends DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes
{
    [DataContract]
    public class EngineLogbookLogDateRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime EngineLogbookDate { get; set; }
        [DataMember]
        public string EngineLogbookId { get; set; }
    }
}
