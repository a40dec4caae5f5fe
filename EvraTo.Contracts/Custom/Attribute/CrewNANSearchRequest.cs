/*
 * Holds ids typed as object, so the list can mix value types and each element keeps its runtime
 * type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Attribute
{
    [DataContract]
    public class CrewNANSearchRequest
    {
        [DataMember]
        public List<object> AssignmentNotificationIds { get; set; }
    }
}
