/*
 * Describes one report parameter. It holds the name, title, control name, default value, display
 * order, hidden and nullable flags, input control type, navigation context variable, value set
 * mode, raw JSON parameters, and the parameters it depends on. Its nested types are all declared
 * in this namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class VesselReportParameter
    {
        [DataMember]
        public List<VesselRptDependentParameter> RptDependentParameters { get; set; }
        [DataMember]
        public string ControlName { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        /// <summary>
        /// Nullable, so a parameter without a display sequence is null rather than 0.
        /// </summary>
        [DataMember]
        public int? DisplaySequence { get; set; }
        [DataMember]
        public bool Hidden { get; set; }
        [DataMember]
        public VesselInputControlType InputControlType { get; set; }
        [DataMember]
        public bool IsNullable { get; set; }
        [DataMember]
        public bool IsParameterOfBaseType { get; set; }
        [DataMember]
        public string JsonParameters { get; set; }
        [DataMember]
        public VesselNavigationContextVariable NavigationContextVariable { get; set; }
        [DataMember]
        public string NcvId { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string RrpId { get; set; }
        [DataMember]
        public string RrtId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public VesselValueSetMode ValueSetMode { get; set; }
        /// <summary>
        /// Typed as List&lt;object&gt;, so each element's runtime type must be a known type for the
        /// serializer.
        /// </summary>
        [DataMember]
        public List<object> ValueToSet { get; set; }
    }
}
