/*
 * Search filter made of ApplicationId, a list of application identifier strings, and one
 * VersionNumber string. The list may be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request
{
    [DataContract]
    public class VesselVersionSearchRequest
    {
        [DataMember]
        public List<string> ApplicationId { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
    }
}
