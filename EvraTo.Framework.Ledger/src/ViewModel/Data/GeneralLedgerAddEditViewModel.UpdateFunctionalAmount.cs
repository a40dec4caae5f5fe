/*
 * Converts the entered transaction amount into its USD, euro, company base and company local
 * equivalents for a general-ledger entry, and adds a handler that keeps the entity's debit
 * auxiliary in sync with the debit account. UpdateFunctionalAmount reads the cached rate rows in
 * _currencyRates, the company's currencies in _accountingCompanyDetails, an optional AlternateRate
 * and the company rate helper, then writes AmountUSD, AmountEuro, AmountBase and AmountLocal. How
 * the rates are combined depends on whether the group currency is USD. If the transaction currency
 * has no usable rate, the user is alerted and the amount fields are cleared. Once conversion has
 * run, onAmountChanged tells listeners that the amounts changed.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {

        #region Methods

        /// <summary>
        /// Takes one of two paths, picked by the group currency. With USD as group currency, rates
        /// are read as units of currency per USD, so dividing by the rate gives USD and multiplying
        /// gives the target currency. With any other group currency, each target is reached through
        /// the ratio of its rate to the transaction currency's rate. Nothing is written when the
        /// rate list is null or empty.
        /// </summary>
        public void UpdateFunctionalAmount()
        {
            // These flags record whether the base or local amount was already set by an earlier
            // branch, so the rate-row loop further down fills only the ones still missing.
            bool isAmountBaseAdded = false;
            bool isAmountLocalAdded = false;
            // Set only on the USD path when AlternateRate is used; it then bypasses the company
            // rate helper for every target currency.
            bool isAltrRateApplicable = false;

            if (Amount != null && Amount != 0)
            {
                // _amountCopy keeps the last non-zero Amount. The guard below also needs Amount to
                // be non-zero, so whenever conversion runs the copy equals the current Amount.
                _amountCopy = (decimal)Amount;
            }

            // Conversion needs a positive amount, a company currency, a transaction date and a
            // currency. Negative or zero amounts leave every converted field as it was.
            if (_amountCopy > 0 && _accountingCompanyDetails != null && !string.IsNullOrWhiteSpace(_accountingCompanyDetails.CoyCurr)
                    && TransactionDate != null && !string.IsNullOrWhiteSpace(CurrencyId) && Amount != null && Amount != 0)
            {

                //For all currencies against a single currency
                if (_currencyRates != null && _currencyRates.Any())
                {
                    // Falls back to USD when the global settings are missing or have a blank group
                    // currency.
                    var groupCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)
                                ? VMService.ModuleService.GlobalSettings.GroupCurrency
                                : EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                    // The comparison ignores case, so "usd" also takes the USD path.
                    if (groupCurrency.ToUpper() == EnumsHelper.GetKeyValue(CurrencyConstants.USD).ToUpper())
                    {
                        // For Only USD as Base Currency
                        decimal? rate = null;
                        // A non-zero AlternateRate entered by the user takes priority over the
                        // stored history rate for the transaction currency.
                        if (AlternateRate != null && AlternateRate.Value != decimal.Zero)
                        {
                            rate = AlternateRate.Value;
                            isAltrRateApplicable = true;
                        }
                        else if (_currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault() != null && _currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault().CrhRate != null)
                        {
                            // The float history rate is converted to decimal, so the division
                            // below is done in decimal.
                            rate = (Convert.ToDecimal(_currencyRates.Where(item => item.CurId == CurrencyId).FirstOrDefault().CrhRate));
                        }

                        if (rate.HasValue && rate != null)
                        {
                            // USD equivalent worked out from the chosen rate. For example, an
                            // amount of 1100 at a rate of 1.1 gives 1000. The euro, base and local
                            // fallbacks below multiply this figure by their own rate.
                            decimal amount = _amountCopy / rate.Value;

                            // A company-specific rate for this currency pair and date replaces the
                            // division, unless an alternate rate was entered.
                            if (!isAltrRateApplicable && _accCompanyCurrencyRateHelper != null && _accCompanyCurrencyRateHelper.IsAccCompanyRateApplicable && _accCompanyCurrencyRateHelper.CheckIfRateAvailable(CurrencyId, EnumsHelper.GetKeyValue(CurrencyConstants.USD), (DateTime)TransactionDate))
                            {
                                AmountUSD = _accCompanyCurrencyRateHelper.ConvertAmountInToCurrency(CurrencyId, EnumsHelper.GetKeyValue(CurrencyConstants.USD), (DateTime)TransactionDate, _amountCopy);
                            }
                            else
                            {
                                // Same value as amount above.
                                AmountUSD = _amountCopy / rate.Value;
                            }



                            // Uses the company helper for euro only if it has a rate for this pair
                            // and date, and otherwise uses the euro history row. If there is no
                            // euro row, AmountEuro keeps its previous value.
                            if (!isAltrRateApplicable && _accCompanyCurrencyRateHelper != null && _accCompanyCurrencyRateHelper.IsAccCompanyRateApplicable)
                            {
                                if (_accCompanyCurrencyRateHelper.CheckIfRateAvailable(CurrencyId, EnumsHelper.GetKeyValue(CurrencyConstants.EURO), (DateTime)TransactionDate))
                                {
                                    AmountEuro = _accCompanyCurrencyRateHelper.ConvertAmountInToCurrency(CurrencyId, EnumsHelper.GetKeyValue(CurrencyConstants.EURO), (DateTime)TransactionDate, _amountCopy);
                                }
                                else
                                {
                                    var getCurrencyHisDetailEuro = _currencyRates.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EURO)).FirstOrDefault();
                                    if (getCurrencyHisDetailEuro != null)
                                    {
                                        // The float rate is turned into a decimal through its
                                        // string form rather than a cast. The result is rounded to
                                        // two places.
                                        AmountEuro = amount * decimal.Parse(getCurrencyHisDetailEuro.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                                        AmountEuro = decimal.Round(AmountEuro, 2);
                                    }
                                }
                            }
                            else
                            {
                                var getCurrencyHisDetailEuro = _currencyRates.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EURO)).FirstOrDefault();
                                if (getCurrencyHisDetailEuro != null)
                                {
                                    // On this path AmountUSD was computed as _amountCopy / rate,
                                    // so it equals amount.
                                    AmountEuro = AmountUSD * decimal.Parse(getCurrencyHisDetailEuro.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float);
                                    AmountEuro = decimal.Round(AmountEuro, 2);
                                }
                            }

                            //For Base Currency
                            if (_accountingCompanyDetails.CoyCurr == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                // AmountUSD is rounded only at the end of this block, so the base
                                // amount copied here is the unrounded USD figure.
                                AmountBase = AmountUSD;
                                isAmountBaseAdded = true;
                            }
                            else if (!isAltrRateApplicable && _accCompanyCurrencyRateHelper != null && _accCompanyCurrencyRateHelper.IsAccCompanyRateApplicable)
                            {
                                // Base currency via the company helper, falling back to the base
                                // currency's history row times the USD equivalent.
                                if (_accCompanyCurrencyRateHelper.CheckIfRateAvailable(CurrencyId, _accountingCompanyDetails.CoyCurr, (DateTime)TransactionDate))
                                {
                                    AmountBase = _accCompanyCurrencyRateHelper.ConvertAmountInToCurrency(CurrencyId, _accountingCompanyDetails.CoyCurr, (DateTime)TransactionDate, _amountCopy);
                                }
                                else
                                {
                                    var getCurrencyHisDetailBase = _currencyRates.Where(x => x.CurId == _accountingCompanyDetails.CoyCurr).FirstOrDefault();
                                    if (getCurrencyHisDetailBase != null)
                                    {
                                        AmountBase = decimal.Round(amount * decimal.Parse(getCurrencyHisDetailBase.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float), 2);
                                    }
                                }

                                // Marked as set even when neither the helper nor a history row
                                // supplied a value, so the loop below will not try again.
                                isAmountBaseAdded = true;
                            }

                            //For Local Currency
                            if (_accountingCompanyDetails.CoyLocalCurr == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                // Same unrounded-copy rule as the base amount above.
                                AmountLocal = AmountUSD;
                                isAmountLocalAdded = true;
                            }
                            else if (!isAltrRateApplicable && _accCompanyCurrencyRateHelper != null && _accCompanyCurrencyRateHelper.IsAccCompanyRateApplicable)
                            {
                                // Local currency follows the same helper-then-history-row order as
                                // the base currency.
                                if (_accCompanyCurrencyRateHelper.CheckIfRateAvailable(CurrencyId, _accountingCompanyDetails.CoyLocalCurr, (DateTime)TransactionDate))
                                {
                                    AmountLocal = _accCompanyCurrencyRateHelper.ConvertAmountInToCurrency(CurrencyId, _accountingCompanyDetails.CoyLocalCurr, (DateTime)TransactionDate, _amountCopy);
                                }
                                else
                                {
                                    var getCurrencyHisDetail = _currencyRates.Where(x => x.CurId == _accountingCompanyDetails.CoyLocalCurr).FirstOrDefault();
                                    if (getCurrencyHisDetail != null)
                                    {
                                        AmountLocal = decimal.Round(amount * decimal.Parse(getCurrencyHisDetail.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float), 2);
                                    }
                                }
                                // As with the base amount, the flag is set whether or not a value
                                // was found.
                                isAmountLocalAdded = true;
                            }

                            // Fills in the base and local amounts that no branch above has set,
                            // scanning every rate row and skipping rows without a rate.
                            foreach (CurrencyHistoryDetail dr in _currencyRates)
                            {
                                if (dr != null && dr.CrhRate != null)
                                {
                                    // Base from USD times the base currency's rate. For example,
                                    // 1000 USD at a rate of 0.9 gives 900.00.
                                    if (!isAmountBaseAdded && dr.CurId == _accountingCompanyDetails.CoyCurr && _accountingCompanyDetails.CoyCurr != CurrencyId)
                                    {
                                        AmountBase = decimal.Round(AmountUSD * decimal.Parse(dr.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float), 2);
                                    }
                                    else if (dr.CurId == CurrencyId && _accountingCompanyDetails.CoyCurr == CurrencyId)
                                    {
                                        // Not gated by isAmountBaseAdded. Whenever the base
                                        // currency is the transaction currency and it has a rate
                                        // row, the base amount becomes the entered amount rounded,
                                        // replacing any value set above.
                                        AmountBase = decimal.Round(_amountCopy, 2);
                                    }
                                    // Local currency uses the same rules as the base currency.
                                    // _amountCopy / rate repeats the USD equivalent, and the
                                    // local-equals-transaction-currency branch is not gated by its
                                    // flag either.
                                    if (!isAmountLocalAdded && dr.CurId == _accountingCompanyDetails.CoyLocalCurr && _accountingCompanyDetails.CoyLocalCurr != CurrencyId)
                                    {
                                        AmountLocal = ((_amountCopy / (decimal)rate) * decimal.Parse(dr.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float));
                                        AmountLocal = decimal.Round((decimal)AmountLocal, 2);
                                    }
                                    else if (dr.CurId == CurrencyId && _accountingCompanyDetails.CoyLocalCurr == CurrencyId)
                                    {
                                        AmountLocal = decimal.Round(_amountCopy, 2);
                                    }
                                }
                            }

                            // Rounding is done last so that the euro, base and local values above
                            // were derived from the full-precision USD figure.
                            AmountUSD = decimal.Round(AmountUSD, 2);

                        }
                        else
                        {
                            // No alternate rate and no history rate for the transaction currency
                            // on this date. The user is alerted with the currency and formatted
                            // date.
                            VMService.DialogService.Alert(string.Format(Messages.NoValidHistoricalDateFoundForCurrencyMessage,
                                CurrencyId, TransactionDate.Value.ToString(Constants.ApplicationDateFormat)));

                            // Resets the entry so that an amount with no valid rate cannot remain.
                            // CurrencyId and Amount become null, AmountBase becomes null, and the
                            // other converted fields become zero.
                            CurrencyId = null;
                            Amount = null;
                            AmountBase = null;
                            AmountLocal = (decimal)0.0;
                            AmountUSD = (decimal)0.0;
                            AmountEuro = (decimal)0.0;
                        }
                    }
                    else
                    {
                        // For Changed Base Currency (non USD)
                        float? rate = null;
                        // On this path the rate is held as float, so an alternate rate is narrowed
                        // from decimal to float.
                        if (AlternateRate != null && AlternateRate.Value != decimal.Zero)
                        {
                            rate = (float)AlternateRate.Value;
                        }
                        else if (_currencyRates.Any(item => item.CurId == CurrencyId))
                        {
                            // Any guarantees a matching row exists, but its CrhRate may still be
                            // null, which sends control to the alert branch.
                            rate = (_currencyRates.FirstOrDefault(item => item.CurId == CurrencyId).CrhRate);
                        }

                        if (rate != null)
                        {
                            // A transaction already in USD or euro is copied directly. Otherwise
                            // the target rate is divided by the transaction rate. If there is no
                            // USD or euro row, that amount keeps its previous value.
                            if (CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                AmountUSD = decimal.Round(_amountCopy, 2);
                            }
                            else if (_currencyRates.FirstOrDefault(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD))?.CrhRate != null)
                            {
                                var currencyHistoryDetailUSD = _currencyRates.FirstOrDefault(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD)).CrhRate;
                                // Cross rate through the group currency. For example, 200 units
                                // with a transaction rate of 2 and a USD rate of 0.5 gives 200 ×
                                // (0.5 / 2) = 50.00.
                                AmountUSD = decimal.Round(_amountCopy * (decimal.Parse(currencyHistoryDetailUSD.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(rate.ToString(), System.Globalization.NumberStyles.Float)), 2);
                            }

                            if (CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.EURO))
                            {
                                AmountEuro = decimal.Round(_amountCopy, 2);
                            }
                            else if (_currencyRates.FirstOrDefault(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EURO))?.CrhRate != null)
                            {
                                var currencyHistoryDetailEuro = _currencyRates.FirstOrDefault(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EURO)).CrhRate;
                                AmountEuro = decimal.Round(_amountCopy * (decimal.Parse(currencyHistoryDetailEuro.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(rate.ToString(), System.Globalization.NumberStyles.Float)), 2);
                            }

                            //For Base Currency
                            if (_accountingCompanyDetails.CoyCurr == CurrencyId)
                            {
                                // The base currency is checked in this order: same as the
                                // transaction currency, then USD, then euro (reusing amounts
                                // already worked out), then its own history row.
                                AmountBase = decimal.Round(_amountCopy, 2);
                            }
                            else if (_accountingCompanyDetails.CoyCurr == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                            {
                                AmountBase = AmountUSD;
                            }
                            else if (_accountingCompanyDetails.CoyCurr == EnumsHelper.GetKeyValue(CurrencyConstants.EURO))
                            {
                                AmountBase = AmountEuro;
                            }
                            else if (_currencyRates.Any(x => x.CurId == _accountingCompanyDetails.CoyCurr))
                            {
                                var currencyHistoryDetailEuro = _currencyRates.FirstOrDefault(x => x.CurId == _accountingCompanyDetails.CoyCurr).CrhRate;
                                AmountBase = decimal.Round(_amountCopy * (decimal.Parse(currencyHistoryDetailEuro.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(rate.ToString(), System.Globalization.NumberStyles.Float)), 2);
                            }

                            //For Local Currency
                            if (!string.IsNullOrWhiteSpace(_accountingCompanyDetails.CoyLocalCurr))
                            {
                                // The local amount is skipped when the company has no local
                                // currency. It otherwise follows the base order, with an extra
                                // reuse of AmountBase when local and base currencies match.
                                if (_accountingCompanyDetails.CoyLocalCurr == CurrencyId)
                                {
                                    AmountLocal = decimal.Round(_amountCopy, 2);
                                }
                                else if (_accountingCompanyDetails.CoyLocalCurr == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
                                {
                                    AmountLocal = AmountUSD;
                                }
                                else if (_accountingCompanyDetails.CoyLocalCurr == EnumsHelper.GetKeyValue(CurrencyConstants.EURO))
                                {
                                    AmountLocal = AmountEuro;
                                }
                                else if (_accountingCompanyDetails.CoyLocalCurr == _accountingCompanyDetails.CoyCurr)
                                {
                                    AmountLocal = AmountBase;
                                }
                                else if (_currencyRates.Any(x => x.CurId == _accountingCompanyDetails.CoyLocalCurr))
                                {
                                    var currencyHistoryDetailEuro = _currencyRates.FirstOrDefault(x => x.CurId == _accountingCompanyDetails.CoyLocalCurr).CrhRate;
                                    // Same cross-rate formula as for USD. If no row matches,
                                    // AmountLocal keeps its previous value.
                                    AmountLocal = decimal.Round(_amountCopy * (decimal.Parse(currencyHistoryDetailEuro.ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(rate.ToString(), System.Globalization.NumberStyles.Float)), 2);
                                }
                            }
                        }
                        else
                        {
                            // Same alert and reset as on the USD path when no rate can be found.
                            VMService.DialogService.Alert(string.Format(Messages.NoValidHistoricalDateFoundForCurrencyMessage,
                                CurrencyId, TransactionDate.Value.ToString(Constants.ApplicationDateFormat)));
                            CurrencyId = null;
                            Amount = null;
                            AmountBase = null;
                            AmountLocal = (decimal)0.0;
                            AmountUSD = (decimal)0.0;
                            AmountEuro = (decimal)0.0;
                        }
                    }

                    // Runs after conversion and also after the reset, so listeners see both
                    // outcomes. It is not reached when the guard fails or the rate list is empty.
                    if (onAmountChanged != null)
                    {
                        onAmountChanged.Invoke();
                    }
                }
            }
        }
        #endregion Methods
        /// <summary>
        /// When the debit account has an auxiliary, runs the shared auxiliary selection logic with
        /// the debit lookups and account, then copies the wrapper's underlying entity onto the
        /// entity's debit account so that the saved record matches the selection. Nothing happens
        /// when the debit account or its auxiliary is null.
        /// </summary>
        private void OnChangeOfDebitAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper debitAuxiliaryListLookupWrapper)
        {
            if (DebitAccount != null && DebitAccount.Auxiliary != null)
            {
                OnChangeOfAuxiliarySelectedItem(auxType, DebitAuxiliaryLookups, DebitAccount);
                base.Entity.DebitAccount.Auxiliary = DebitAccount.Auxiliary.Entity;
            }
        }
    }
   
}
