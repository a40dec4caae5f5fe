/*
 * Shared constants for the HazOcc screens: captions for causes and closure states, relative
 * dashboard file paths, a mapping from key strings to ReportTypes, exposure figures, a list of
 * minor severity keys, message and parameter names, and data set names. Every member is const or
 * static readonly, so values are fixed once the type is first used and no instance state exists.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class ConstantValues
    {
        public const string DirectCause_SubstandardAct = "Substandard Acts";
        public const string DirectCause_SubstandardActDesc = "A Substandard Act contributed towards the event which involved:";

        public const string DirectCause_SubstandardCond = "Substandard Conditions";
        public const string DirectCause_SubstandardCondDesc = "A Substandard Condition contributed towards the event which involved:";

        public const string RootCause_HumanFactor = "Human Factors";
        public const string RootCause_JobFactor = "Job Factors";
        public const string RootCause_MangFactor = "Management Failure";
        public const string Closure_AwaitingFltM = "This Report Is Awaiting final Sign-Off from Fleet Manager";
        public const string Closure_AwaitingHSEQ = "This Report Is Awaiting Sign-Off from HSEQ Manager";

        /// <summary>
        /// Verbatim strings, so the backslashes are literal; the leading .\ makes each path
        /// relative to the process's current directory rather than to the assembly location.
        /// </summary>
        public const string hazMain_Dashboard = @".\Dashboards\DashboardHazOcc.xml";
        public const string hazMain_DashboardSummary = @".\Dashboards\DashboardHazOccSummary.xml";
        public const string hazMain_DashboardAccidents = @".\Dashboards\DashboardHazOccAccident.xml";
        public const string hazMain_DashboardIncidents = @".\Dashboards\DashboardHazOccIncident.xml";
        public const string hazMain_DashboardObservations = @".\Dashboards\DashboardHazOccObs.xml";

        /// <summary>
        /// Built once at type initialization. Reading it with the indexer throws
        /// KeyNotFoundException for a key not listed here, so callers holding other keys need
        /// TryGetValue. Only the first two entries pass a fourth constructor argument.
        /// </summary>
        public static readonly Dictionary<string, ReportTypes> NewhazOccQuestMappings = new Dictionary<string, ReportTypes>
        {
            {"INCMAN003720", new ReportTypes("INCMAN000020","Unsafe Act", "", "INCMAN000088")},
            {"INCMAN003721", new ReportTypes("INCMAN000020","Unsafe Condition", "", "INCMAN000089")},
            {"INCMAN003722", new ReportTypes("INCMAN000024","Safe Act/Condition", "")},
            {"INCMAN003723", new ReportTypes("INCMAN000003", "Near Miss", "")},
            {"INCMAN003724", new ReportTypes("INCMAN000021", "Accident", "")},
            {"INCMAN003725", new ReportTypes("INCMAN000028", "Incident", "")}
        };

        /// <summary>
        /// Typed as byte, so the value must stay within 0–255; ExposureCalcHours is a uint because
        /// 1,000,000 fits in neither a byte nor a ushort.
        /// </summary>
        public const byte ExposureHours = 24;

        public const uint ExposureCalcHours = 1000000;

        public const byte ExposureCrewDefault = 20;

        /// <summary>
        /// Static readonly rather than const because the entries come from EnumsHelper.GetKeyValue
        /// calls, which run when the type is initialized.
        /// </summary>
        public static readonly string[] HazOccMinorSeverity =
        {
            EnumsHelper.GetKeyValue(HazOccReportSeverity.Good),
            EnumsHelper.GetKeyValue(HazOccReportSeverity.First_Aid)
        };

        public const string hazOccAttachmentUploaded = "HazOccAttachmentUploaded";

        public const string hazOccNewReport = "HazOccNewReport";

        /// <summary>
        /// Composite format string: string.Format(NewhazOccTitle, "Accident") gives "New Accident
        /// Report".
        /// </summary>
        public const string NewhazOccTitle = "New {0} Report";

        public const string HazOccReportId = "ReportId";

        public const string dsHzOccRpts = "HzOccRpts";
        public const string dsHzOccRptsAcc = "HzOccRptsAcc";
        public const string dsHzOccRptsInc = "HzOccRptsInc";
        public const string dsHzOccRptsObs = "HzOccRptsObs";
        public const string dsHzOccTypes = "HzOccTypes";
        public const string dsHzOccIncCls = "HzOccIncCls";
        public const string dsHzOccIncPoll = "HzOccIncPoll";
        public const string dsHzOccCause = "HzOccCause";
        public const string dsHzOccQuest = "HzOccQuest";
    }
}
