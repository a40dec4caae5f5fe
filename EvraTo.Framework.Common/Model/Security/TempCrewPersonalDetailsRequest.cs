/*
 * Requests personal details for several temporary crew members at once through a list of ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class TempCrewPersonalDetailsRequest
    {
        [DataMember]
        public List<string> TempCrewIDs { get; set; }
    }
}
