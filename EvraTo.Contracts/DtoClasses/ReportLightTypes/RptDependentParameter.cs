/*
 * Holds a link record of string ids and a property name, with an IsDeleted flag that reads false
 * when a payload omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportLightTypes
{
    [DataContract]
    public class RptDependentParameter
    {
        [DataMember]
        public string DpdId { get; set; }
        [DataMember]
        public string ParameterId { get; set; }
        [DataMember]
        public string DependentOnId { get; set; }
        [DataMember]
        public string DependentOnProperty { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
