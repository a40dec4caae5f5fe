/*
 * Carries a CbtId and a PttId as plain strings; this type checks neither of them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetCbmTaskConditionValuesRequest
    {
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string PttId { get; set; }
    }
}
