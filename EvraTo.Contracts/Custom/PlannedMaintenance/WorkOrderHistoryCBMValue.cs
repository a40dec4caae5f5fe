/*
 * Carries one measured parameter reading with its unit and optional lower and upper limits. All
 * three numbers are nullable decimals, and the type does not compare the reading against the
 * limits.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryCBMValue
    {
        [DataMember]
        public decimal? PhcValue { get; set; }
        [DataMember]
        public string CtvId { get; set; }
        [DataMember]
        public decimal? MaximumValue { get; set; }
        [DataMember]
        public decimal? MinimumValue { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string PhcUnit { get; set; }
        [DataMember]
        public string PhcId { get; set; }
        [DataMember]
        public bool PhcDeleted { get; set; }
    }
}
