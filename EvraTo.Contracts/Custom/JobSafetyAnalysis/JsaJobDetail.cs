using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JsaJobDetail
    {
        [DataMember]
        public string Status { get; set; }
    }
}
