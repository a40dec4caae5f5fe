/*
 * Declares the named value sets used by the gross payroll view model. Most members carry an
 * EnumValueData attribute that pairs a Name string with a KeyValue string. Most enums are nested
 * in Enumerations and are referred to as Enumerations.X, while the last three are declared
 * directly in the namespace after the class closes. Underlying integers follow declaration order
 * from zero except where a value is set explicitly, so reordering or inserting members changes the
 * numbers that any cast or stored value depends on.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Serves only as a container: the public parameterless constructor does nothing and the class
    /// holds no fields, so callers use only the nested enum types.
    /// </summary>
    public class Enumerations
    {
        public Enumerations()
        {
        }
        public enum ClientSetupStatus
        {
            [EnumValueData(Name = "Active", KeyValue = "Active")]
            Active,
            [EnumValueData(Name = "Inactive", KeyValue = "Inactive")]
            Inactive
        }

        public enum PayCenterStatus
        {
            [EnumValueData(Name = "Active", KeyValue = "Active")]
            Active,
            [EnumValueData(Name = "Inactive", KeyValue = "Inactive")]
            Inactive
        }

        /// <summary>
        /// The single member's KeyValue is an opaque identifier string, not derived from its Name,
        /// so any comparison against the key must use that string exactly.
        /// </summary>
        public enum PayCenterType
        {
            [EnumValueData(Name = "Manila - POMI", KeyValue = "GLAS00000002")]
            ManilaPOMI
        }

        public enum PayCentreCode
        {
            [EnumValueData(Name = "Ship Man Office", KeyValue = "SMO")]
            ShipManOffice
        }

        /// <summary>
        /// Name is upper-case text with spaces while KeyValue is the joined form, e.g. Name "FUND
        /// REQUEST" against KeyValue "FundRequest", so the two properties are not interchangeable.
        /// </summary>
        public enum AllotmentTab
        {
            [EnumValueData(Name = "DIRECT PAYMENT", KeyValue = "DirectPayment")]
            DirectPayment,
            [EnumValueData(Name = "FUND REQUEST", KeyValue = "FundRequest")]
            FundRequest,
            [EnumValueData(Name = "BANK FILE", KeyValue = "BankFile")]
            BankFile
        }

        public enum AdjustmentType
        {
            [EnumValueData(Name = "Deduction", KeyValue = "Deduction")]
            Deduction
        }

        public enum BankFileStatusFilter
        {
            /// <summary>
            /// Name and KeyValue hold the same text for each member, and that text differs from the
            /// member name, e.g. Pending maps to "Generation Pending".
            /// </summary>
            [EnumValueData(Name = "All Crew", KeyValue = "All Crew")]
            AllCrew,
            [EnumValueData(Name = "Generation Pending", KeyValue = "Generation Pending")]
            Pending,
            [EnumValueData(Name = "Generated Succefully", KeyValue = "Generated Succefully")]
            Successfull,
            [EnumValueData(Name = "Generation Failed", KeyValue = "Generation Failed")]
            Failed
        }

        /// <summary>
        /// Here the spacing runs the other way round from the other enums: for AwaitingValidation
        /// the Name has no space and the KeyValue is "Awaiting Validation".
        /// </summary>
        public enum PayrollValidationType
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            All,
            [EnumValueData(Name = "AwaitingValidation", KeyValue = "Awaiting Validation")]
            AwaitingValidation,
            [EnumValueData(Name = "Validated", KeyValue = "Validated")]
            Validated
        }

        public enum CustomTrackerStatus
        {
            [EnumValueData(Name = " NotStarted", KeyValue = " NotStarted")]
            NotStarted,
            [EnumValueData(Name = " InProgress", KeyValue = " InProgress")]
            InProgress,
            [EnumValueData(Name = " Complete", KeyValue = " Complete")]
            Complete,
            [EnumValueData(Name = " Error", KeyValue = " Error")]
            Error
        }

        /// <summary>
        /// KeyValue numbers run 1 to 8 in declaration order while the underlying integers run 0 to
        /// 7, so each key is the integer plus one; for example PayrollInProgress has value 2 and
        /// KeyValue "3".
        /// </summary>
        public enum DashboardStatusTracker
        {
            [EnumValueData(Name = "Onboard TXs Pending from Vessel", KeyValue = "1")]
            OnboardTreansacrionPending,
            [EnumValueData(Name = "Vessels Awaiting Review in Office", KeyValue = "2")]
            AwaitingReview,
            [EnumValueData(Name = "Payroll Processing In Progress Vessels", KeyValue = "3")]
            PayrollInProgress,
            [EnumValueData(Name = "Partial Processed And Need To Rerun", KeyValue = "4")]
            PartialProcessed,
            [EnumValueData(Name = "Payroll Processed And Ready To Generate Portage", KeyValue = "5")]
            PayrollProcessed,
            [EnumValueData(Name = "Ready To Close Pay Period", KeyValue = "6")]
            PayrollClosure,
            [EnumValueData(Name = "Ready To Generate Payslip", KeyValue = "7")]
            GeneratePayslip,
            [EnumValueData(Name = "Payslip Generated", KeyValue = "8")]
            PayslipGenerated
        }

        public enum OffSignersTracker
        {
            [EnumValueData(Name = "Paid", KeyValue = "0")]
            Paid,
            [EnumValueData(Name = "Outstanding", KeyValue = "0")]
            Outstanding,
            [EnumValueData(Name = "Today", KeyValue = "0")]
            Today,
            [EnumValueData(Name = "Future", KeyValue = "0")]
            Future
        }

        public enum DirectPaymentStageFilter
        {
            [EnumValueData(Name = "All Crew", KeyValue = "All Crew")]
            AllCrew,
            [EnumValueData(Name = "Invoice Pending", KeyValue = "Invoice Pending")]
            InvoicePending,
            [EnumValueData(Name = "Invoice Created", KeyValue = "Invoice Created")]
            InvoiceCreated,
            [EnumValueData(Name = "Invoice Paid", KeyValue = "Invoice Paid")]
            InvoicePaid
        }

        public enum PaymentViaPurchaseCenterStageFilter
        {
            [EnumValueData(Name = "All Crew", KeyValue = "All Crew")]
            AllCrew,
            [EnumValueData(Name = "Pending Stage", KeyValue = "Pending Stage")]
            PendingStage,
            [EnumValueData(Name = "Requested Stage", KeyValue = "Requested Stage")]
            RequestedStage,
            [EnumValueData(Name = "Recieved Stage", KeyValue = "Recieved Stage")]
            RecievedStage
        }

        public enum ExtraCrewAdditionalColumn
        {
            [EnumValueData(Name = "Rank Category", KeyValue = "Rank Category")]
            RankCategory,
            [EnumValueData(Name = "Department", KeyValue = "Department")]
            Department
        }

        public enum CrewOnboardAdditionalColumn
        {
            [EnumValueData(Name = "Rank Category", KeyValue = "Rank Category")]
            RankCategory,
            [EnumValueData(Name = "Start Date", KeyValue = "Start Date")]
            StartDate,
            [EnumValueData(Name = "End Date", KeyValue = "End Date")]
            EndDate,
            [EnumValueData(Name = "Department", KeyValue = "Department")]
            Department
        }

        public enum PayrollIncludeExcludeType
        {
            [EnumValueData(Name = "Active In Payroll", KeyValue = "Active In Payroll")]
            ActiveInPayroll,
            [EnumValueData(Name = "Crew Onboard", KeyValue = "Crew Onboard")]
            CrewOnboard,
            [EnumValueData(Name = "Excluded", KeyValue = "Excluded")]
            Excluded,
            [EnumValueData(Name = "Extra Crew", KeyValue = "Extra Crew")]
            ExtraCrew,
            /// <summary>
            /// The only member of this enum without EnumValueData, so it has no Name or KeyValue
            /// string of its own, unlike the four members above it.
            /// </summary>
            ValidationTabs,
        }

        /// <summary>
        /// KeyValue holds a two-letter code ("OB", "IT") that is separate from the upper-case Name,
        /// so lookups by key and by display text give different strings.
        /// </summary>
        public enum CrewMovementTypes
        {
            [EnumValueData(Name = "ONBOARD", KeyValue = "OB")]
            Onboard,
            [EnumValueData(Name = "IN-TRANSIT", KeyValue = "IT")]
            Transit
        }

        public enum AllowanceMaintainerStatus
        {
            [EnumValueData(Name = "Active Template", KeyValue = "ActiveTemplate")]
            ActiveTemplate,
            [EnumValueData(Name = "Inactive Template", KeyValue = "InactiveTemplate")]
            InactiveTemplate
        }

        public enum AllowanceMaintainerFilterType
        {
            [EnumValueData(Name = "Status", KeyValue = "Status")]
            Status
        }

        public enum AllowanceMaintainerFuntions
        {
            [EnumValueData(Name = "Add", KeyValue = "Add")]
            Add,
            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,
            [EnumValueData(Name = "Edit", KeyValue = "Edit")]
            Edit,
        }

        /// <summary>
        /// The KeyValue strings "8" and "64" do not match the underlying values 0 and 1, so casting
        /// a member to int does not give its key.
        /// </summary>
        public enum PayScaleAttribute
        {
            [EnumValueData(Name = "Manual Adjustment", KeyValue = "8")]
            ManualAdjustment,
            [EnumValueData(Name = "Onboard", KeyValue = "64")]
            Onboard,
        }
    }

        /// <summary>
        /// Declared at namespace level after Enumerations closes, so this enum and the next two are
        /// named without the Enumerations qualifier, and none of them carries EnumValueData.
        /// </summary>
        public enum PensionFundPayscale
        {
            PensionFund
        }

        public enum AllotmentFileOption
        {
            NoAllotmentCreated
        }

        public enum UnlockPayRollValidationErrorType
        {
            /// <summary>
            /// Set explicitly to 1, so the default value 0 of this enum type names no member.
            /// </summary>
            SignOffNotComplete = 1
        }

}
