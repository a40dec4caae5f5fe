/*
 * Two forecast views, Opex and Cash, whose KeyValue equals the member name.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetAnalysisForecastType
	{
		[EnumValueData(Name = "Opex Forecast", KeyValue = "OpexForecast")]
		OpexForecast,
		[EnumValueData(Name = "Cash Forecast", KeyValue = "CashForecast")]
		CashForecast
	}
}
