/*
 * Two journal line texts whose KeyValue is one more than the value: RollAndClear is 0 with key 1,
 * and OpeningBalance is 1 with key 2.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum PreviousYearJournalLineTextEnum
    {
        [EnumValueData(Name = "Roll and Clear", KeyValue = "1")]
        RollAndClear,
        [EnumValueData(Name = "Opening Balance", KeyValue = "2")]
        OpeningBalance
    }
}
