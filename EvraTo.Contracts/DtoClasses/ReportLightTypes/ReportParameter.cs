using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportLightTypes
{
    [DataContract]
    public class ReportParameter
    {
        [DataMember]
        public List<object> ValueToSet { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string ControlName { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public string JsonParameters { get; set; }
        [DataMember]
        public string RrpId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string ValueSetMode { get; set; }
        [DataMember]
        public List<object> RptDependentParameters { get; set; }
        [DataMember]
        public string Hidden { get; set; }
        [DataMember]
        public string NavigationContextVariable { get; set; }
        [DataMember]
        public bool IsNullable { get; set; }
    }
}
