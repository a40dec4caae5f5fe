/*
 * Side list of pay centres. Filter state moves from PayCenterFilterViewModel into a
 * ClientSetUpListFilter through the ApplyFilterAction callback, and each change triggers Refresh,
 * which calls GetItems with that filter. Messages under "PayCenterRefreshToken" also trigger
 * Refresh. Each selection change broadcasts the pay centre's CenId under "CenterIdUpdated".
 * SetSelectedPaycenter lets callers pick an item by CenId. Cleanup unregisters the message handler
 * and disposes of the side filter.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class PaycenterMaintainerItemsViewModel : SideListViewModel<CostCenterDetailViewModel>
    {
        #region Private fields
        private ClientSetUpListFilter _searchFilter;
        private PayCenterFilterViewModel _sideFilter;
        #endregion
        #region public properties
        public PayCenterFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }
        #endregion
        #region Constructor
        public PaycenterMaintainerItemsViewModel(INavigationContext context, string title) : base(context, title)
        {
            // Created before InitialiseFilter, because GetStatusFilter writes IsActive into it.
            _searchFilter = new ClientSetUpListFilter();
            InitialiseFilter();
            Messenger.Default.Register<CostCenterDetailViewModel>(this, "PayCenterRefreshToken", Refresh);
        }

        public PaycenterMaintainerItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Pay Centre")
        {
            if (IsInDesignMode)
            {
                SideFilter = new PayCenterFilterViewModel(NavigationContext);
                SideFilter.IsSearchVisible = true;
                SideFilter.SearchText = "Oceanic Star";
            }
        }

        #endregion

        #region overrides
        /// <summary>
        /// Ignores the paging in request and returns the service's full list as one ScrollResult. A
        /// null, empty or cancelled result gives EmptyResult.
        /// </summary>
        protected override async Task<ScrollResult<System.Collections.Generic.List<CostCenterDetailViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            System.Collections.Generic.List<CostCenterDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCostCenterSideDetailsList(_searchFilter, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally {  RemoveIsBusy(); }
            if (result != null && result.Any())
            {
                return new ScrollResult<System.Collections.Generic.List<CostCenterDetailViewModel>>(result.Select(x => new CostCenterDetailViewModel(x, NavigationContext)).ToList(), 1, result.Count, result.Count, 1);
            }
            return ScrollResult<System.Collections.Generic.List<CostCenterDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (this.SelectedItem != null)
            {
                // Sent before the base handling runs, under the "CenterIdUpdated" token.
                Messenger.Default.Send<string>(SelectedItem.CenId, "CenterIdUpdated");
            }
            base.OnSelectedItemChanged();
        }
        #endregion
        #region methods
        /// <summary>
        /// Selects the first item whose CenId equals cenId, using a case-sensitive match. If none
        /// matches it takes the first item, which is null for an empty list. Null Items leaves the
        /// selection as it is.
        /// </summary>
        public void SetSelectedPaycenter(string cenId)
        {
            if (Items != null)
            {
                if (Items.Any(x => !string.IsNullOrWhiteSpace(x.CenId) && x.CenId.Equals(cenId)))
                    SelectedItem = Items.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CenId) && x.CenId.Equals(cenId));
                else
                    SelectedItem = Items.FirstOrDefault();
            }
        }
        private void InitialiseFilter()
        {
            // The guard means the filter and its handler are made only once; the handler re-reads
            // status, copies the search text and reloads.
            if (SideFilter == null)
            {
                SideFilter = new PayCenterFilterViewModel(NavigationContext);
                // Applied before the first Refresh, so the first load already uses the Active-only
                // default.
                GetStatusFilter();

                SideFilter.ApplyFilterAction += () =>
                {
                    GetStatusFilter();
                    _searchFilter.SearchText = SideFilter.SearchText;
                    Refresh();
                };
            }
            Refresh();
        }
        /// <summary>
        /// Sets IsActive only when some but not all status values are checked: true if the first
        /// checked one, in menu order, is Active, otherwise false. With none or all checked it sets
        /// IsActive to null. For example, the start state with only Active checked gives true when
        /// the enum has more than one value. If no "Status" group is found, IsActive is not
        /// touched.
        /// </summary>
        private void GetStatusFilter()
        {
            if (SideFilter.Status != null && SideFilter.Status.Items != null)
            {
                var StatusFilter = SideFilter.Status.Items.Where(x => x != null).Any(x => x.Label.Equals("Status")) ? SideFilter.Status.Items.Where(x => x != null && x.Label.Equals("Status")).FirstOrDefault() : null;
                if (StatusFilter != null && StatusFilter.Items != null && StatusFilter.Items.Any())
                {
                    if (StatusFilter.Items.Count() != StatusFilter.Items.Where(x => x.IsChecked).Count() && StatusFilter.Items.Any(x => x.IsChecked))
                    {
                        _searchFilter.IsActive = StatusFilter.Items.FirstOrDefault(x => x.IsChecked) != null && StatusFilter.Items.FirstOrDefault(x => x.IsChecked).Label.Equals(PayCenterStatus.Active.GetDescription()) ? true : false;
                    }
                    else
                    {
                        _searchFilter.IsActive = null;
                    }
                }
            }
        }
        #endregion methods
        #region Protected Methods
        /// <summary>
        /// SideFilter.Cleanup also clears ApplyFilterAction, so the handler made in
        /// InitialiseFilter no longer refers to this instance.
        /// </summary>
        public override void Cleanup()
        {
            _searchFilter = null;
            // Unregisters with the same "PayCenterRefreshToken" used at registration.
            Messenger.Default.Unregister<CostCenterDetailViewModel>(this, "PayCenterRefreshToken", Refresh);
            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
