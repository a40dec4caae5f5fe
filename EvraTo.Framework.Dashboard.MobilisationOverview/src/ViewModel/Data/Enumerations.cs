/*
 * Groups the dashboard's filter and option choices as nested enums, with an EnumValueData
 * attribute giving each member a Name and a KeyValue. The numbers are set explicitly and follow no
 * common scheme: some enums start at 0, some at 1, and one counts down. In most members Name and
 * KeyValue match, but they differ in CrewChangeYear and PoliciesEnum, so code that matches on one
 * string will not match on the other.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
    /// <summary>
    /// Enumerations for the application are defined here
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Values start at 1, so default(ComplianceStatusFilter), which is 0, is not a named
        /// member.
        /// </summary>
        public enum ComplianceStatusFilter
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            All = 1,
            [EnumValueData(Name = "Pre-Joining", KeyValue = "Pre-Joining")]
            PreJoining = 2,
            [EnumValueData(Name = "Onboard", KeyValue = "Onboard")]
            Onboard = 3,
        }
        /// <summary>
        /// Also starts at 1, so an unset field of this type holds 0 and matches none of the
        /// members.
        /// </summary>
        public enum ComplianceTypeFilter
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            All = 1,
            [EnumValueData(Name = "Partial Compliant", KeyValue = "Partial Compliant")]
            PartialCompliant = 2,
            [EnumValueData(Name = "Non Compliant", KeyValue = "Non Compliant")]
            NonCompliant = 3,
        }
        /// <summary>
        /// KeyValue drops the spaces found in Name, so a match on KeyValue needs "Last12Months",
        /// not "Last 12 Months".
        /// </summary>
        public enum CrewChangeYear
        {
            [EnumValueData(Name = "Last 12 Months", KeyValue = "Last12Months")]
            Last12Months = 0,
            [EnumValueData(Name = "Last 9 and Next 3 Months", KeyValue = "Last9AndNext3Months")]
            Last9AndNext3Months = 1
        }
        public enum CrewFunctions
        {
            [EnumValueData(Name = "Add", KeyValue = "Add")]
            Add = 0,
            [EnumValueData(Name = "Edit", KeyValue = "Edit")]
            Edit = 1,
            /// <summary>
            /// The member is called ClearScheduledContact, but both its Name and its KeyValue are
            /// just "Clear".
            /// </summary>
            [EnumValueData(Name = "Clear", KeyValue = "Clear")]
            ClearScheduledContact = 2,
        }
        /// <summary>
        /// Zero-based, so default(CrewStatusFilter) is AllCrew.
        /// </summary>
        public enum CrewStatusFilter
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            AllCrew = 0,
            [EnumValueData(Name = "Onboard", KeyValue = "Onboard")]
            CrewOnboard = 1,
            [EnumValueData(Name = "Reliever", KeyValue = "Reliever")]
            CrewReliever = 2,
            [EnumValueData(Name = "Core Cert. Check", KeyValue = "Core Cert. Check")]
            CoreCertCheck = 3,
        }
        /// <summary>
        /// The numbers run downward (All=2, Mandatory=1, Recommended=0), so sorting by value gives
        /// the reverse of the declared order.
        /// </summary>
        public enum RequirementStatusFilter
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            All = 2,
            [EnumValueData(Name = "Mandatory", KeyValue = "Mandatory")]
            Mandatory = 1,
            [EnumValueData(Name = "Recommended", KeyValue = "Recommended")]
            Recommended = 0

        }

        public enum PoliciesEnum
        {
            /// <summary>
            /// Each KeyValue is one more than its numeric value. For example, PoliciesOverDue is 1
            /// but has KeyValue "2".
            /// </summary>
            [EnumValueData(Name = "Missing Policies", KeyValue = "1")]
            MissingPolices = 0,
            [EnumValueData(Name = "Overdue Policies", KeyValue = "2")]
            PoliciesOverDue = 1,
            [EnumValueData(Name = "Policy Not Sent Nor Overdue", KeyValue = "3")]
            PolicyNotSentNorOverdue = 2
        }
        
        /// <summary>
        /// Zero-based, so default(MobilisationViewCategories) is Operations.
        /// </summary>
        public enum MobilisationViewCategories
        {
            [EnumValueData(Name = "Operations", KeyValue = "Operations")]
            Operations = 0,
            [EnumValueData(Name = "Compliance", KeyValue = "Compliance")]
            Compliance = 1,
            [EnumValueData(Name = "Statistics", KeyValue = "Statistics")]
            Statistics = 2
        }
    }
}
