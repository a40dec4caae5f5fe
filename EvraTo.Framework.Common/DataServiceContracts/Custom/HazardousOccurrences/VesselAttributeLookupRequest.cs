/*
 * Despite its singular name, LookupCode holds a list of code strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class VesselAttributeLookupRequest
    {
        [DataMember]
        public List<string> LookupCode { get; set; }
    }
}
