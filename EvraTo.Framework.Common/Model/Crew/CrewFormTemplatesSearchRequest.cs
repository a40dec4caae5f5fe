/*
 * Search request for form templates by CftId and a list of type ids; IsActive is a plain bool, so
 * it is false unless set and cannot be left unspecified.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewFormTemplatesSearchRequest
    {
        [DataMember]
        public string CftId { get; set; }
        [DataMember]
        public List<string> TypeIds { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
