/*
 * Request contract for vessel details, filtered by vessel name, a list of vessel ids and a list of
 * status ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer
{
    [DataContract]
    public class VesselDetailsRequest
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
    }
}
