/*
 * Lists the VlkIds strings to look up; the list may be null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesAttributeLookupDetailRequest
    {
        [DataMember]
        public List<string> VlkIds { get; set; }
    }
}
