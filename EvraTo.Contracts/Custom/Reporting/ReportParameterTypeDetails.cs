/*
 * Describes a report parameter type by identifier, description, parameter type string, base-type
 * flag and an optional SPIndex.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportParameterTypeDetails
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsBaseType { get; set; }
        /// <summary>
        /// Null here is distinct from 0.
        /// </summary>
        [DataMember]
        public int? SPIndex { get; set; }
        [DataMember]
        public string ParameterType { get; set; }
    }
}
