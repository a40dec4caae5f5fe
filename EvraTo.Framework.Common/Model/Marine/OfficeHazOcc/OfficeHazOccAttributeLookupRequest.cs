/*
 * Asks for lookup entries by a list of LookupCodes; a list that is not set stays null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccAttributeLookupRequest
    {
        [DataMember]
        public List<string> LookupCodes { get; set; }
    }
}
