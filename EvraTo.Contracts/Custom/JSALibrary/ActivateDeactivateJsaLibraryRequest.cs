/*
 * Request that sets the active state of one job, given by its id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class ActivateDeactivateJsaLibraryRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
