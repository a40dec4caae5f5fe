/*
 * Lists currencies and some currency settings. Members with EnumValueData pair a display name with
 * a key, and several members are aliases that reuse the value of another member.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// Keys are three letter currency codes; the numeric value is only the position in this list.
    /// </summary>
    public enum CurrencyConstants
    {
        [EnumValueData(Name = "US Dollar", KeyValue = "USD")]
        USD = 0,
        [EnumValueData(Name = "Euro", KeyValue = "EUR")]
        EUR = 1,
        [EnumValueData(Name = "Denmark", KeyValue = "DKK")]
        DKK = 2,
        [EnumValueData(Name = "Norway", KeyValue = "NOK")]
        NOK = 3,
        [EnumValueData(Name = "Pesos", KeyValue = "PHP")]
        PHP = 4,
        [EnumValueData(Name = "Indian Rupee", KeyValue = "INR")]
        INR = 5,
        [EnumValueData(Name = "Turkey", KeyValue = "TRY")]
        TRY = 6,
        [EnumValueData(Name = "Romania", KeyValue = "RON")]
        RON = 7,
        [EnumValueData(Name = "UAE", KeyValue = "AED")]
        AED = 8,
        /// <summary>
        /// This member and the Romania entry above both stand for Romania with different codes, so
        /// pick the one the stored data uses.
        /// </summary>
        [EnumValueData(Name = "RomaniaLeu", KeyValue = "ROL")]
        ROL = 9,
        [EnumValueData(Name = "CanadianDollar", KeyValue = "CAD")]
        CAD = 10,
        [EnumValueData(Name = "United Kingdom", KeyValue = "GBP")]
        GBP = 11,
        /// <summary>
        /// From BC on, members without EnumValueData carry no name or key. BaseCurrencyUSD and the
        /// other USD or EUR named members here hold their own values, separate from USD and EUR.
        /// </summary>
        BC = 12,
        BaseCurrencyUSD = 13,
        CompanyDefaultEuroValue = 14,
        CompanyDefaultUsdValue = 15,
        Cre = 16,
        Deb = 17,
        DefaultCurrencyCodeUsed = 18,
        Dollar = 19,
        EURCurrency = 20,
        /// <summary>
        /// EURO, Eur and Euro all take the value of EUR (1) and repeat its name and key, so turning
        /// 1 back into a name may give any of the four. Because of these aliases, values 21 to 23
        /// are never assigned.
        /// </summary>
        [EnumValueData(Name = "Euro", KeyValue = "EUR")]
        EURO = EUR,
        [EnumValueData(Name = "Euro", KeyValue = "EUR")]
        Eur = EUR,
        [EnumValueData(Name = "Euro", KeyValue = "EUR")]
        Euro = EUR,
        GroupCurrency = 24,
        HostCurrency = 25,
        MYR = 26,
        SGD = 27,
        TC = 28,
        USDCurrency = 29,
        /// <summary>
        /// USDollars and Usd share the value 0 with USD, which leaves 30 and 31 unassigned. A field
        /// of this type left at its default value reads as USD.
        /// </summary>
        [EnumValueData(Name = "US Dollar", KeyValue = "USD")]
        USDollars = USD,
        [EnumValueData(Name = "US Dollar", KeyValue = "USD")]
        Usd = USD,
        UtilitySystemCode = 32,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
