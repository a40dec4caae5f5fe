/*
 * Wraps a single EnvironmentAttributeLookup enum value. As a plain enum it cannot be null and
 * defaults to its zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class GetELBEventHeaderDetailRequest
    {
        [DataMember]
        public EnvironmentAttributeLookup Attribute { get; set; }
    }
}
