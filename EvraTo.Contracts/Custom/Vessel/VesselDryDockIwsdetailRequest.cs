/*
 * Wraps a list of VesselDryDockIwsdetail items, a vessel id and a flag into one serializable
 * request body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselDryDockIwsdetailRequest
    {
        [DataMember]
        public List<VesselDryDockIwsdetail> dto { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// refetchAfterSave is a plain bool, so it is false whenever it is not sent.
        /// </summary>
        [DataMember]
        public bool refetchAfterSave { get; set; }
    }
}
