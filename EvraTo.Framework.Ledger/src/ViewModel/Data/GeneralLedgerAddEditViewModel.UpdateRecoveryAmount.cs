/*
 * Converts an entered amount into the accounting company's currency, rounded to two places, using
 * a rate list held in the view model. UpdateCurrRate must fill that list first, because
 * UpdateRecoveryAmount returns zero while the list is null or empty. When the group currency is
 * USD, the amount is divided into USD and then multiplied by the company currency's rate.
 * Otherwise it is scaled by the ratio of the company rate to the transaction rate. An alternate
 * rate, when set and nonzero, replaces the transaction currency's listed rate in both paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {
        /// <summary>
        /// A null list is ignored, so the rates stored earlier stay in use.
        /// </summary>
        public void UpdateCurrRate(List<CurrencyHistoryDetail> currencyHistoryEntities)
        {
            if (currencyHistoryEntities != null)
            {
                _currencyRates = currencyHistoryEntities;
            }
        }
        public decimal UpdateRecoveryAmount(decimal? amount)
        {
            decimal recoveryAmount = default(decimal);
            // If the amount, company currency, transaction date or transaction currency is
            // missing, the result stays zero.
            if (amount.HasValue && _accountingCompanyDetails != null && !string.IsNullOrWhiteSpace(_accountingCompanyDetails.CoyCurr) && TransactionDate.HasValue && !string.IsNullOrWhiteSpace(CurrencyId))
            {
                if (_currencyRates != null && _currencyRates.Any())
                {
                    // Falls back to the USD key when global settings give no group currency.
                    var groupCurrency = this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency)
                         ? this.VMService.ModuleService.GlobalSettings.GroupCurrency
                         : EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                    // Both sides are upper-cased, so the match ignores case.
                    if (groupCurrency.ToUpper() == EnumsHelper.GetKeyValue(CurrencyConstants.USD).ToUpper())
                    {
                        decimal amountInGroupCurrency = default(decimal);
                        decimal? tempRateTcToUsd = null;
                        if (this.AlternateRate != null && this.AlternateRate.Value != decimal.Zero)
                        {
                            tempRateTcToUsd = this.AlternateRate.Value;
                        }
                        else if (_currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault() != null)
                        {
                            // Only the first entry for the transaction currency is used.
                            tempRateTcToUsd = Convert.ToDecimal(_currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault().CrhRate);
                        }
                        // A missing or zero rate skips the conversion, which avoids dividing by
                        // zero and leaves the result at zero.
                        if (tempRateTcToUsd.HasValue && tempRateTcToUsd.Value != decimal.Zero)
                        {
                            // Example: amount 100 at a rate of 2 gives 50 in USD.
                            amountInGroupCurrency = amount.Value / tempRateTcToUsd.Value;
                            if (_accountingCompanyDetails.CoyCurr == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                // This value is unrounded, and the loop below may still overwrite
                                // it.
                                recoveryAmount = amountInGroupCurrency;
                            }
                            // Each matching entry reassigns the result, so the last match in the
                            // list wins.
                            foreach (var currencyRate in _currencyRates)
                            {
                                if (currencyRate != null && currencyRate.CrhRate.HasValue)
                                {
                                    if (currencyRate.CurId == _accountingCompanyDetails.CoyCurr && _accountingCompanyDetails.CoyCurr != CurrencyId)
                                    {
                                        // Example: 50 USD times a company rate of 3.5 gives
                                        // 175.00.
                                        recoveryAmount = decimal.Round(amountInGroupCurrency * decimal.Parse(currencyRate.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float), 2);
                                    }
                                    else if (currencyRate.CurId == CurrencyId && _accountingCompanyDetails.CoyCurr == CurrencyId)
                                    {
                                        // Transaction and company currency are the same, so the
                                        // amount is only rounded.
                                        recoveryAmount = decimal.Round(amount.Value, 2);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // These rates are floats, like CrhRate, and are turned into decimals
                        // through their text form before the arithmetic.
                        float? rateTcToAcc = null, rateTusdToAcc = null;
                        if (this.AlternateRate != null && this.AlternateRate.Value != decimal.Zero)
                        {
                            rateTcToAcc = (float)AlternateRate.Value;
                        }
                        else if (_currencyRates.Any(item => item.CurId == CurrencyId))
                        {
                            rateTcToAcc = _currencyRates.FirstOrDefault(item => item.CurId == CurrencyId).CrhRate;
                        }

                        // Without a transaction rate, the result stays zero, even when the
                        // currencies match.
                        if (rateTcToAcc.HasValue)
                        {
                            if (_accountingCompanyDetails.CoyCurr == CurrencyId)
                            {
                                recoveryAmount = decimal.Round(amount.Value, 2);
                            }
                            else if (rateTcToAcc.Value != 0f && _currencyRates.Any(item => item.CurId == _accountingCompanyDetails.CoyCurr) && _currencyRates.FirstOrDefault(item => item.CurId == _accountingCompanyDetails.CoyCurr).CrhRate.HasValue)
                            {
                                rateTusdToAcc = _currencyRates.FirstOrDefault(item => item.CurId == _accountingCompanyDetails.CoyCurr).CrhRate;
                                // Example: amount 100, transaction rate 2 and company rate 3.5
                                // give 100 × (3.5 / 2) = 175.00, the same as the USD path.
                                recoveryAmount = decimal.Round(amount.Value * ((decimal.Parse(rateTusdToAcc.Value.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(rateTcToAcc.Value.ToString(), System.Globalization.NumberStyles.Float))), 2);
                            }
                        }
                    }
                }
            }

            // This is zero whenever a guard above failed.
            return recoveryAmount;
        }
    }
}
