/*
 * Loads crew initial balances for a multi-vessel payroll request and shows each crew row with one
 * amount column per accumulator configured for the client. RefreshItems fetches the crew rows,
 * builds the shared column template through GenerateColumns if it is not there yet, and then gives
 * each row its own copy of the columns filled with that crew's amounts. Edits in a row reach the
 * owner through the public RaiseCommandChanged delegate, which each row calls back through
 * RaiseCommandChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewInitialBalanceCollectionViewModel_MV : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        /// <summary>
        /// Set by the owning view; RaiseCommandChanges invokes it when it is not null, and Cleanup
        /// clears it.
        /// </summary>
        public Action RaiseCommandChanged;
        private PayrollSummaryRequest _parameter;

        /// <summary>
        /// Column template shared by all rows: one entry per accumulator. Rows never hold these
        /// instances; they get new columns copied from them.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get => _dynamicColumnList;
            set => Set(() => DynamicColumnList, ref _dynamicColumnList, value);
        }

        private bool _isColumnLoaded;
        public bool IsColumnLoaded
        {
            get => _isColumnLoaded;
            set => Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
        }

        private int _crewCount;
        public int CrewCount
        {
            get => _crewCount;
            set => Set(() => CrewCount, ref _crewCount, value);
        }

        public CrewInitialBalanceCollectionViewModel_MV(INavigationContext context, PayrollSummaryRequest parameter) : base(
            context)
        {
            _parameter = parameter;
        }
        /// <summary>
        /// Design-time constructor: _parameter stays null, so RefreshItems fetches nothing and
        /// leaves the collection empty.
        /// </summary>
        public CrewInitialBalanceCollectionViewModel_MV() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// A cancelled fetch is swallowed and leaves result null, so nothing is added; serial
        /// numbers are still renumbered over whatever the collection already holds.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            List<CrewEarningDeductionSummaryResponse> result = null;
            AddIsBusy();
            try
            {
                if (_parameter != null)
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI
                        .GetCrewInitialBalanceList_MV(_parameter, token);
            }
            catch (OperationCanceledException)
            {
                
            }

            List<CrewTransactionContracViewModel> crewList = null;
            if (result != null)
            {
                if (result.Any())
                {
                    if (crewList == null)
                    {
                        crewList = new List<CrewTransactionContracViewModel>();
                    }

                    crewList.Clear();
                    crewList.AddRange(result.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)));

                    // The template is built only once; later refreshes reuse it unless Cleanup has
                    // cleared it. If the mapping call returns nothing, the template stays empty
                    // and rows get no columns.
                    if (DynamicColumnList == null || !DynamicColumnList.Any())
                    {
                        await GenerateColumns();
                    }

                    crewList.ToList().ForEach(x =>
                    {
                        // Each column carries the row's CrewId as its Identifier and reports edits
                        // to that row through ColumnsDirty.
                        x.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(DynamicColumnList.Select(z => new DeductionGenericColumn(NavigationContext)
                        {
                            Identifier = x.CrewId,
                            HeaderGroupName = z.HeaderGroupName,
                            HeaderGroupText = !string.IsNullOrWhiteSpace(z.HeaderGroupText) ? z.HeaderGroupText.ToUpper() : null,
                            Header = z.Header,
                            HeaderId = z.HeaderId,
                            ContentTemplate = z.ContentTemplate,
                            FooterStyle = z.FooterStyle,
                            Amount = GetAmount(z, x),

                            IsDirtyRequired = true,
                            OnDirtyChanged = x.ColumnsDirty,
                        }).ToList());
                        // Called after the columns are assigned, so the row's clean baseline
                        // includes the loaded amounts.
                        x.SetStartMarkDirty();
                        x.RaiseCommandChanged = RaiseCommandChanges;
                    });

                    AddRange(crewList);

                    // Counts distinct crews, so several rows for one CrewId count once; for
                    // example, rows for crews 7, 7 and 9 give 2.
                    CrewCount = crewList.GroupBy(x => x.CrewId).Count();
                    IsColumnLoaded = true;
                }
            }

            // Numbers every item in collection order starting at 1, for example 1, 2, 3 for three
            // rows.
            if (this.Any())
            {
                var count = 0;
                this.ToList().ForEach(x => x.SerialNumber = ++count);
            }
            RemoveIsBusy();
        }

        protected override void RaiseCommandChanges()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Returns the Amount of the first transaction detail whose HeaderId matches the column's
        /// HeaderId, or null when the column has no id, the row has no entity or details, or
        /// nothing matches. For example, details A=5 and B=8 give 5 for column A and null for
        /// column C.
        /// </summary>
        private decimal? GetAmount(DeductionGenericColumn header, CrewTransactionContracViewModel item)
        {
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item?.Entity != null && item.Entity.CrewTransactionDetails != null &&
                item.Entity.CrewTransactionDetails.Any(x => x.HeaderId == header.HeaderId))
            {
                return item.Entity.CrewTransactionDetails.FirstOrDefault(x => x.HeaderId == header.HeaderId).Amount;
            }

            return null;
        }
        /// <summary>
        /// Replaces the template before fetching, so a cancelled or empty fetch leaves an empty
        /// template rather than a null one.
        /// </summary>
        private async Task GenerateColumns()
        {
            DynamicColumnList = new  SpecialisedObservableCollection<DeductionGenericColumn>();
            List<ClientAccumulatorMappingDetail> result = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                // This runs only from RefreshItems after a successful crew fetch, so _parameter is
                // not null here. It uses the collection's current token, not the one passed to
                // RefreshItems.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientAccumulatorMappingById(_parameter.ClientId, token);
            }
            catch (OperationCanceledException)
            {
            
            }
            finally
            {
              RemoveIsBusy();
            }
           
            if (result != null)
            {
                if (result.Any())
                {
                    foreach (ClientAccumulatorMappingDetail column in result)
                    {
                        // All accumulator columns share one header group. HeaderId takes PsnId,
                        // which is the key GetAmount matches against a row's transaction details.
                        DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                        {
                            HeaderId = column.PsnId,
                            HeaderGroupName = "ACCUMULATORSDETAILS",
                            HeaderGroupText = "ACCUMULATORS DETAILS",
                            GroupHeaderStyle = "AmountGroupHeaderStyle",
                            Header = column.PSNName.ToUpper(),
                            ContentTemplate = "AmountCellTemplate",
                            ContentEditTemplate = "AmountEditCellTemplate",
                            HeaderStyle = "DynamicColumnHeaderStyle"
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Clearing the template here makes the next RefreshItems build it again.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }

            if (_parameter != null)
            {
                _parameter = null;
            }

            if (DynamicColumnList != null)
            {
                DynamicColumnList.Cleanup();
                DynamicColumnList = null;
            }

            base.Cleanup();
        }
    }
}
