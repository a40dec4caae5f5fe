/*
 * Lists the outcome codes of budget data operations. Each Name is a message meant for display, and
 * each KeyValue is the ordinal written as a string, "0" through "10", so the key and the number
 * always agree.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetResultSetDescription
    {
        /// <summary>
        /// The failure code is 0, so a default-initialised value of this enum reads as
        /// ExceptionOccured rather than Success.
        /// </summary>
        [EnumValueData(Name = "Exception Occured", KeyValue = "0")]
        ExceptionOccured = 0,
        [EnumValueData(Name = "Data saved successfully", KeyValue = "1")]
        Success = 1,
        [EnumValueData(Name = "No data found for the selected year", KeyValue = "2")]
        DataNotFound = 2,
        [EnumValueData(Name = "Invalid effective year", KeyValue = "3")]
        InvalidEffectiveYear = 3,
        [EnumValueData(Name = "Effective year already exist", KeyValue = "4")]
        DuplicateEffectiveYear = 4,
        [EnumValueData(Name = "Records already exist", KeyValue = "5")]
        RecordsAlreadyExist = 5,
        [EnumValueData(Name = "Template with same name already exist", KeyValue = "6")]
        DuplicateVictualingTemplate = 6,
        [EnumValueData(Name = "Victualing rate for same effective date already exists", KeyValue = "7")]
        DuplicateVictualingTemplateRate = 7,
        /// <summary>
        /// Codes 8 to 10 cover approval and status updates rather than saving data.
        /// StatusUpdatedError at 10 is the failure counterpart of StatusUpdatedSuccessfully at 9.
        /// </summary>
        [EnumValueData(Name = "Approved budget option already exits.", KeyValue = "8")]
        ApprovedBudgetOptionExists = 8,
        [EnumValueData(Name = "Status updated successfully.", KeyValue = "9")]
        StatusUpdatedSuccessfully = 9,
        [EnumValueData(Name = "Error occurred while updating status.", KeyValue = "10")]
        StatusUpdatedError = 10,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
