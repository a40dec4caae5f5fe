/*
 * Collects the fixed values the job safety analysis module shares: dialog titles and button labels
 * shown to users, identifier strings such as view, view-model and geometry names, short risk-level
 * codes, a pack URI folder for hazard images, text characters for building scenario lists, and
 * keys for additional parameters. ModuleInit reads ModuleName both as the module's name and as the
 * key of every view it registers. Members declared const are copied into calling code when it is
 * compiled, while the static string fields are read at run time.
 */
using System;

namespace EvraTo.Framework.JobSafetyAnalysis
{
    public static class Constant
    {
        /// <summary>
        /// Every RegisterView call in ModuleInit passes this value, so changing it moves the module
        /// and all of its views under a different key.
        /// </summary>
        public static string ModuleName = "JobSafetyAnalysis";
        public static string CreateJSATitle = "Create JSA";

        public static string EditJSATitle = "Edit JSA";

        public static string CopyJSATitle = "Copy JSA";

        public static string AllTypes = "All Types";

        public static string OtherID = "Other";

        /// <summary>
        /// Dialog title with a {0} placeholder for what is added, e.g. "Add Crew Members".
        /// </summary>
        public const string TITLE_ADD = "Add {0}";

        public const string CREW_MEMBERS = "Crew Members";

        public const string TITLE_ALREADY_ADDED_CREWMEMBERS = "Already Added Crew Members";

        public const string JSAMappedToken = "JSAMappedToken";

        public const string RefreshHeaderStatistics = "RefreshHeaderStatistics";

        public const string UpdateSideFilterItem = "UpdateSideFilterItem";

        public const string SelectionChanged = "SelectionChanged";

        public const string RemoveCrewSelection = "RemoveCrewSelection";

        public const string SelectedCrewMembers = "SelectedCrewMembers";

        public const string AlreadySelectedCrewMembers = "AlreadySelectedCrewMembers";

        /// <summary>
        /// Risk levels are stored as abbreviations; "V.L" and "V.H" both start with "V", so
        /// matching must compare whole strings rather than leading characters.
        /// </summary>
        public const string VeryLow = "V.L";

        public const string Low = "L";

        public const string Medium = "M";

        public const string Significant = "S";

        public const string VeryHigh = "V.H";

        public const string High = "H";

        /// <summary>
        /// Likelihood, Severity and ResultantRiskFactor are digit strings rather than numbers, so
        /// comparisons against them are string comparisons.
        /// </summary>
        public const string Likelihood = "3";

        public const string Severity = "4";

        public const string ResultantRiskFactor = "5";

        public const string DeActivateLabel = "De-Activate";

        public const string ReActivateLabel = "Re-Activate";

        public const string DeactivateRiskAssessmentGeometry = "DeactivateRiskAssessmentGeometry";

        public const string OverdueRiskAssesmentGeometry = "OverdueRiskAssesmentGeometry";

        /// <summary>
        /// The value drops the "Re" of the field name, so anything matched against this constant
        /// sees "ActivateRiskAssessmentGeometry".
        /// </summary>
        public const string ReActivateRiskAssessmentGeometry = "ActivateRiskAssessmentGeometry";

        public const string AddEditHazard = "AddEditHazard";

        public const string AddFCM = "AddFCM";

        public const string SaveRiskAssesssmentPopup = "SaveRiskAssesssmentPopup";

        public const string BrowseMapRiskAssessmentView = "BrowseMapRiskAssessmentView";

        public static string JobType = "Job Type";

        public static string SystemArea = "System Area";

        public const string CreateJobView = "CreateJobView";

        public const string SaveButtonLabel = "Save";

        public const string AddButtonLabel = "Add";

        public const string RefreshHazardList = "RefreshHazardList";

        public const string JobSafetyAnalysisBrowsePopup = "JobSafetyAnalysisBrowsePopup";

        public const string AddHazardTitle = "Add Hazard";

        public const string EditHazardTitle = "Edit Hazard";

        public const string ComponentMapped = "ComponentMapped";

        public const string RiskAssessmentMapped = "RiskAssessmentMapped";

        /// <summary>
        /// The value is singular ("RiskAssessmentTabChanged") although the field name is plural;
        /// only the value is compared at run time.
        /// </summary>
        public const string RiskAssessmentsTabChanged = "RiskAssessmentTabChanged";

        public const string HazardAdded = "HazardAdded";

        public const string FCMAdded = "FCMAdded";

        public const string AttachmentAdded = "AttachmentAdded";

        public const string AdditionalJobHazards = "Additional Job Hazards";

        public const string Status = "Status";

        public const string CrewSelected = "Crew Selected";

        public const string HazardEdited = "HazardEdited";

        public const string AddDocument = "AddDocument";

        public const int OffApprovalFinalCount = 5;

        public const string RANotAdequate = "RANotAdequate";

        public const string RefreshDetails = "RefreshDetails";

        public const string RefreshJob = "RefreshJob";

        /// <summary>
        /// These two hold what read as view-model class names as plain strings, so renaming such a
        /// class does not update them.
        /// </summary>
        public const string RiskAssessmentTab = "JobSafetyAnalysisRiskAssessmentTabViewModel";

        public const string JSASummaryTab = "JSASummaryTabViewModel";

        public static string CloseSystemArea = " Close System Area";

        public const string CompleteStatus = "Complete";

        public const string CancelledStatus = "Cancel";

        public const string JobApproved = "JobApproved";

        public const string RefreshLandingPage = "RefreshLandingPage";

        /// <summary>
        /// The pack URI ends with a slash, so an image file name is appended directly, e.g.
        /// LocalPathOfHazardImages + "name.png" yields a full resource path inside this assembly.
        /// </summary>
        public const string LocalPathOfHazardImages = "pack://application:,,,/EvraTo.Framework.JobSafetyAnalysis;component/View/Start/Images/blueIcons/";

        // Constants for JSA Possible Scenarios
        public const string FilledCircleChar = "● ";
        /// <summary>
        /// A bare line feed, not Environment.NewLine, so text built with it uses "\n" even on
        /// Windows.
        /// </summary>
        public const string NewLineChar = "\n";
        public const string TabChar = "\t";

        //AdditionalParametrs constants
        public const string JobId = "JobId";

        /// <summary>
        /// Together with JobId, IsOverdueForClosure and StatusIdList, these strings serve as
        /// parameter keys; the receiving side must use the same spelling.
        /// </summary>
        public const string VesselId = "VesselId";

        public const string IsOverdueForClosure = "IsOverdueForClosure";

        public const string StatusIdList = "StatusIdList";

        public const string AcknowledgeTitle = "Acknowledge Crew Details";

        public const string Alert = "Alert";

        public const string Responsibilities = "Responsibilities";

        public const string RiskReducedGeometry = "RiskReducedGeometry";

        /// <summary>
        /// Display text for the risk factor filter, alongside JobType and SystemArea.
        /// </summary>
        public const string RiskFactorFilter = "Risk Factor";
    }
}
