/*
 * Enumerates the change event types for a company bank record. There is one Added event and one
 * Updated event for each of twelve bank fields. Ordinals 0 to 11 are the Added events and 12 to 23
 * the Updated events, in the same field order. The Updated value for a field is therefore its
 * Added value plus 12: BankNameAdded is 1 and BankNameUpdated is 13. KeyValue suffixes follow the
 * ordinal plus one.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CompanyBankEventTypeEnum
    {
        [EnumValueData(Name = "Payment Type Added.", KeyValue = "GLAS00000001")]
        PaymentTypeAdded = 0,
        [EnumValueData(Name = "Bank Name Added.", KeyValue = "GLAS00000002")]
        BankNameAdded = 1,
        [EnumValueData(Name = "Sort Code/Bank No Added.", KeyValue = "GLAS00000003")]
        SortCodeBankNoAdded = 2,
        [EnumValueData(Name = "Swift Code/BIC Code Added.", KeyValue = "GLAS00000004")]
        SwiftCodeBICCodeAdded = 3,
        [EnumValueData(Name = "Beneficiary Account No Added.", KeyValue = "GLAS00000005")]
        BeneficiaryAccountNoAdded = 4,
        [EnumValueData(Name = "Beneficiary Name Added.", KeyValue = "GLAS00000006")]
        BeneficiaryNameAdded = 5,
        [EnumValueData(Name = "IBAN Added.", KeyValue = "GLAS00000007")]
        IBANAdded = 6,
        [EnumValueData(Name = "Country Added.", KeyValue = "GLAS00000008")]
        CountryAdded = 7,
        [EnumValueData(Name = "Address Added.", KeyValue = "GLAS00000009")]
        AddressAdded = 8,
        [EnumValueData(Name = "Town Added.", KeyValue = "GLAS00000010")]
        TownAdded = 9,
        [EnumValueData(Name = "Post Code Added.", KeyValue = "GLAS00000011")]
        PostCodeAdded = 10,
        /// <summary>
        /// OtherDetailsAdded at 11 closes the Added half, so the twelve Added events occupy exactly
        /// 0 to 11.
        /// </summary>
        [EnumValueData(Name = "Other Details Added.", KeyValue = "GLAS00000012")]
        OtherDetailsAdded = 11,
        /// <summary>
        /// The Updated half starts here. It must keep the same field order as the Added half for
        /// the plus-12 pairing to hold. A new field would need a member in each half at matching
        /// positions, and inserting one into the Added half would shift every Updated ordinal.
        /// </summary>
        [EnumValueData(Name = "Payment Type Updated.", KeyValue = "GLAS00000013")]
        PaymentTypeUpdated = 12,
        [EnumValueData(Name = "Bank Name Updated.", KeyValue = "GLAS00000014")]
        BankNameUpdated = 13,
        [EnumValueData(Name = "Sort Code/Bank No Updated.", KeyValue = "GLAS00000015")]
        SortCodeBankNoUpdated = 14,
        [EnumValueData(Name = "Swift Code/BIC Code Updated.", KeyValue = "GLAS00000016")]
        SwiftCodeBICCodeUpdated = 15,
        [EnumValueData(Name = "Beneficiary Account No Updated.", KeyValue = "GLAS00000017")]
        BeneficiaryAccountNoUpdated = 16,
        [EnumValueData(Name = "Beneficiary Name Updated.", KeyValue = "GLAS00000018")]
        BeneficiaryNameUpdated = 17,
        [EnumValueData(Name = "IBAN Updated.", KeyValue = "GLAS00000019")]
        IBANUpdated = 18,
        [EnumValueData(Name = "Country Updated.", KeyValue = "GLAS00000020")]
        CountryUpdated = 19,
        [EnumValueData(Name = "Address Updated.", KeyValue = "GLAS00000021")]
        AddressUpdated = 20,
        [EnumValueData(Name = "Town Updated.", KeyValue = "GLAS00000022")]
        TownUpdated = 21,
        [EnumValueData(Name = "Post Code Updated.", KeyValue = "GLAS00000023")]
        PostCodeUpdated = 22,
        /// <summary>
        /// OtherDetailsUpdated at 23 is the last value, and its key suffix is 24.
        /// </summary>
        [EnumValueData(Name = "Other Details Updated.", KeyValue = "GLAS00000024")]
        OtherDetailsUpdated = 23,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

}
