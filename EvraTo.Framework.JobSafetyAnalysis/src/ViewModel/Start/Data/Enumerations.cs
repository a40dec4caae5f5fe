/*
 * Defines the enumerations for the job safety analysis start view. Most members carry an
 * EnumValueData attribute that pairs a display name with a string key value; TrackerStatus has no
 * attributes.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public static class Enumerations
    {
        public enum Criticality
        {
            /// <summary>
            /// All uses key "-1", which sits outside the "1" and "0" keys used by Yes and No.
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,

            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,

            [EnumValueData(Name = "No", KeyValue = "0")]
            No
        }

        public enum JobSafetyAnalysisStatus
        {
            /// <summary>
            /// Keys are two-letter codes. Approved is displayed as "Approval To Proceed", so its
            /// display name differs from the member name.
            /// </summary>
            [EnumValueData(Name = "Cancelled", KeyValue = "ZZ")]
            Cancelled,

            [EnumValueData(Name = "Planned", KeyValue = "PL")]
            Planned,

            [EnumValueData(Name = "Close", KeyValue = "CL")]
            Close,

            [EnumValueData(Name = "Approval To Proceed", KeyValue = "AP")]
            Approved
        }

        public enum JsaSummaryDetailsSection
        {
            [EnumValueData(Name = "JSA Details", KeyValue = "001")]
            JSADetails,

            [EnumValueData(Name = "Permit & Links", KeyValue = "002")]
            PermitAndLinks,

            /// <summary>
            /// The CrewList member is displayed as "Toolbox Talk". Section keys are zero-padded
            /// strings, "001" to "006", following declaration order.
            /// </summary>
            [EnumValueData(Name = "Toolbox Talk", KeyValue = "003")]
            CrewList,

            [EnumValueData(Name = "Tasks Breakdown", KeyValue = "004")]
            TasksBreakdown,

            [EnumValueData(Name = "Risk Assessment", KeyValue = "005")]
            RiskAssessment,

            [EnumValueData(Name = "Attachments", KeyValue = "006")]
            Attachments
        }

        public enum TaskBreakdownStatus
        {
            /// <summary>
            /// Each KeyValue here equals its Name, so the key and the display text are the same
            /// string.
            /// </summary>
            [EnumValueData(Name = "All Tasks", KeyValue = "All Tasks")]
            All,

            [EnumValueData(Name = "Open", KeyValue = "Open")]
            Open,

            [EnumValueData(Name = "Completed", KeyValue = "Completed")]
            Completed
        }

        /// <summary>
        /// With no EnumValueData attributes, these members have only their names and default
        /// values, 0 for NotStarted through 6 for TBD.
        /// </summary>
        public enum TrackerStatus
        {
            NotStarted,
            InProgress,
            Complete,
            Rejected,
            Reopened,
            Cancelled,
            TBD
        }
    }
}
