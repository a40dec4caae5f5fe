/*
 * Save payload that wraps one answer list entry in Request; RefetchAfterSave is false unless the
 * caller sets it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement
{
    [DataContract]
    public class SaveEnvmanAdditionalDetailsAnswerListLibraryRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public EnvmanAdditionalDetailsAnswerListLibraryResponse Request { get; set; }
    }
}
