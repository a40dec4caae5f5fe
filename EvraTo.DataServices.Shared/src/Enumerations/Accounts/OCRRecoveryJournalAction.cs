/*
 * Two journal actions, SuspenseJournal (0) and ReverseSuspenseJournal (1), each pairing a display
 * Name with a KeyValue string through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OCRRecoveryJournalAction
    {
        [EnumValueData(Name = "Suspense Journal", KeyValue = "GLAS00000094")]
        SuspenseJournal,

        [EnumValueData(Name = "Reverse Suspense Journal", KeyValue = "GLAS00000095")]
        ReverseSuspenseJournal,
    }
}
