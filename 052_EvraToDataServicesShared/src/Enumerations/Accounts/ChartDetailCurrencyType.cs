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

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
