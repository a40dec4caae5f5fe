/*
 * Refreshes the extra-crew earning and deduction grid and the crew validation counts for a
 * multi-vessel payroll. The validation filter handler sets the chosen filter flag, then recounts
 * crew in the crew grid by exclusion and approval. The fetch method calls the gross payroll API
 * with FetchExtraCrewSummaryRequest. It then merges or replaces rows in
 * ExtraCrewTransactionSummaryResponseList, numbers them, builds each row's dynamic columns, and
 * derives balances and footers. It relies on shared state: _selectedExtraCrewId picks merge versus
 * replace, and _isFetchAfterAddCrew decides whether rows are appended and whether columns are
 * regenerated. Column generation must finish before rows are built, and final balances must exist
 * before footer totals are summed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource.Converters;
using Crew = EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel;
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Event Handler

        /// <summary>
        /// Sets only the flag matching the chosen filter; values outside these three cases change
        /// no flag but still trigger the recount below.
        /// </summary>
        private void OnValiadtionFilterChanged(PayrollValidationType type)
        {
            switch (type)
            {
                case PayrollValidationType.All:
                    All = true;
                    break;
                case PayrollValidationType.AwaitingValidation:
                    AwaitingValidation = true;
                    break;
                case PayrollValidationType.Validated:
                    Validated = true;
                    break;
            }

            // Counts only non-excluded crew when the include/exclude filter is active in payroll.
            // Awaiting plus validated always equals all; e.g. 5 crew, 1 excluded and 3 of the rest
            // approved gives All 4, Validated 3, Awaiting 1.
            if (CrewViewModel != null && CrewViewModel.CrewGridList != null && CrewViewModel.CrewGridList.Any() && CrewViewModel.IncludeExcludeTypeFilter != null && CrewViewModel.IncludeExcludeTypeFilter.IsActiveInPayroll)
            {
                AllCrewCount = CrewViewModel.CrewGridList.Count(x => !x.IsExcluded);
                AwaitingValidationCrewCount = CrewViewModel.CrewGridList.Count(x => !x.IsExcluded && !x.IsApproved);
                ValidatedCrewCount = CrewViewModel.CrewGridList.Count(x => !x.IsExcluded && x.IsApproved);
            }

            // Same counts over excluded crew only. If both filter flags are true, this block
            // overwrites the first. With an empty list or neither flag set, the counts keep their
            // earlier values.
            if (CrewViewModel != null && CrewViewModel.CrewGridList != null && CrewViewModel.CrewGridList.Any() && CrewViewModel.IncludeExcludeTypeFilter != null && CrewViewModel.IncludeExcludeTypeFilter.IsExcluded)
            {
                AllCrewCount = CrewViewModel.CrewGridList.Count(x =>x.IsExcluded);
                AwaitingValidationCrewCount = CrewViewModel.CrewGridList.Count(x => x.IsExcluded && !x.IsApproved);
                ValidatedCrewCount = CrewViewModel.CrewGridList.Count(x => x.IsExcluded && x.IsApproved);
            }
        }

        /// <summary>
        /// Does nothing while FetchExtraCrewSummaryRequest is null. The busy indicator covers only
        /// the API call, not the merging and column work that follows.
        /// </summary>
        private async Task FetchExtraCrewTransactionDetails()
        {
            if (FetchExtraCrewSummaryRequest != null)
            {
                var cancellationToken = base.GetCurrentCancellationToken();
                AddIsBusy();
                // The list is created lazily on a normal fetch only; a fetch after adding crew
                // expects the list to exist already.
                if (!_isFetchAfterAddCrew && ExtraCrewTransactionSummaryResponseList == null) ExtraCrewTransactionSummaryResponseList = new SpecialisedObservableCollection<ExtraCrewTransactionSummaryResponseViewModelWrapper>(NavigationContext);
                // Starts as an empty list so a cancelled call leaves an empty result rather than
                // null, which then takes the empty-result branch below.
                var extraCrewTransaction = new List<ExtraCrewTransactionSummaryResponse>();
                try
                {
                    extraCrewTransaction = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetOpenPayrollExtraCrewEarningDeductionSummary_MV(FetchExtraCrewSummaryRequest, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (extraCrewTransaction != null && extraCrewTransaction.Any())
                {
                    // With a crew selected, existing rows are updated in place by PECId, so row
                    // instances and selection survive the refresh.
                    if (!string.IsNullOrWhiteSpace(_selectedExtraCrewId) && ExtraCrewTransactionSummaryResponseList != null)
                    {
                        foreach (var item in extraCrewTransaction)
                        {
                            if (ExtraCrewTransactionSummaryResponseList.Any(x => x.PECId == item.PECId))
                            {
                                ExtraCrewTransactionSummaryResponseViewModel selectedCrew = ExtraCrewTransactionSummaryResponseList.FirstOrDefault(x => x.PECId == item.PECId);
                                selectedCrew.ObDays = item.ObDays;
                                selectedCrew.OTHours = item.OTHours;
                                selectedCrew.TravelDays = item.TravelDays;
                                selectedCrew.Entity.CrewTransactionDetails = item.CrewTransactionDetails;
                                // The refreshed values come from the server, so the row is marked
                                // unchanged.
                                selectedCrew.ClearIsDirty();
                            }
                            else if (_isFetchAfterAddCrew)
                            {
                                var response = new ExtraCrewTransactionSummaryResponseViewModelWrapper(item, NavigationContext);
                                ExtraCrewTransactionSummaryResponseList.Add(response);
                            }
                        }
                    }
                    else
                    {
                        // Without a selected crew the list is fully replaced by the new results.
                        if (ExtraCrewTransactionSummaryResponseList != null && ExtraCrewTransactionSummaryResponseList.Any()) ExtraCrewTransactionSummaryResponseList.Clear();
                        var responseList = extraCrewTransaction.Select(detail => new ExtraCrewTransactionSummaryResponseViewModelWrapper(detail, NavigationContext)).ToList();
                        ExtraCrewTransactionSummaryResponseList.AddRange(responseList);
                    }
                    if (ExtraCrewTransactionSummaryResponseList != null && ExtraCrewTransactionSummaryResponseList.Any())
                    {
                        // Selects the first row when no crew is selected, otherwise the row with
                        // the selected PECId, which is null if that row is gone.
                        ExtraCrewTransactionSummaryResponseList.SelectedItem = string.IsNullOrWhiteSpace(_selectedExtraCrewId) ? ExtraCrewTransactionSummaryResponseList.FirstOrDefault() : ExtraCrewTransactionSummaryResponseList.FirstOrDefault(x => x.PECId == _selectedExtraCrewId);
                        // Renumbers every row from 1 in list order, e.g. three rows become 1, 2,
                        // 3.
                        var srNo = 1;
                        ExtraCrewTransactionSummaryResponseList.ToList().ForEach(x =>
                        {
                            x.SerialNumber = srNo;
                            ++srNo;
                        });
                    }
                }
                else
                {
                    // An empty or cancelled result clears the grid on a normal fetch but keeps
                    // existing rows after adding crew.
                    if (!_isFetchAfterAddCrew)
                    {
                        if (ExtraCrewTransactionSummaryResponseList != null && ExtraCrewTransactionSummaryResponseList.Any())
                            ExtraCrewTransactionSummaryResponseList.Clear();
                    }
                }

                // Columns are regenerated only on a normal fetch; after adding crew the existing
                // DynamicColumnListForExtraCrew is reused.
                if (FetchExtraCrewSummaryRequest != null && !_isFetchAfterAddCrew)
                {
                    IsColumnForExtraDataLoaded = false;
                    await GenerateColumnsForExtraCrew();
                }

                // Each row gets a fresh column set, one entry per dynamic column, keyed to the
                // row's CrewId. The comment shown is the first transaction detail with the same
                // HeaderId and a non-blank comment.
                ExtraCrewTransactionSummaryResponseList.ToList().ForEach(x =>
                {
                    x.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(DynamicColumnListForExtraCrew.Select(z =>
                    new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = z.HeaderId,
                        Identifier = x.CrewId,
                        HeaderGroupName = z.HeaderGroupName,
                        HeaderGroupText = !string.IsNullOrWhiteSpace(z.HeaderGroupText) ? z.HeaderGroupText.ToUpper() : null,
                        Header = z.Header,
                        ContentTemplate = z.ContentTemplate,
                        FooterStyle = z.FooterStyle,
                        Amount = GetExtraCrewAmount(z, x),
                        FooterValue = z.FooterValue,
                        Comments = (x.Entity.CrewTransactionDetails != null && x.Entity.CrewTransactionDetails.Any(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments))) ? x.Entity.CrewTransactionDetails.FirstOrDefault(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments)).Comments : null
                    })
                    .ToList());
                    // FinalBalance is |Total Earnings| + |Total Expenses| - |Total Deduction|,
                    // matching headers case-insensitively and treating a missing column or null
                    // amount as zero; e.g. earnings -1000, expenses 200, deduction 300 gives 1000
                    // + 200 - 300 = 900.
                    x.FinalBalance = (x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", StringComparison.OrdinalIgnoreCase)) == null ? decimal.Zero : Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault())) + (x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", StringComparison.OrdinalIgnoreCase)) == null ? decimal.Zero : Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault())) - (x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", StringComparison.OrdinalIgnoreCase)) == null ? decimal.Zero : Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()));
                });

                if (ExtraCrewTransactionSummaryResponseList != null)
                {
                    // The grand footer sums every row's FinalBalance, counting null as zero.
                    FinalBalanceExtraCrewFooter = ExtraCrewTransactionSummaryResponseList.Sum(x => x.FinalBalance.GetValueOrDefault());
                    CalculateExtraCrewFooterTotals();
                }
                // Set even when the fetch returned nothing, so the grid leaves its loading state.
                IsColumnForExtraDataLoaded = true;
            }
        }

        /// <summary>
        /// Writes a formatted footer into every dynamic column. It reads each row's FinalBalance,
        /// so it must run after those are computed.
        /// </summary>
        private void CalculateExtraCrewFooterTotals()
        {
            if (DynamicColumnListForExtraCrew != null)
            {
                foreach (var column in DynamicColumnListForExtraCrew)
                {
                    decimal footerTotal = 0;
                    // Ordinary columns sum each row's amount for that column. The column whose
                    // header is "TOTAL", in any casing, sums row final balances instead.
                    if (column.Header.ToUpper() != "TOTAL") ExtraCrewTransactionSummaryResponseList.ToList().ForEach(detail => footerTotal += GetExtraCrewAmount(column, detail).GetValueOrDefault());
                    else ExtraCrewTransactionSummaryResponseList.ToList().ForEach(detail => footerTotal += (detail.FinalBalance ?? 0));

                    // The decimal total is turned into display text through the currency converter
                    // with 2 as its parameter.
                    column.FooterValue = Convert.ToString(new CurrencyFormatConverter().Convert(footerTotal, null, 2, null));
                }
            }
        }
        #endregion

    }
}
