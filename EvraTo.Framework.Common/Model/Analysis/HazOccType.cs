/*
 * Carries one RptType string as its only serializable member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class HazOccType
    {
        [DataMember]
        public string RptType { get; set; }
    }
}
