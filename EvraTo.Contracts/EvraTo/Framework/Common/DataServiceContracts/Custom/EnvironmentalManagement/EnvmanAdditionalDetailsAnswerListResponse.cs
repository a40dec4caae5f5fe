/*
 * Wraps a single EllId string as a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvmanAdditionalDetailsAnswerListResponse
    {
        [DataMember]
        public string EllId { get; set; }
    }
}
