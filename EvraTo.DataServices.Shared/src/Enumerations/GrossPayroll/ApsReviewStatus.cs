/*
 * Lists the review outcomes an allotment can be flagged with: 35 members numbered 0 to 34 by
 * position, each tagged with a display name and a key value. Keys come from several prefixes and
 * do not follow position order, so a member's number and its key cannot be derived from each
 * other. Inserting a member mid-list renumbers every member after it, while every key stays the
 * same.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{

    public enum ApsReviewStatus
    {
        [EnumValueData(Name = "Unknown Crew", KeyValue = "SYST00000164")]
        UnknownCrew,
        [EnumValueData(Name = "Unknown Account", KeyValue = "SYST00000175")]
        UnknownAccount,
        /// <summary>
        /// The display name is the short form "&lt;80%" rather than a phrase, so any code matching
        /// by Name must use that exact text.
        /// </summary>
        [EnumValueData(Name = "<80%", KeyValue = "SYST00000186")]
        EightyPercent,
        [EnumValueData(Name = "No Fixed Allotment", KeyValue = "SYST00000197")]
        NoFixedAllotment,
        [EnumValueData(Name = "Incomplete Bank Data", KeyValue = "SYST00000202")]
        IncompleteBankData,
        /// <summary>
        /// Value 5, with the display name "OK". Because the member name and Name differ, display
        /// text cannot be turned back into this member by parsing the name.
        /// </summary>
        [EnumValueData(Name = "OK", KeyValue = "SYST00000237")]
        ReviewOk,
        /// <summary>
        /// Keys SYST00000003 to SYST00000006, from here to PreviouslyFailedBankTx, also belong to
        /// other members in ApsExportFileTemplate. A key string therefore identifies a member only
        /// together with its enum type.
        /// </summary>
        [EnumValueData(Name = "Incomplete Allotment Data", KeyValue = "SYST00000003")]
        IncompleteAllotmentData,
        [EnumValueData(Name = "Duplicate Allotment", KeyValue = "SYST00000004")]
        DuplicateAllotment,
        [EnumValueData(Name = "Funds Already Requested", KeyValue = "SYST00000005")]
        FundsAlreadyRequested,
        [EnumValueData(Name = "Previously Failed Bank Tx", KeyValue = "SYST00000006")]
        PreviouslyFailedBankTx,
        [EnumValueData(Name = "Invalid Crew AR Amount", KeyValue = "SYST00000023")]
        InvalidCrewARAmount,
        [EnumValueData(Name = "Crew AR Manually Settled", KeyValue = "SYST00000028")]
        CrewARManuallySettled,
        [EnumValueData(Name = "Beneficiary Currency Not Matching Crewing Office Currency", KeyValue = "SYST00000029")]
        Beneficiary_Currency_Not_Matching_Crewing_Office_Currency,
        [EnumValueData(Name = "Invalid Allotment Amount", KeyValue = "SYST00000058")]
        InvalidAllotmentAmount,
        [EnumValueData(Name = "Invalid Deduction Amount", KeyValue = "SYST00000059")]
        InvalidDeductionAmount,
        [EnumValueData(Name = "Invalid Allotment Type", KeyValue = "SYST00000060")]
        InvalidAllotmentType,
        [EnumValueData(Name = "Invalid DOB", KeyValue = "SYST00000061")]
        InvalidDOB,
        [EnumValueData(Name = "Invalid Bank", KeyValue = "SYST00000063")]
        InvalidBank,
        [EnumValueData(Name = "Invalid Currency", KeyValue = "SYST00000064")]
        InvalidCurrency,
        [EnumValueData(Name = "File Not Recognized", KeyValue = "SYST00000065")]
        FileNotRecognized,
        [EnumValueData(Name = "Incomplete Data From Crewing", KeyValue = "SYST00000068")]
        IncompleteDataFromCrewing,
        [EnumValueData(Name = "Unmatched Crew AR record", KeyValue = "SYST00000077")]
        Unmatched_Crew_AR_record,
        [EnumValueData(Name = "Crew AR Completed", KeyValue = "SYST00000265")]
        Crew_AR_Completed,
        [EnumValueData(Name = "Fixed Allotment not Setup", KeyValue = "SYST00000276")]
        Fixed_Allotment_not_Setup,
        [EnumValueData(Name = "Signoff Date", KeyValue = "OSLO00000838")]
        SignOffDate,
        [EnumValueData(Name = "Rank Lookup Not Available", KeyValue = "SYST00000284")]
        Rank_Lookup_Not_Available,
        [EnumValueData(Name = "Outstanding Crew AR", KeyValue = "OSLO00000847")]
        Outstanding_Crew_AR,
        [EnumValueData(Name = "Linked To Crew AR", KeyValue = "OSLO00000852")]
        Linked_To_Crew_AR,
        [EnumValueData(Name = "Previous Recoup Allotment not processed", KeyValue = "OSLO00000873")]
        Previous_Recoup_Allotment_not_processed,
        /// <summary>
        /// The display name carries the threshold "&lt; 100" as text; the member name does not.
        /// </summary>
        [EnumValueData(Name = "Min Fixed Amount < 100", KeyValue = "GLAS00000885")]
        MinFixedAmount,
        [EnumValueData(Name = "Account Details Changed in SS", KeyValue = "MANI00000004")]
        AccountDetailsChangedinSS,
        [EnumValueData(Name = "Missing Wage End Date", KeyValue = "MANI00000005")]
        MissingWageEndDate,
        [EnumValueData(Name = "Invalid Beneficiary Name", KeyValue = "MANI00000006")]
        InvalidBeneficiaryName,
        [EnumValueData(Name = "Crew Has Signed Off", KeyValue = "MANI00000009")]
        CrewHasSignedOff,
        /// <summary>
        /// Last member, value 34. Its key lies between ones used above, which shows keys are not
        /// handed out by position.
        /// </summary>
        [EnumValueData(Name = "Crew Details Mismatch", KeyValue = "SYST00000304")]
        CrewDetailsMismatch,
    }
}
