/*
 * Carries a tab id and a vessel id as two strings in a data contract, with no checks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    [DataContract]
    public class GetELBVesselParameterRequest
    {
        [DataMember]
        public string TabId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
