/*
 * Request contract with a single IsDeleted flag, which stays false when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement
{
    [DataContract]
    public class EnvmanAdditionalDetailsAnswerListLibraryRequest
    {
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
