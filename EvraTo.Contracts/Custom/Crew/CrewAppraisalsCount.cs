/*
 * Serializable single count, NotSubmitted, which is zero when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAppraisalsCount
    {
        [DataMember]
        public int NotSubmitted { get; set; }
    }
}
