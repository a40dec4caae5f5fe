/*
 * Records one import log entry: vessel ids and name, nullable inspection and update dates, a
 * document key, an updater id and a nested Inspection.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class SireImportLogLight
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? InspectionDate { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string DocumentKey { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// The Inspection type declares no data members, so only whether this is null or present
        /// crosses the wire.
        /// </summary>
        [DataMember]
        public SireImportLogLightTypes.Inspection Inspection { get; set; }
        [DataMember]
        public string UpdatedById { get; set; }
    }
}
