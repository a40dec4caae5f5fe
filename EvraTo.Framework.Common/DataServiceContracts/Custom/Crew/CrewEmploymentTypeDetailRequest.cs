/*
 * A serializable request listing the crew ids whose employment type details are wanted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewEmploymentTypeDetailRequest
    {
        [DataMember]
        public List<string> CrewIds { get; set; }
    }
}
