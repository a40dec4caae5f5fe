/*
 * Asks for attribute groups by id, with flags for active-only results and dropdown mode.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class AttributeGroupRequest
    {
        [DataMember]
        public string AttributeGroupId { get; set; }
        [DataMember]
        public bool IsFetchActive { get; set; }
        [DataMember]
        public bool IsdropdownMode { get; set; }
    }
}
