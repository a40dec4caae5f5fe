/*
 * Lists the allotment validation failures. Each member's Name is the text shown for the failure:
 * either the label of a missing field or a full message. KeyValue is the string the failure is
 * keyed by, and it does not always equal the member name. Entries whose Name ends in "(In sheet)"
 * refer to the imported sheet rather than the stored record. Three Names hold composite-format
 * placeholders {0} and {1}, which must be filled before the text is displayed.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum AllotmentValidationErrors
    {
        /// <summary>
        /// The Name here is a full phrase, and the KeyValue drops the word Missing. The key
        /// therefore cannot be derived from the member name.
        /// </summary>
        [EnumValueData(Name = "Fixed allotment not setup", KeyValue = "MinimumFixedAllotment")]
        MinimumFixedAllotmentMissing,
        [EnumValueData(Name = "Date Of Birth", KeyValue = "DOB")]
        DOBMissing,
        [EnumValueData(Name = "Nationality", KeyValue = "Nationality")]
        NationalityMissing,
        [EnumValueData(Name = "Social Security Number", KeyValue = "SocialSecurityNo")]
        SocialSecurityNoMissing,
        [EnumValueData(Name = "Deduction Priority", KeyValue = "DeductionPriority")]
        DeductionPriorityMissing,
        [EnumValueData(Name = "Beneficiary Name", KeyValue = "BeneficiaryName")]
        BeneficiaryNameMissing,
        [EnumValueData(Name = "Beneficiary BankId", KeyValue = "BeneficiaryBankId")]
        BeneficiaryBankIdMissing,
        [EnumValueData(Name = "Beneficiary Bank Name", KeyValue = "BeneficiaryBankName")]
        BeneficiaryBankNameMissing,
        [EnumValueData(Name = "Account Number", KeyValue = "AccountNo")]
        AccountNoMissing,
        [EnumValueData(Name = "Bank Branch", KeyValue = "BankBranch")]
        BankBranchMissing,
        [EnumValueData(Name = "Beneficiary Account Currency", KeyValue = "BeneficiaryAccountCurrency")]
        BeneficiaryAccountCurrencyMissing,
        [EnumValueData(Name = "Rank", KeyValue = "Rank")]
        RankMissing,
        [EnumValueData(Name = "Wage Start Date", KeyValue = "WageStartDate")]
        WageStartDateMissing,
        [EnumValueData(Name = "Wage End Date", KeyValue = "WageEndDate")]
        WageEndDateMissing,
        /// <summary>
        /// The shown text concerns a basic wage below zero rather than an absent value.
        /// </summary>
        [EnumValueData(Name = "Basic wage cannot be less than zero", KeyValue = "BasicWage")]
        BasicWageMissing,
        [EnumValueData(Name = "Swift Code", KeyValue = "SwiftCode")]
        SwiftCodeMissing,
        [EnumValueData(Name = "Country", KeyValue = "Country")]
        CountryMissing,
        [EnumValueData(Name = "Contract details", KeyValue = "ContractDetails")]
        ContractMissing,
        [EnumValueData(Name = "Multiple active contract exists", KeyValue = "MultipleContract")]
        MultipleContract,
        [EnumValueData(Name = "Pay centre", KeyValue = "PayCenterMissing")]
        PayCenterMissing,
        [EnumValueData(Name = "Mismatch in Account Details", KeyValue = "AccountDetailsMismatch")]
        AccountDetailsMismatch,
        /// <summary>
        /// Most entries from here to SwiftCodeMissingInSheet repeat a label from above with "(In
        /// sheet)" appended. Their keys end in InSheet, so sheet-level failures stay distinct from
        /// record-level ones by key.
        /// </summary>
        [EnumValueData(Name = "Beneficiary Name(In sheet)", KeyValue = "BeneficiaryNameMissingInSheet")]
        BeneficiaryNameMissingInSheet,
        [EnumValueData(Name = "Beneficiary Bank Name(In sheet)", KeyValue = "BeneficiaryBankNameMissingInSheet")]
        BeneficiaryBankNameMissingInSheet,
        [EnumValueData(Name = "Account Number(In sheet)", KeyValue = "AccountNoMissingInSheet")]
        AccountNoMissingInSheet,
        [EnumValueData(Name = "Bank Branch(In sheet)", KeyValue = "BankBranchMissingInSheet")]
        BankBranchMissingInSheet,
        [EnumValueData(Name = "Duplicate allotment(In sheet)", KeyValue = "DuplicateAllotmentInSheet")]
        DuplicateAllotmentInSheet,
        [EnumValueData(Name = "Beneficiary Account Currency(In sheet)", KeyValue = "BeneficiaryAccountCurrencyInSheet")]
        BeneficiaryAccountCurrencyMissingInSheet,
        [EnumValueData(Name = "Country(In sheet)", KeyValue = "CountryMissingInSheet")]
        CountryMissingInSheet,
        [EnumValueData(Name = "Swift Code(In sheet)", KeyValue = "SwiftCodeMissingInSheet")]
        SwiftCodeMissingInSheet,
        /// <summary>
        /// {0} takes the total fixed allotment and {1} the basic wage. For example, formatting with
        /// 800 and 1200 gives "Total fixed allotment amount '800' is less than 80% of basic wage
        /// '1200'", which holds because 80% of 1200 is 960. The KeyValue is
        /// "EightPercentValidationError", not the member name, so any lookup by key must use that
        /// exact string.
        /// </summary>
        [EnumValueData(Name = "Total fixed allotment amount '{0}' is less than 80% of basic wage '{1}'",
            KeyValue = "EightPercentValidationError")]
        EightyPercentValidationError,
        [EnumValueData(Name = "Active fixed allotment not found", KeyValue = "ActiveFixedAllotment")]
        ActiveFixedAllotmentMissing,
        [EnumValueData(Name = "Entity Accounting Company for the Pay centre.", KeyValue = "COYIDMissing")]
        COYIDMissing,
        [EnumValueData(Name = "Pay Center(In sheet)", KeyValue = "PayCenterInSheet")]
        PayCenterInSheet,
        [EnumValueData(Name = "Adjustment Type(In sheet)", KeyValue = "AdjustmentTypeInSheet")]
        AdjustmentTypeInSheet,
        /// <summary>
        /// {0} is the total requested and {1} the available final balance. For example, 1500
        /// against 1200 reads "Total requested amount of '1500' exceeds the available final balance
        /// '1200'".
        /// </summary>
        [EnumValueData(Name = "Total requested amount of '{0}' exceeds the available final balance '{1}'", KeyValue = "RequestedAmountExceedsFinalBalance")]
        RequestedAmountExceedsFinalBalance,

        /// <summary>
        /// {0} takes the crew status and {1} what is being imported, so two arguments are needed
        /// when formatting.
        /// </summary>
        [EnumValueData(Name = "Crew status '{0}' is invalid for importing {1}.", KeyValue = "InvalidCrewStatus")]
        InvalidCrewStatus
    }
}
