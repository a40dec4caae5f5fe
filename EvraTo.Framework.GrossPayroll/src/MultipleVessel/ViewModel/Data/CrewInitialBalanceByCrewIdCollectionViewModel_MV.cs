/*
 * Loads crew initial balance rows for a payroll summary request and shows them as editable rows
 * whose columns come from the client's accumulator mapping. RefreshItems fetches the crew rows
 * through the gross payroll service. When the shared column list is empty, it first fills that
 * list through GenerateColumns. It then gives each row its own copy of those columns, with amounts
 * taken from the row's transaction details by HeaderId. Each row's command-change callback goes
 * through RaiseCommandChanges to the public RaiseCommandChanged action, and Cleanup drops that
 * action, the request and the column list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewInitialBalanceByCrewIdCollectionViewModel_MV : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        /// <summary>
        /// Set by the owner and invoked whenever any loaded row reports a command change; Cleanup
        /// sets it to null.
        /// </summary>
        public Action RaiseCommandChanged;

        private PayrollSummaryRequest _parameter;
        /// <summary>
        /// Template columns read when building rows; each row gets its own copies, so edits to a
        /// row's columns do not touch this list.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;
        private bool _isColumnLoaded;
        private int _crewCount;

        /// <summary>
        /// Copied into each row only when rows are created, so changing it later does not update
        /// rows already loaded.
        /// </summary>
        private bool _hasCrewListAccess;

        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get { return _dynamicColumnList; }
            set
            {
                Set(() => DynamicColumnList, ref _dynamicColumnList, value);
            }
        }

        public bool IsColumnLoaded
        {
            get { return _isColumnLoaded; }
            set
            {
                Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }

        public int CrewCount
        {
            get { return _crewCount; }
            set
            {
                Set(() => CrewCount, ref _crewCount, value);
            }
        }

        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set
            {
                Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
            }
        }

        /// <summary>
        /// Without a request, RefreshItems fetches nothing and only renumbers whatever items the
        /// collection already holds.
        /// </summary>
        public CrewInitialBalanceByCrewIdCollectionViewModel_MV(INavigationContext context, PayrollSummaryRequest parameter) : base(context)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Builds on a design-time navigation context and holds no request, so RefreshItems loads
        /// nothing.
        /// </summary>
        public CrewInitialBalanceByCrewIdCollectionViewModel_MV() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            List<CrewEarningDeductionSummaryResponse> crewList = null;

            // A cancelled fetch is caught and leaves crewList null, so no rows or columns are
            // added and the busy state is still released at the end.
            AddIsBusy();
            try
            {
                if (_parameter != null)
                {
                    crewList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewInitialBalanceByCrewIdList_MV(_parameter, token);
                }
            }
            catch (OperationCanceledException) { }

            List<CrewTransactionContracViewModel> _localCrewList = null;

            // A null or empty response skips building both rows and columns.
            if (crewList != null && crewList.Any())
            {
                if (_localCrewList == null)
                {
                    _localCrewList = new List<CrewTransactionContracViewModel>();
                }
                _localCrewList.Clear();
                _localCrewList.AddRange(
                                  crewList.Select(x =>
                                          new CrewTransactionContracViewModel(x, NavigationContext)
                                          {
                                              HasCrewListAccess = _hasCrewListAccess
                                          }));




                // Columns are fetched only while the template list is null or empty, and later
                // refreshes reuse a filled list. _parameter is non-null here because crewList can
                // only be set when it is.
                if (DynamicColumnList == null || !DynamicColumnList.Any())
                {
                    await GenerateColumns();
                }
                _localCrewList.ToList().ForEach(x =>
                {
                    // Each column copy carries the row's CrewId, its amount from GetAmount and the
                    // row's ColumnsDirty handler, so edits to the column reach the row.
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
                        OnDirtyChanged = x.ColumnsDirty
                    }).ToList());

                    x.SetStartMarkDirty();
                    x.RaiseCommandChanged = RaiseCommandChanges;
                });
                AddRange(_localCrewList);

                // Counts distinct crews, not rows: three rows with CrewIds 5, 5 and 7 give a count
                // of 2.
                CrewCount = _localCrewList.GroupBy(x => x.CrewId).Count();

                IsColumnLoaded = true;

            }

            // Numbers every item in the collection from 1 in its current order, so three items get
            // 1, 2 and 3.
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
        /// Returns the Amount of the first transaction detail whose HeaderId matches the column's.
        /// A blank HeaderId or no match gives null: details A=10 and B=5 give 10 for column A and
        /// null for column C.
        /// </summary>
        private decimal? GetAmount(DeductionGenericColumn header, CrewTransactionContracViewModel item)
        {
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null && item.Entity.CrewTransactionDetails != null && item.Entity.CrewTransactionDetails.Any(x => x.HeaderId == header.HeaderId))
            {
                return item.Entity.CrewTransactionDetails.FirstOrDefault(x => x.HeaderId == header.HeaderId).Amount;
            }
            return null;
        }

        /// <summary>
        /// Replaces the template list with an empty one before fetching, so a cancelled or empty
        /// fetch leaves it empty and the next refresh tries again.
        /// </summary>
        private async Task GenerateColumns()
        {
            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();
            List<ClientAccumulatorMappingDetail> accumulatorColumns = null;

            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                accumulatorColumns = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientAccumulatorMappingById(_parameter.ClientId, token);             

            }
            catch (OperationCanceledException)
            { } // DO nothing
            finally
            {
                RemoveIsBusy();
            }
            if (accumulatorColumns != null && accumulatorColumns.Any())
            {
                foreach (var column in accumulatorColumns)
                {
                    // Each accumulator mapping becomes one column keyed by its PsnId, with its
                    // name in upper case, and all of these columns share one accumulators group
                    // header.
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderId = column.PsnId, HeaderGroupName = "ACCUMULATORSDETAILS", HeaderGroupText = "ACCUMULATORS DETAILS", GroupHeaderStyle = "AmountGroupHeaderStyle", Header = column.PSNName.ToUpper(), ContentTemplate = "AmountCellTemplate", ContentEditTemplate = "AmountEditCellTemplate", HeaderStyle = "DynamicColumnHeaderStyle" });
                }
            }
        }

        /// <summary>
        /// After this, rows still wired to RaiseCommandChanges reach no handler, because
        /// RaiseCommandChanged is null.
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
