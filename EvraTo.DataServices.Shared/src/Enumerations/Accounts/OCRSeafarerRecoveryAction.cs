/*
 * Recovery actions with values up to 13. The first four carry EnumValueData keys; the later ones
 * have explicit numbers and no attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OCRSeafarerRecoveryAction
    {
        [EnumValueData(Name = "Recovery", KeyValue = "GLAS00000090")]
        Recovery,
        [EnumValueData(Name = "Suspense", KeyValue = "GLAS00000091")]
        Suspense,
        [EnumValueData(Name = "Duplicate", KeyValue = "GLAS00000092")]
        Duplicate,
        [EnumValueData(Name = "Reverse Suspense", KeyValue = "GLAS00000093")]
        ReverseSuspense,
        ChangePCN = 4,
        ConsumingOrRecovering = 5,
        CreditReceived = 6,
        EffectiveDebitNote = 7,
        Local = 8,
        Others = 9,
        PASS_THROUGH = 10,
        /// <summary>
        /// Recover is an alias of Recovery, with value 0 and the same attribute data, so converting
        /// 0 back to a name may produce either member.
        /// </summary>
        [EnumValueData(Name = "Recovery", KeyValue = "GLAS00000090")]
        Recover = Recovery,
        SUSPENSE = 12,
        Voyage = 13,
    }
}
