/*
 * Carries inspection and audit figures for thirteen categories, from CDI, COC and CargoAudits
 * through Other and Total. Each category has nullable Due, OpenFindings, Overdue, OverdueFindings
 * and Recent counts, and every category except CDI also has NeverDone; CDI has
 * CDIOverdueNeverDone. Eleven string labels come with these counts. The members are declared in
 * two blocks, and the Recent counts and some NeverDone counts sit in the second block, so the
 * members of one category must be gathered by name, not by position.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class InspectionDashboardDetails
    {
        /// <summary>
        /// Other and Total have no label. Several label names differ from the count prefixes
        /// closest to them: CoCLabel against COC, EnvComplianceLabel against
        /// EnvironmentalCompliance, PortStateCallLabel against PortStateControl, CyberSecurityLabel
        /// against CyberSecurityAudit, and OilMajorvettingLabel, with a lower-case v, against
        /// OilMajorVetting. Code that pairs labels with counts by string must spell out this
        /// mapping.
        /// </summary>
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
        /// <summary>
        /// Every count is int?, so null marks a figure that was not supplied and stays distinct
        /// from 0. Lifted addition carries null through: CDIDue 3 plus COCDue null gives null. A
        /// sum that should skip such gaps needs GetValueOrDefault(), which here gives 3.
        /// </summary>
        [DataMember]
        public int? CDIDue { get; set; }
        [DataMember]
        public int? CDIOpenFindings { get; set; }
        [DataMember]
        public int? CDIOverdue { get; set; }
        [DataMember]
        public int? CDIOverdueFindings { get; set; }
        [DataMember]
        public int? COCDue { get; set; }
        /// <summary>
        /// COC is the first category in this block with a NeverDone member. CDI has no
        /// CDINeverDone, only CDIOverdueNeverDone in the second block.
        /// </summary>
        [DataMember]
        public int? COCNeverDone { get; set; }
        [DataMember]
        public int? COCOpenFindings { get; set; }
        [DataMember]
        public int? COCOverdue { get; set; }
        [DataMember]
        public int? COCOverdueFindings { get; set; }
        [DataMember]
        public int? CargoAuditsDue { get; set; }
        [DataMember]
        public int? CargoAuditsNeverDone { get; set; }
        [DataMember]
        public int? CargoAuditsOpenFindings { get; set; }
        [DataMember]
        public int? CargoAuditsOverdue { get; set; }
        [DataMember]
        public int? CargoAuditsOverdueFindings { get; set; }
        [DataMember]
        public int? CyberSecurityAuditDue { get; set; }
        [DataMember]
        public int? CyberSecurityAuditNeverDone { get; set; }
        [DataMember]
        public int? CyberSecurityAuditOpenFindings { get; set; }
        [DataMember]
        public int? CyberSecurityAuditOverdue { get; set; }
        [DataMember]
        public int? CyberSecurityAuditOverdueFindings { get; set; }
        [DataMember]
        public int? EnvironmentalComplianceDue { get; set; }
        [DataMember]
        public int? EnvironmentalComplianceNeverDone { get; set; }
        [DataMember]
        public int? EnvironmentalComplianceOpenFindings { get; set; }
        [DataMember]
        public int? EnvironmentalComplianceOverdue { get; set; }
        [DataMember]
        public int? EnvironmentalComplianceOverdueFindings { get; set; }
        [DataMember]
        public int? ExternalAuditsDue { get; set; }
        [DataMember]
        public int? ExternalAuditsNeverDone { get; set; }
        [DataMember]
        public int? ExternalAuditsOpenFindings { get; set; }
        [DataMember]
        public int? ExternalAuditsOverdue { get; set; }
        [DataMember]
        public int? ExternalAuditsOverdueFindings { get; set; }
        /// <summary>
        /// Flag, OilMajorVetting and PortStateControl have no NeverDone member in this block.
        /// Theirs are declared further down, among the Recent counts.
        /// </summary>
        [DataMember]
        public int? FlagDue { get; set; }
        [DataMember]
        public int? FlagOpenFindings { get; set; }
        [DataMember]
        public int? FlagOverdue { get; set; }
        [DataMember]
        public int? FlagOverdueFindings { get; set; }
        [DataMember]
        public int? InternalAuditsDue { get; set; }
        [DataMember]
        public int? InternalAuditsNeverDone { get; set; }
        [DataMember]
        public int? InternalAuditsOpenFindings { get; set; }
        [DataMember]
        public int? InternalAuditsOverdue { get; set; }
        [DataMember]
        public int? InternalAuditsOverdueFindings { get; set; }
        [DataMember]
        public int? NavigationAuditDue { get; set; }
        [DataMember]
        public int? NavigationAuditNeverDone { get; set; }
        [DataMember]
        public int? NavigationAuditOpenFindings { get; set; }
        [DataMember]
        public int? NavigationAuditOverdue { get; set; }
        [DataMember]
        public int? NavigationAuditOverdueFindings { get; set; }
        [DataMember]
        public int? OilMajorVettingDue { get; set; }
        [DataMember]
        public int? OilMajorVettingOpenFindings { get; set; }
        [DataMember]
        public int? OilMajorVettingOverdue { get; set; }
        [DataMember]
        public int? OilMajorVettingOverdueFindings { get; set; }
        [DataMember]
        public int? OtherDue { get; set; }
        [DataMember]
        public int? OtherNeverDone { get; set; }
        [DataMember]
        public int? OtherOpenFindings { get; set; }
        [DataMember]
        public int? OtherOverdue { get; set; }
        [DataMember]
        public int? OtherOverdueFindings { get; set; }
        [DataMember]
        public int? PortStateControlDue { get; set; }
        [DataMember]
        public int? PortStateControlOpenFindings { get; set; }
        [DataMember]
        public int? PortStateControlOverdue { get; set; }
        [DataMember]
        public int? PortStateControlOverdueFindings { get; set; }
        /// <summary>
        /// The Total members are stored values like all the others. This class does not compute
        /// them from the categories, so nothing here keeps them equal to any sum.
        /// </summary>
        [DataMember]
        public int? TotalDue { get; set; }
        [DataMember]
        public int? TotalNeverDone { get; set; }
        [DataMember]
        public int? TotalOpenFindings { get; set; }
        [DataMember]
        public int? TotalOverdue { get; set; }
        [DataMember]
        public int? TotalOverdueFindings { get; set; }
        /// <summary>
        /// The second block starts here. It holds every category's Recent count,
        /// CDIOverdueNeverDone, the late NeverDone members and the external and internal audit
        /// labels. Under DataContractSerializer, members without an Order are written
        /// alphabetically, so this split does not change the serialized form.
        /// </summary>
        [DataMember]
        public int? CDIOverdueNeverDone { get; set; }
        [DataMember]
        public int? CDIRecent { get; set; }
        [DataMember]
        public int? EnvironmentalComplianceRecent { get; set; }
        /// <summary>
        /// ExternalAuditsLabel, InternalAuditsLabel and FlagLabel are the only labels that repeat
        /// their category's count prefix exactly.
        /// </summary>
        [DataMember]
        public string ExternalAuditsLabel { get; set; }
        [DataMember]
        public int? ExternalAuditsRecent { get; set; }
        [DataMember]
        public int? FlagNeverDone { get; set; }
        [DataMember]
        public int? FlagRecent { get; set; }
        [DataMember]
        public string InternalAuditsLabel { get; set; }
        [DataMember]
        public int? InternalAuditsRecent { get; set; }
        [DataMember]
        public int? NavigationAuditRecent { get; set; }
        [DataMember]
        public int? OilMajorVettingNeverDone { get; set; }
        [DataMember]
        public int? OilMajorVettingRecent { get; set; }
        [DataMember]
        public int? PortStateControlNeverDone { get; set; }
        [DataMember]
        public int? PortStateControlRecent { get; set; }
        [DataMember]
        public int? TotalRecent { get; set; }
        [DataMember]
        public int? COCRecent { get; set; }
        [DataMember]
        public int? CargoAuditsRecent { get; set; }
        [DataMember]
        public int? CyberSecurityAuditRecent { get; set; }
        /// <summary>
        /// OtherRecent completes the Other category, which has counts in both blocks but no label
        /// member.
        /// </summary>
        [DataMember]
        public int? OtherRecent { get; set; }
    }
}
