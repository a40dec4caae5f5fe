/*
 * Drives a paged side list of wage scale summaries, filtered by search text and by a status choice
 * that only distinguishes active from the rest. The status choices come from the WageScaleStatus
 * enum at construction, and both picking a status and changing the filter text call Refresh. Page
 * loads and single-record refreshes share one busy-tracked API call. A "RefreshWageScaleDetail"
 * message carrying a header id replaces, adds or drops that one row without reloading the list.
 * Cleanup unregisters the message and releases the filter and status list.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class WageScaleMaintainerStartItemsViewModel : SideListViewModel<LookupViewModel>
    {
        private List<LookupViewModel> _wageScaleTemplateType;
        private LookupViewModel _selectedWageScaleTemplateType;
        private SideListFilterViewModel _sideListFilter;

        public List<LookupViewModel> WageScaleTemplateType
        {
            get
            {
                return _wageScaleTemplateType;
            }
            set
            {
                Set(() => WageScaleTemplateType, ref _wageScaleTemplateType, value);
            }
        }

        public LookupViewModel SelectedWageScaleTemplateType
        {
            get
            {
                return _selectedWageScaleTemplateType;
            }
            set
            {
                // Set returns true only when the value actually changes, so choosing the status
                // already selected does not reload the list.
                if (Set(() => SelectedWageScaleTemplateType, ref _selectedWageScaleTemplateType, value))
                {
                    Refresh();
                }
            }
        }

        public SideListFilterViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
        }

        #region Constructor

        public WageScaleMaintainerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Wage Scale Maintainer")
        {
            Messenger.Default.Register<string>(this, "RefreshWageScaleDetail", SingleRefreshAfterSave);

            // This runs before the filter is created, and selecting the first status already calls
            // Refresh. GetItems reads SideListFilter through a null check, so a load started at
            // this point runs with no search text.
            GetWageScaleType();

            _sideListFilter = new SideListFilterViewModel(NavigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
        }

        #endregion

        #region Initialize methods

        /// <summary>
        /// Blank or whitespace search text is sent as null, and other text is trimmed, so "  abc "
        /// searches for "abc".
        /// </summary>
        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            //Search text
            string searchText = SideListFilter?.SearchText == null ||
                               string.IsNullOrWhiteSpace(SideListFilter.SearchText)
                 ? null
                 : SideListFilter.SearchText.Trim();

            var result = await GetPayScaleHeaderSummaryPagedAsync(SetSearchRequest(request, searchText, null), token);
         
            if (result?.Result != null && result.Result.Any())
            {
                var items = result.Result.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                // Every non-empty page sets the selection to its first row, so loading a later
                // page also moves the selection.
                SelectedItem = items.FirstOrDefault();
                return new ScrollResult<List<LookupViewModel>>(
                    items,
                    result.TotalPages,
                    result.TotalRecords,
                    result.PageSize,
                    result.PageNumber);
            }
            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }

        #endregion

        #region Methods

        private void GetWageScaleType()
        {
            WageScaleTemplateType = new List<LookupViewModel>();

            // One lookup is added per enum value in declaration order, and the first one becomes
            // the default selection.
            foreach (var wageScaleType in (WageScaleStatus[])Enum.GetValues(typeof(WageScaleStatus)))
            {
                WageScaleTemplateType.Add(new LookupViewModel(new Lookup
                {
                    Identifier = wageScaleType.GetKeyValue(),
                    Description = wageScaleType.GetDescription()
                }, NavigationContext, false));
            }

            SelectedWageScaleTemplateType = WageScaleTemplateType.FirstOrDefault();
        }

        private async void SingleRefreshAfterSave(string payScaleHeaderId)
        {
            // Empty or whitespace ids from the message are ignored.
            if (string.IsNullOrWhiteSpace(payScaleHeaderId))
                return;

            if (NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }

            await RefreshAfterSave(payScaleHeaderId);
        }

        private async Task RefreshAfterSave(string payScaleHeaderId)
        {
            // Passing no paged request gives page 0 and filters by this id, but the active flag
            // from the current status still applies. A record that no longer matches that status
            // comes back empty and is dropped below.
            PagedResponse<List<Lookup>> response = await GetPayScaleHeaderSummaryPagedAsync(SetSearchRequest(null, null, payScaleHeaderId), GetCurrentCancellationToken());

            LookupViewModel existingItem = Items.FirstOrDefault(x => x.Identifier == payScaleHeaderId);

            if (response?.Result != null && response.Result.Any())
            {
                Lookup updatedItem = response.Result.FirstOrDefault();
                if (existingItem != null)
                {
                    // Removing and inserting at the same index keeps the row in place. A record
                    // not yet listed is appended at the end instead.
                    int index = Items.IndexOf(existingItem);
                    Remove(existingItem);
                    Insert(index, new LookupViewModel(updatedItem, NavigationContext));
                }
                else
                {
                    Add(new LookupViewModel(updatedItem, NavigationContext));
                }

                SelectedItem = Items.FirstOrDefault(x => x.Identifier == payScaleHeaderId);
                return;
            }

            // Nothing came back for this id, so any listed row for it is removed and the selection
            // moves to the first remaining row.
            if (existingItem != null)
            {
                Remove(existingItem);
                SelectedItem = Items.FirstOrDefault();
            }
        }

        private Common.Model.Crew.PayScaleHeaderSearchRequest SetSearchRequest(PagedRequest request, string searchText, string payScaleHeaderId)
        {
            // The page size is fixed at 1500, and the page number is 0 when there is no request.
            // IsActive is true only when the selected identifier equals the ActiveWageScale key.
            // Any other status, or no selection, sends false.
            var searchRequest = new EvraTo.Framework.Common.Model.Crew.PayScaleHeaderSearchRequest
            {
                PageSize = 1500,
                PageNumber = request?.PageNumber ?? 0,
                SearchText = searchText,
                PayScaleHeaderId = payScaleHeaderId,
                IsActive = SelectedWageScaleTemplateType != null &&
                    !string.IsNullOrWhiteSpace(SelectedWageScaleTemplateType.Identifier) &&
                    SelectedWageScaleTemplateType.Identifier == WageScaleStatus.ActiveWageScale.GetKeyValue()
            };
            return searchRequest;
        }

        /// <summary>
        /// Returns null when the call is cancelled, which is why callers check result?.Result.
        /// RemoveIsBusy sits in finally so the busy state is restored after every exit. Exceptions
        /// other than cancellation still reach the caller.
        /// </summary>
        private async Task<PagedResponse<List<Lookup>>> GetPayScaleHeaderSummaryPagedAsync(Common.Model.Crew.PayScaleHeaderSearchRequest searchRequest, CancellationToken token)
        {
            PagedResponse<List<Lookup>> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSCrewingAPI.GetPayScaleHeaderSummaryPaged(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
                //dont do anything – This is normal.
            }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }

        #endregion

        #region Events

        private void SideListFilter_FilterChanged(object sender, Framework.Common.Events.EventArgs<string> e)
        {
            Refresh();
        }

        #endregion

        #region Public methods

        public override void Cleanup()
        {
            // This uses the same token and handler as the registration in the constructor, so
            // saves no longer reach this instance after cleanup.
            Messenger.Default.Unregister<string>(this, "RefreshWageScaleDetail", SingleRefreshAfterSave);
            if (_wageScaleTemplateType != null)
            {
                _wageScaleTemplateType.Clear();
                _wageScaleTemplateType = null;
            }

            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            _selectedWageScaleTemplateType = null;
            base.Cleanup();
        }

        #endregion
    }
}
