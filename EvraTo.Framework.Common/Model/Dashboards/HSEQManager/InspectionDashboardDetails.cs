using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class InspectionDashboardDetails
    {
        [DataMember]
        public string CDIInspectionLabel { get; set; }
        [DataMember]
        public string CargoAuditLabel { get; set; }
        [DataMember]
        public string CoCLabel { get; set; }
        [DataMember]
        public string CyberSecurityLabel { get; set; }
        [DataMember]
        public string EnvComplianceLabel { get; set; }
        [DataMember]
        public string FlagLabel { get; set; }
        [DataMember]
        public string NavigationLabel { get; set; }
        [DataMember]
        public string OilMajorvettingLabel { get; set; }
        [DataMember]
        public string PortStateCallLabel { get; set; }
        [DataMember]
        public decimal? CDIDue { get; set; }
        [DataMember]
        public decimal? CDIOpenFindings { get; set; }
        [DataMember]
        public decimal? CDIOverdue { get; set; }
        [DataMember]
        public decimal? CDIOverdueFindings { get; set; }
        [DataMember]
        public decimal? COCDue { get; set; }
        [DataMember]
        public decimal? COCNeverDone { get; set; }
        [DataMember]
        public decimal? COCOpenFindings { get; set; }
        [DataMember]
        public decimal? COCOverdue { get; set; }
        [DataMember]
        public decimal? COCOverdueFindings { get; set; }
        [DataMember]
        public decimal? CargoAuditsDue { get; set; }
        [DataMember]
        public decimal? CargoAuditsNeverDone { get; set; }
        [DataMember]
        public decimal? CargoAuditsOpenFindings { get; set; }
        [DataMember]
        public decimal? CargoAuditsOverdue { get; set; }
        [DataMember]
        public decimal? CargoAuditsOverdueFindings { get; set; }
        [DataMember]
        public decimal? CyberSecurityAuditDue { get; set; }
        [DataMember]
        public decimal? CyberSecurityAuditNeverDone { get; set; }
        [DataMember]
        public decimal? CyberSecurityAuditOpenFindings { get; set; }
        [DataMember]
        public decimal? CyberSecurityAuditOverdue { get; set; }
        [DataMember]
        public decimal? CyberSecurityAuditOverdueFindings { get; set; }
        [DataMember]
        public decimal? EnvironmentalComplianceDue { get; set; }
        [DataMember]
        public decimal? EnvironmentalComplianceNeverDone { get; set; }
        [DataMember]
        public decimal? EnvironmentalComplianceOpenFindings { get; set; }
        [DataMember]
        public decimal? EnvironmentalComplianceOverdue { get; set; }
        [DataMember]
        public decimal? EnvironmentalComplianceOverdueFindings { get; set; }
        [DataMember]
        public decimal? ExternalAuditsDue { get; set; }
        [DataMember]
        public decimal? ExternalAuditsNeverDone { get; set; }
        [DataMember]
        public decimal? ExternalAuditsOpenFindings { get; set; }
        [DataMember]
        public decimal? ExternalAuditsOverdue { get; set; }
        [DataMember]
        public decimal? ExternalAuditsOverdueFindings { get; set; }
        [DataMember]
        public decimal? FlagDue { get; set; }
        [DataMember]
        public decimal? FlagOpenFindings { get; set; }
        [DataMember]
        public decimal? FlagOverdue { get; set; }
        [DataMember]
        public decimal? FlagOverdueFindings { get; set; }
        [DataMember]
        public decimal? InternalAuditsDue { get; set; }
        [DataMember]
        public decimal? InternalAuditsNeverDone { get; set; }
        [DataMember]
        public decimal? InternalAuditsOpenFindings { get; set; }
        [DataMember]
        public decimal? InternalAuditsOverdue { get; set; }
        [DataMember]
        public decimal? InternalAuditsOverdueFindings { get; set; }
        [DataMember]
        public decimal? NavigationAuditDue { get; set; }
        [DataMember]
        public decimal? NavigationAuditNeverDone { get; set; }
        [DataMember]
        public decimal? NavigationAuditOpenFindings { get; set; }
        [DataMember]
        public decimal? NavigationAuditOverdue { get; set; }
        [DataMember]
        public decimal? NavigationAuditOverdueFindings { get; set; }
        [DataMember]
        public decimal? OilMajorVettingDue { get; set; }
        [DataMember]
        public decimal? OilMajorVettingOpenFindings { get; set; }
        [DataMember]
        public decimal? OilMajorVettingOverdue { get; set; }
        [DataMember]
        public decimal? OilMajorVettingOverdueFindings { get; set; }
        [DataMember]
        public decimal? OtherDue { get; set; }
        [DataMember]
        public decimal? OtherNeverDone { get; set; }
        [DataMember]
        public decimal? OtherOpenFindings { get; set; }
        [DataMember]
        public decimal? OtherOverdue { get; set; }
        [DataMember]
        public decimal? OtherOverdueFindings { get; set; }
        [DataMember]
        public decimal? PortStateControlDue { get; set; }
        [DataMember]
        public decimal? PortStateControlOpenFindings { get; set; }
        [DataMember]
        public decimal? PortStateControlOverdue { get; set; }
        [DataMember]
        public decimal? PortStateControlOverdueFindings { get; set; }
        [DataMember]
        public decimal? TotalDue { get; set; }
        [DataMember]
        public decimal? TotalNeverDone { get; set; }
        [DataMember]
        public decimal? TotalOpenFindings { get; set; }
        [DataMember]
        public decimal? TotalOverdue { get; set; }
        [DataMember]
        public decimal? TotalOverdueFindings { get; set; }
        [DataMember]
        public decimal? CDIOverdueNeverDone { get; set; }
        [DataMember]
        public decimal? CDIRecent { get; set; }
        [DataMember]
        public decimal? EnvironmentalComplianceRecent { get; set; }
        [DataMember]
        public string ExternalAuditsLabel { get; set; }
        [DataMember]
        public decimal? ExternalAuditsRecent { get; set; }
        [DataMember]
        public decimal? FlagNeverDone { get; set; }
        [DataMember]
        public decimal? FlagRecent { get; set; }
        [DataMember]
        public string InternalAuditsLabel { get; set; }
        [DataMember]
        public decimal? InternalAuditsRecent { get; set; }
        [DataMember]
        public decimal? NavigationAuditRecent { get; set; }
        [DataMember]
        public decimal? OilMajorVettingNeverDone { get; set; }
        [DataMember]
        public decimal? OilMajorVettingRecent { get; set; }
        [DataMember]
        public decimal? PortStateControlNeverDone { get; set; }
        [DataMember]
        public decimal? PortStateControlRecent { get; set; }
        [DataMember]
        public decimal? TotalRecent { get; set; }
        [DataMember]
        public decimal? COCRecent { get; set; }
        [DataMember]
        public decimal? CargoAuditsRecent { get; set; }
        [DataMember]
        public decimal? CyberSecurityAuditRecent { get; set; }
        [DataMember]
        public decimal? OtherRecent { get; set; }
    }
}
