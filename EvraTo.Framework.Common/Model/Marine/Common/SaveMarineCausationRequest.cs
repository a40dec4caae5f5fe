/*
 * Saves a batch of causation entries for one source on a vessel, keyed by source id, vessel id and
 * source type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class SaveMarineCausationRequest
    {
        [DataMember]
        public List<MarineCausationDetail> CausationDetails { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        /// <summary>
        /// Plain bool, so the flag is false whenever the caller does not set it.
        /// </summary>
        [DataMember]
        public bool IsCaptureLogs { get; set; }
    }
}
