/*
 * Carries a job's header as serializable strings: its id and name, the job type id, short code and
 * name, a CbtId and a sub type name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Job
{
    [DataContract]
    public class JobHeaderDetail
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeName { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string JobSubTypeName { get; set; }
    }
}
