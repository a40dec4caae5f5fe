/*
 * Wraps a JSAJobDetail for saving, together with a RefetchAfterSave flag that this class only
 * carries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class SaveJSAJobDetailRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAJobDetail Request { get; set; }
    }
}
