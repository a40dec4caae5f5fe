/*
 * Period-end modules with implicit values, Controller (0) to Accruals (3), each tied by
 * EnumValueData to a Name and a KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum PeriodEndProcessOverviewModule
    {
        [EnumValueData(Name = "Controller", KeyValue = "Controller")]
        Controller,
        [EnumValueData(Name = "Roll & Clear", KeyValue = "RollAndClear")]
        RollAndClear,
        [EnumValueData(Name = "Exchange Revaluation", KeyValue = "Exchange Revaluation")]
        ExchangeRevaluation,
        [EnumValueData(Name = "Accruals", KeyValue = "Accruals")]
        Accruals,
        /// <summary>
        /// ExchangeReval (4) and ExchangeRevalulation (5) have distinct numbers but carry the same
        /// Name and KeyValue as ExchangeRevaluation (2).
        /// </summary>
        [EnumValueData(Name = "Exchange Revaluation", KeyValue = "Exchange Revaluation")]
        ExchangeReval = 4,
        [EnumValueData(Name = "Exchange Revaluation", KeyValue = "Exchange Revaluation")]
        ExchangeRevalulation = 5,
    }
}
