/*
 * Links a report parameter to another through DependentOnId and DependentOnProperty, with its own
 * DpdId and an IsDeleted flag. VesselReportParameter holds a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class VesselRptDependentParameter
    {
        [DataMember]
        public string DependentOnId { get; set; }
        [DataMember]
        public string DependentOnProperty { get; set; }
        [DataMember]
        public string DpdId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ParameterId { get; set; }
    }
}
