/*
 * Describes one report parameter as a data contract: its names, default and set values, display
 * order, flags, three nested contracts (ValueSetMode, InputControlType, NavigationContextVariable)
 * and a list of RptDependentParameter entries. Every property is a [DataMember], so the whole
 * graph serializes together, and the lists and nested objects stay null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportLightTypes
{
    [DataContract]
    public class ReportParameter
    {
        /// <summary>
        /// Elements are typed object, so types beyond the serializer's built-in primitives must be
        /// registered as known types before they can round-trip.
        /// </summary>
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
        public string RrtId { get; set; }
        [DataMember]
        public string NcvId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public int? DisplaySequence { get; set; }
        [DataMember]
        public bool IsParameterOfBaseType { get; set; }
        [DataMember]
        public ValueSetMode ValueSetMode { get; set; }
        [DataMember]
        public InputControlType InputControlType { get; set; }
        [DataMember]
        public List<RptDependentParameter> RptDependentParameters { get; set; }
        [DataMember]
        public bool Hidden { get; set; }
        [DataMember]
        public NavigationContextVariable NavigationContextVariable { get; set; }
        [DataMember]
        public bool IsNullable { get; set; }
    }
}
