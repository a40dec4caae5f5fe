/*
 * Pairs a report file parameter name with its IsSPParameter flag for serialization.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportFileParameters
    {
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public bool IsSPParameter { get; set; }
    }
}
