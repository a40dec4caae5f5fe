/*
 * Filters the user-defined list library by a source id and a nullable active flag that a request
 * can leave unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class UserDefinedListLibraryRequest
    {
        [DataMember]
        public bool? GetActiveList { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
    }
}
