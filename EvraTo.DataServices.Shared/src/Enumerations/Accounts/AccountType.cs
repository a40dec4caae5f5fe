/*
 * Lists the kinds of account, where only Posting, Summary and the alias P carry a display name and
 * a stored key. Every other member from Account to Transaction has a fixed integer and no
 * attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Stored as one letter, P or S.
    /// </summary>
    public enum AccountType
    {
        [EnumValueData(Name = "Posting", KeyValue = "P")]
        Posting,
        [EnumValueData(Name = "Summary", KeyValue = "S")]
        Summary,
        /// <summary>
        /// Numbering resumes explicitly at 2, right after Summary's implicit 1, so these values do
        /// not depend on member position.
        /// </summary>
        Account = 2,
        AccountRangeHeader = 3,
        Active = 4,
        Applicable = 5,
        BS = 6,
        Balance = 7,
        BalanceSheetAccount = 8,
        Both = 9,
        Code = 10,
        Control = 11,
        ControlAccount = 12,
        Credit = 13,
        D = 14,
        DR = 15,
        Detail = 16,
        DetailAccount = 17,
        Final_Account = 18,
        Financial = 19,
        Income = 20,
        L = 21,
        Ledger = 22,
        MaterialCost = 23,
        None = 24,
        Normal = 25,
        [EnumValueData(Name = "Posting", KeyValue = "P")]
        P = Posting,
        Postable = 27,
        PostingAccount = 28,
        SpecialAccount = 29,
        Subsidiary = 30,
        SummaryAccount = 31,
        The_0 = 32,
        Transaction = 33,
    }
}
