/*
 * Maps deduction pay items to a display name and a bracketed key code, numbered from 1 upward in
 * the listed order. No member has the value 0, so an unset field of this type, which defaults to
 * 0, matches none of them.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum DeductionColumnSortOrder
    {
        [EnumValueData(Name = "Allotment (Fixed)", KeyValue = "<ALLOTFIX>")]
        FixedAllotment = 1,

        [EnumValueData(Name = "Allotment (Extra)", KeyValue = "<EXTERNALALLOTMENT>")]
        ExtraAllotment = 2,

        [EnumValueData(Name = "Cash Advance", KeyValue = "<CASHADV>")]
        CashAdvance = 3,

        [EnumValueData(Name = "Slopchest", KeyValue = "<SLOPCHEST>")]
        Slopchest = 4,

        [EnumValueData(Name = "Mail / Comms", KeyValue = "<COMMCOST>")]
        MailComms = 5,

        [EnumValueData(Name = "Payment Card", KeyValue = "<PAYMENTCARD>")]
        PaymentCard = 6,

        [EnumValueData(Name = "Final BOW", KeyValue = "<Final BOW>")]
        FinalBOW = 7,

        [EnumValueData(Name = "Other Deduction", KeyValue = "<OtherDeduction>")]
        OtherDeduction = 8,
        /// <summary>
        /// Members from here on carry no EnumValueData, so they have neither a display name nor a
        /// key code.
        /// </summary>
        A = 9,
        Allotment = 10,
        DefinedAllotmentAdditionalAllotment = 11,
        DefinedAllotmentFixedAllotment = 12,
        DefinedAllotmentPaymentCards = 13,
        FixedAllotments = 14,
        FixedPayments = 15,
        Fixed_allotment = 16,
        MMA = 17,
        OWD = 18,
        PC = 19,
    }
}
