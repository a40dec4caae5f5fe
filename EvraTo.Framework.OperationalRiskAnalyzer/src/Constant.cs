/*
 * Holds the module's shared string constants: a display title, keys that name individual risk
 * criteria, filter and category labels, vessel-type labels, a PDF file name and a view-model type
 * name. Because nearly all are const, their values are copied into the calling code at compile
 * time, so changing one means rebuilding every assembly that uses it.
 */
namespace EvraTo.Framework.OperationalRiskAnalyzer
{
    public static class Constant
    {
        /// <summary>
        /// This module's title
        /// </summary>
        public const string OperationalRiskAnalyzerTitle = "Operational Risk Analyzer";

        /// <summary>
        /// Each key from here down to LastInternalISMFinding equals its own identifier spelled out,
        /// so renaming a constant does not change its value unless the string is edited as well.
        /// </summary>
        public const string PscDeficienciesLastInspection = "PscDeficienciesLastInspection";

        public const string LastVesselInspectionReportInMonths = "LastVesselInspectionReportInMonths";

        public const string LastVesselInspectionReportFindings = "LastVesselInspectionReportFindings";

        public const string LastVesselInspectionReportInMonthsOMV = "LastVesselInspectionReportInMonthsOMV";

        public const string LastVesselInspectionReportFindingsOMV = "LastVesselInspectionReportFindingsOMV";

        public const string LastSafetySelfAssessmentDeficiencies = "LastSafetySelfAssessmentDeficiencies";

        public const string LastEnvironmentalComplianceInspectionInMonths = "LastEnvironmentalComplianceInspectionInMonths";

        public const string PscDetentionLastYear = "PscDetentionLastYear";

        public const string LastOnboardTrainingVisit = "LastOnboardTrainingVisit";

        public const string CriticalPmsOverdue = "CriticalPmsOverdue";

        public const string OMVFindings = "OMVFindings";

        public const string LastOilMajorVetting = "LastOilMajorVetting";

        public const string LastOilMajorVettingFinding = "LastOilMajorVettingFinding";

        public const string PreviousOilMajorVettingFinding = "PreviousOilMajorVettingFinding";

        public const string ConditionOfClassMonth = "ConditionOfClassMonth";

        public const string LastPSCOverdueOMV = "LastPSCOverdueOMV";

        public const string LastExternalISMFinding = "LastExternalISMFinding";

        public const string LastInternalISMFinding = "LastInternalISMFinding";

        /// <summary>
        /// A complete URL with its whole query string kept as one literal, so any change has to be
        /// made to the full string.
        /// </summary>
        public const string NavigateURI = "https://www.google.com/url?q=http://www.tokyo-mou.org/&sa=D&source=hangouts&ust=1579765358115000&usg=AFQjCNE4N5jH25GnrHXBhjtjiWBzJbPXug";
        public const string OperationalRiskAnalyzerFileName = "OperationalRiskAnalyzer.pdf";

        /// <summary>
        /// These are display labels with spaces, unlike the identifier-style keys above.
        /// </summary>
        public const string AllItems = "All";
        public const string AllHighRiskItems = "All High Risk";

        public const string HighRiskPSC = "High Risk PSC";
        public const string OMVNoGo = "OMV No Go";
        public const string OMVHighRisk = "High Risk OMV";

        public const string WetVesselType = "Wet";
        public const string DryVesselType = "Dry";

        public const string HighRiskPort = "High Risk Port";
        public const string CertificateIssue = "Certificate Issue";
        public const string ClientUnderfunding = "Client Underfunding";
        /// <summary>
        /// Holds a class name rather than a display label.
        /// </summary>
        public const string FindingsTab = "FindingsTabViewModel";
        /// <summary>
        /// These two follow the same key pattern as the criteria keys above.
        /// </summary>
        public const string LastCompanyVisit = "LastCompanyVisit";
        public const string LastCompanyVisitFinding = "LastCompanyVisitFinding";
        /// <summary>
        /// Unlike the rest this is a static field rather than a const, so it is read at run time
        /// and can be reassigned.
        /// </summary>
        public static string ResponsibilitiesMenuItem = "Responsibilities";
    }
}
