/*
 * Lists the ways a chart account can handle currency. Only the first three members and one alias
 * carry a display name and key through EnumValueData; every other member is a bare number.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// The key is the numeric value as text; zero means the base currency.
    /// </summary>
    public enum ChartDetailCurrencyType
    {
        [EnumValueData(Name = "Base currency", KeyValue = "0")]
        BaseCurrency = 0,
        [EnumValueData(Name = "Single currency", KeyValue = "1")]
        SingleCurrency = 1,
        [EnumValueData(Name = "Multi currency", KeyValue = "2")]
        MultiCurrency = 2,
        A = 3,
        AccountDefaultCurrency = 4,
        Base = 5,
        BaseCcy = 6,
        Company = 7,
        CompanyFixed = 8,
        CoyLocalCurrency = 9,
        Currency = 10,
        Designated = 11,
        DomesticCurrency = 12,
        F = 13,
        Fixed = 14,
        FixedCcy = 15,
        Forgien = 16,
        FunctionalCurrency = 17,
        InvoiceCurrency = 18,
        Local = 19,
        M = 20,
        /// <summary>
        /// Multicurrency is an alias with the same value as MultiCurrency (2) and repeats its name
        /// and key. Turning 2 back into a name may therefore give either spelling.
        /// </summary>
        [EnumValueData(Name = "Multi currency", KeyValue = "2")]
        Multicurrency = MultiCurrency,
        /// <summary>
        /// Value 21 is never assigned, because the alias above takes 2; numbering goes on from 22.
        /// </summary>
        Multiple = 22,
        NotSpecified = 23,
        Origin = 24,
        SelectedCurrency = 25,
        ShowAll = 26,
        Single = 27,
        SingleBaseCurrency = 28,
        SingleValue = 29,
        TheChartCurrencyCode = 30,
        Transactional = 31,
        Variable = 32,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
