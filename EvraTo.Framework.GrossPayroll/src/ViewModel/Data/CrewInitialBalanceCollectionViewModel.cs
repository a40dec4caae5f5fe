/*
 * Loads the initial balances for a payroll summary request and turns each crew member's balance
 * into an editable row with one amount column per client accumulator mapping. RefreshItems fetches
 * the balances and, if no column definitions exist yet, builds them once through GenerateColumns.
 * It then gives each row its own copies of those definitions, filled by matching HeaderId against
 * the row's transaction details. Rows are appended to the collection and numbered from 1. Each
 * row's command-change notification is forwarded through RaiseCommandChanges to the public
 * RaiseCommandChanged action.
 */
using Spire.Xls.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewInitialBalanceCollectionViewModel : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        /// <summary>
        /// Invoked by RaiseCommandChanges, which every loaded row calls through its own
        /// RaiseCommandChanged delegate.
        /// </summary>
        public Action RaiseCommandChanged;
        /// <summary>
        /// When null, RefreshItems loads nothing. GenerateColumns reads its ClientId, but only
        /// after a load that required this request to be set.
        /// </summary>
        private PayrollSummaryRequest _parameter;


        #region Properties

        /// <summary>
        /// Shared column definitions that act as templates for each row's columns; they are built
        /// once and reused on later refreshes while the list is non-empty.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get
            {
                return _dynamicColumnList;
            }
            set
            {
                Set(() => DynamicColumnList, ref _dynamicColumnList, value);
            }
        }

        private bool _isColumnLoaded = false;
        public bool IsColumnLoaded
        {
            get
            {
                return _isColumnLoaded;
            }
            set
            {
                Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }
        #endregion Properties

        #region Constructors

        public CrewInitialBalanceCollectionViewModel(INavigationContext context, PayrollSummaryRequest parameter) : base(context)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// The design-time constructor leaves _parameter null, so RefreshItems adds no rows.
        /// </summary>
        public CrewInitialBalanceCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // if design mode do nothing
            if (IsInDesignMode)
            {
                return;
            }
        }
        #endregion Constructors

        #region Methods

        public override async Task RefreshItems(CancellationToken token)
        {
            // Stays null when there is no request or the call is cancelled; the row-building block
            // below is then skipped.
            List<CrewEarningDeductionSummaryResponse> initialBalances = null;
            // Balanced by the RemoveIsBusy call at the end of the method.
            AddIsBusy();
            try
            {
                if (_parameter != null)
                {
                    initialBalances = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewInitialBalanceList(_parameter, token);
                }


            }
            catch (OperationCanceledException)
            {
            }
            List<CrewTransactionContracViewModel> _localCrewList = null;
            if (initialBalances != null && initialBalances.Any())
            {
                if (_localCrewList == null)
                {
                    _localCrewList = new List<CrewTransactionContracViewModel>();
                }
                _localCrewList.Clear();
                _localCrewList.AddRange(initialBalances.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)));

                // If the mapping request returned nothing last time, the list is empty and
                // building the columns is tried again here.
                if (DynamicColumnList == null || !DynamicColumnList.Any())
                {
                    await GenerateColumns();
                }

                _localCrewList.ToList().ForEach(x => {

                    // Each row gets its own column objects, so amounts and dirty state are kept
                    // per row. Identifier ties each cell to its crew member, a blank group text
                    // becomes null, and dirty changes are reported to the row's ColumnsDirty.
                    x.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(DynamicColumnList.Select(z => new DeductionGenericColumn(NavigationContext)
                    {
                        Identifier = x.CrewId,
                        HeaderGroupName = z.HeaderGroupName,
                        HeaderGroupText = !string.IsNullOrWhiteSpace(z.HeaderGroupText)?z.HeaderGroupText.ToUpper() : null,
                        Header = z.Header,
                        HeaderId = z.HeaderId,
                        ContentTemplate = z.ContentTemplate,
                        FooterStyle = z.FooterStyle,
                        Amount = GetAmount(z,x),
                        IsDirtyRequired = true,
                        OnDirtyChanged = x.ColumnsDirty,
                    }).ToList());

                    x.SetStartMarkDirty();
                    x.RaiseCommandChanged = RaiseCommandChanges;
                });
                // Appends the new rows and marks the columns as loaded.
                AddRange(_localCrewList);
                IsColumnLoaded = true;
            }


            if (this.Any())
            {
                var count = 0;
                // Numbers every item in the collection in order, including items that were already
                // present; three rows get 1, 2 and 3.
                this.ToList().ForEach(x =>
                {
                    x.SerialNumber = ++count;

                });
            }

            RemoveIsBusy();


        }

        protected override void RaiseCommandChanges()
        {
            RaiseCommandChanged?.Invoke();
        }

        /// <summary>
        /// Returns the Amount of the first transaction detail whose HeaderId equals the column's.
        /// It returns null when the column, its id, the row, its entity or its details are missing,
        /// or when nothing matches. For example, details A=100 and B=50 with column B give 50.
        /// </summary>
        private decimal? GetAmount(DeductionGenericColumn header, CrewTransactionContracViewModel item)
        {
            // Check for null values
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null
                && item.Entity.CrewTransactionDetails != null && item.Entity.CrewTransactionDetails.Any(x => x.HeaderId == header.HeaderId))
            {
                return item.Entity.CrewTransactionDetails.FirstOrDefault(x => x.HeaderId == header.HeaderId).Amount;
            }

            return null;
        }

        private async Task GenerateColumns()
        {
            // The list is replaced with an empty one before the request, so a cancelled or empty
            // result leaves no columns.
            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();
            List<ClientAccumulatorMappingDetail> result = null;
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Uses the view model's current cancellation token, not the token passed to
                // RefreshItems.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientAccumulatorMappingById(_parameter.ClientId, token);


            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Creates one column per mapping, in the order returned, all under one group.
                // PsnId becomes the HeaderId that GetAmount matches against the transaction
                // details.
                foreach (var item in result)
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = item.PsnId,
                        HeaderGroupName = "ACCUMULATORSDETAILS",
                        HeaderGroupText = "ACCUMULATORS DETAILS",
                        GroupHeaderStyle = "AmountGroupHeaderStyle",
                        Header = item.PSNName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        ContentEditTemplate = "AmountEditCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",

                    });
                }
            }


        }
        #endregion Methods

        #region Cleanup

        /// <summary>
        /// Nulls all fields and clears all property values.
        /// </summary>
        public override void Cleanup()
        {
            // Clear the fields
            if (RaiseCommandChanged != default(Action))
            {
                RaiseCommandChanged = null;
            }
            if (_parameter != default(PayrollSummaryRequest))
            {
                _parameter = null;
            }
            // The column list's own Cleanup runs before the reference is dropped.
            if (DynamicColumnList != default(SpecialisedObservableCollection<DeductionGenericColumn>))
            {
                DynamicColumnList.Cleanup();
                DynamicColumnList = null;
            }
            // Call the base class cleanup method
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
