/*
 * Groups the sales invoicing view model's fixed option lists as enums nested in one class. Each
 * member carries an EnumValueDataAttribute that pairs a display Name with a KeyValue string. The
 * code holds no logic or state; the attributes hold the data. In several lists the KeyValue
 * differs from the member's integer value. C# numbers members by declaration order, so reordering
 * or inserting a member shifts those integers but leaves every KeyValue as written.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Holds only nested types, so each list is reached through the class, for example
    /// Enumerations.DiscountType.Value.
    /// </summary>
    public class Enumerations
    {
        #region enums
        /// <summary>
        /// Repeats the four members of SalesInvoiceListAdditionalColumnsEnum with the same names
        /// and keys, then adds two more; here each KeyValue equals its member name.
        /// </summary>
        public enum EntitySalesInvoiceListAdditionalColumnsEnum
        {
            [EnumValueDataAttribute(Name = "Management Type", KeyValue = "ManagementType")]
            ManagementType,
            [EnumValueDataAttribute(Name = "Owner", KeyValue = "Owner")]
            Owner,
            [EnumValueDataAttribute(Name = "Responsible Office", KeyValue = "ResponsibleOffice")]
            ResponsibleOffice,
            [EnumValueDataAttribute(Name = "Vessel", KeyValue = "Vessel")]
            Vessel,
            [EnumValueDataAttribute(Name = "Effective Group Client", KeyValue = "EffectiveGroupClient")]
            EffectiveGroupClient,
            [EnumValueDataAttribute(Name = "Service Period Start and End Date", KeyValue = "ServicePeriodStartandEndDate")]
            ServicePeriodStartandEndDate
        }
        /// <summary>
        /// As in the column lists above, each KeyValue is the member name without spaces.
        /// </summary>
        public enum EntityHOBBillingInputLineAdditionalColumnEnum
        {
            [EnumValueDataAttribute(Name = "HOB Rank", KeyValue = "HOBRank")]
            HOBRank,
            [EnumValueDataAttribute(Name = "HOB Category", KeyValue = "HOBCategory")]
            HOBCategory,
            [EnumValueDataAttribute(Name = "HOB Nationality", KeyValue = "HOBNationality")]
            HOBNationality,
            [EnumValueDataAttribute(Name = "Service Type", KeyValue = "ServiceType")]
            ServiceType
        }

        /// <summary>
        /// KeyValues do not follow declaration order, so the key and the integer disagree: Approved
        /// is the sixth member, integer 5, with KeyValue "8", and ProFormaInvoice is integer 2 with
        /// KeyValue "0".
        /// </summary>
        public enum InvoiceSearchStatus
        {
            [EnumValueDataAttribute(Name = "Draft Invoice", KeyValue = "127")]
            DraftInvoice,
            [EnumValueDataAttribute(Name = "Draft Credit Note", KeyValue = "128")]
            DraftCreditNotes,
            [EnumValueDataAttribute(Name = "Pro-Forma Invoice", KeyValue = "0")]
            ProFormaInvoice,
            [EnumValueDataAttribute(Name = "Awaiting Approval", KeyValue = "4")]
            AwaitingApproval,
            [EnumValueDataAttribute(Name = "Rejected", KeyValue = "16")]
            Rejected,
            [EnumValueDataAttribute(Name = "Approved", KeyValue = "8")]
            Approved,
            [EnumValueDataAttribute(Name = "Issued", KeyValue = "32")]
            Issued,
            [EnumValueDataAttribute(Name = "Master Invoice", KeyValue = "2")]
            MasterInvoice
        }


        /// <summary>
        /// Both keys equal their member names, so the stored key reads the same as the enum member.
        /// </summary>
        public enum DiscountType
        {
            [EnumValueDataAttribute(Name = "Value", KeyValue = "Value")]
            Value,
            [EnumValueDataAttribute(Name = "Percentage", KeyValue = "Percentage")]
            Percentage
        }

        /// <summary>
        /// Its four members match the first four of EntitySalesInvoiceListAdditionalColumnsEnum in
        /// name and key.
        /// </summary>
        public enum SalesInvoiceListAdditionalColumnsEnum
        {
            [EnumValueDataAttribute(Name = "Management Type", KeyValue = "ManagementType")]
            ManagementType,
            [EnumValueDataAttribute(Name = "Owner", KeyValue = "Owner")]
            Owner,
            [EnumValueDataAttribute(Name = "Responsible Office", KeyValue = "ResponsibleOffice")]
            ResponsibleOffice,
            [EnumValueDataAttribute(Name = "Vessel", KeyValue = "Vessel")]
            Vessel
        }

        /// <summary>
        /// Keys run 1, 2, 4, 8, 16, 32, a distinct power of two per member, while the integers run
        /// 0 to 5; OnDayOfWeek, for example, is integer 2 with KeyValue "4".
        /// </summary>
        public enum ScheduleType
        {
            [EnumValueDataAttribute(Name = "One Time", KeyValue = "1")]
            OneTime,
            [EnumValueDataAttribute(Name = "Every Day", KeyValue = "2")]
            EveryDay,
            [EnumValueDataAttribute(Name = "On Day Of Week", KeyValue = "4")]
            OnDayOfWeek,
            [EnumValueDataAttribute(Name = "On Date Of Month", KeyValue = "8")]
            OnDateOfMonth,
            [EnumValueDataAttribute(Name = "On Day Of Month", KeyValue = "16")]
            OnDayOfMonth,
            [EnumValueDataAttribute(Name = "Quarterly", KeyValue = "32")]
            Quarterly
        }

        /// <summary>
        /// Mixes ordinal positions and weekdays in one list, and each KeyValue is a distinct power
        /// of two, so no two share a bit. Monday to Friday take 1 to 16, First to Last take 32 to
        /// 512, and Saturday and Sunday take 1024 and 2048 rather than following Friday.
        /// </summary>
        public enum Intervals
        {
            [EnumValueDataAttribute(Name = "First", KeyValue = "32")]
            First,
            [EnumValueDataAttribute(Name = "Second", KeyValue = "64")]
            Second,
            [EnumValueDataAttribute(Name = "Third", KeyValue = "128")]
            Third,
            [EnumValueDataAttribute(Name = "Fourth", KeyValue = "256")]
            Fourth,
            [EnumValueDataAttribute(Name = "Last", KeyValue = "512")]
            Last,
            [EnumValueDataAttribute(Name = "Monday", KeyValue = "1")]
            Monday,
            [EnumValueDataAttribute(Name = "Tuesday", KeyValue = "2")]
            Tuesday,
            [EnumValueDataAttribute(Name = "Wednesday", KeyValue = "4")]
            Wednesday,
            [EnumValueDataAttribute(Name = "Thursday", KeyValue = "8")]
            Thursday,
            [EnumValueDataAttribute(Name = "Friday", KeyValue = "16")]
            Friday,
            [EnumValueDataAttribute(Name = "Saturday", KeyValue = "1024")]
            Saturday,
            [EnumValueDataAttribute(Name = "Sunday", KeyValue = "2048")]
            Sunday
        }

        /// <summary>
        /// Keys here are fixed string codes rather than numbers or member names, one per member and
        /// all distinct.
        /// </summary>
        public enum TaxCodeEnum
        {
            [EnumValueDataAttribute(Name = "Zero-rated", KeyValue = "GLAS00000001")]
            ZeroRated,
            [EnumValueDataAttribute(Name = "Exempt", KeyValue = "GLAS00000002")]
            Exempt,
            [EnumValueDataAttribute(Name = "Standard", KeyValue = "GLAS00000003")]
            Standard,
            [EnumValueDataAttribute(Name = "Reduced", KeyValue = "GLAS00000004")]
            Reduced,
            [EnumValueDataAttribute(Name = "Annuity", KeyValue = "GLAS00000005")]
            Annuity,
            [EnumValueDataAttribute(Name = "Zero-rated-FRA", KeyValue = "GLAS00000006")]
            ZerRatedFRA
        }
        #endregion enums

    }
}
