/*
 * Shows a paged, scrolling list of replication packages, with commands to view a package's history
 * or tracking and to regenerate packages. A caller stores a filter through SetFilters, and the
 * base class then calls GetItems for each page. GetItems sends the paging values plus the filter
 * to GetPackageListPaged and wraps each result in a PackageDetailResponseViewModel. The filter's
 * package type is cached in _packageType at each fetch and passed to the history and tracking
 * dialogs. Selection changes re-evaluate all three commands' CanExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB
{
    public class SiteWisePackageCollectionViewModel : BaseScrollCollection<PackageDetailResponseViewModel>
    {
        private PackageDetailRequest _packageDetailSearchFilter;
        /// <summary>
        /// Holds the numeric key of the filter's package type, captured in GetItems. It stays 0
        /// until a fetch runs with a filter set, and Reset does not clear it.
        /// </summary>
        private int _packageType;

        #region Commands        
        private RelayCommand _viewHistoryForPackageCommand;
        private RelayCommand _regeneratePackageCommand;
        private RelayCommand _viewTrackingForPackageCommand;
        #endregion

        #region Command properties
        /// <summary>
        /// Commands are created on first read, so RaiseCommandChanges skips any command that is
        /// still null.
        /// </summary>
        public RelayCommand ViewHistoryForPackageCommand =>
            _viewHistoryForPackageCommand ?? (_viewHistoryForPackageCommand = new RelayCommand(this.ViewHistoryForPackage, this.CanViewHistoryForPackage));
        public RelayCommand RegeneratePackageCommand =>
            _regeneratePackageCommand ?? (_regeneratePackageCommand = new RelayCommand(this.RegeneratePackage, this.CanRegeneratePackage));
        public RelayCommand ViewTrackingForPackageCommand =>
            _viewTrackingForPackageCommand ?? (_viewTrackingForPackageCommand = new RelayCommand(this.ViewTrackingForPackage, this.CanViewTrackingForPackage));
        #endregion

        public SiteWisePackageCollectionViewModel(INavigationContext navigationContext)
          : base(navigationContext, false)
        {
            // Clears the busy state after each refresh completes, in addition to the clear in
            // GetItems' finally block.
            OnRefreshComplete += new System.Action(this.RemoveIsBusy);
        }

        public override void Refresh()
        {
            AutoPage = false;
            base.Refresh();
        }

        public override void Reset()
        {
            AutoPage = false;
            // After Reset the next fetch sends a null RequestEntity until SetFilters is called
            // again.
            _packageDetailSearchFilter = null;
            base.Reset();
        }

        #region Command Implementation        

        private bool CanViewTrackingForPackage()
        {
            return SelectedItems != null && SelectedItems.Count == 1;

        }

        private void ViewTrackingForPackage()
        {
            // Relies on CanViewTrackingForPackage having allowed exactly one selected item, so
            // item is not null here.
            var item = SelectedItems.FirstOrDefault();
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToShowPackageTrackingDialog(
                        NavigationContext, item.SiteId, item.PackageNo, item.PackageSubType, item.PackageGuid, _packageType);
        }

        private bool CanRegeneratePackage()
        {
            // Enabled only when at least one item is selected, every selected item is PLP, and
            // each has status Validated or ValidationWarning. Example: two PLP items, one
            // Validated and one with any other status, disable the command.
            return SelectedItems != null
                   && SelectedItems.Any()
                   && !SelectedItems.Any(x => x.PackageTypeId != Convert.ToInt32(PackageType.PLP.GetKeyValue()))
                   && !SelectedItems.Any(x => x.PackageStatusId != Convert.ToInt32(PackageOutStatus.Validated.GetKeyValue()) &&
                                              x.PackageStatusId != Convert.ToInt32(PackageOutStatus.ValidationWarning.GetKeyValue()));
        }

        private async void RegeneratePackage()
        {
            // GUIDs are sent as one comma-separated string, such as "g1,g2". Only the first
            // selected item's sub type is sent, whatever the others hold.
            var guids = string.Join(",", SelectedItems.Select(x => x.PackageGuid));
            var PackageTypeId = SelectedItems.Select(x => x.PackageSubType).FirstOrDefault();

            var result = false;
            AddIsBusy();
            try
            {
                var RegenerateOutPackagesRequest = new RegenerateOutPackagesRequest
                {
                    PackageGuids = guids,
                    PackageTypeId = PackageTypeId
                };
                // Any exception leaves result false, so the failure alert is shown.
                result = await VMService.DataService.ReplicationCoreAPI.RegenerateOutPackagesV2(RegenerateOutPackagesRequest, CreateCurrentCancelationToken());
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Package successfully marked for regeneration.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Package marking for regeneration failed.");
            }

            // The list reloads whether or not the regeneration succeeded.
            Refresh();
        }

        private bool CanViewHistoryForPackage()
        {
            return SelectedItems != null && SelectedItems.Count == 1;
        }

        private void ViewHistoryForPackage()
        {
            var item = SelectedItems.FirstOrDefault();
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToShowHistoryForPackageDialog(
                        NavigationContext, item.SiteId, item.PackageNo, item.PackageSubType, _packageType);
        }
        #endregion

        #region Protected Overrides

        protected override async Task<EvraTo.Framework.Common.ViewModel.ScrollResult<List<PackageDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_packageDetailSearchFilter != null)
            {
                // Value throws if the filter has no PackageType, and int.Parse throws if its key
                // value is not numeric.
                _packageType = int.Parse(_packageDetailSearchFilter.PackageType.Value.GetKeyValue());
            }

            PagedResponse<List<PackageDetailResponse>> newRecordHistory = null;
            // Busy is added only when not already set, but it is removed unconditionally in the
            // finally block.
            if (!IsBusy)
            {
                AddIsBusy();
            }
            try
            {
                // A JSON round-trip copies the paging values into a CorePagedRequest by matching
                // property names; the filter is attached afterwards.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<PackageDetailRequest>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = _packageDetailSearchFilter;
                newRecordHistory = await VMService.DataService.ReplicationCoreAPI.GetPackageListPaged(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves the response null, and a null response, a null Result or an
            // empty list all return EmptyResult. Exceptions other than cancellation propagate to
            // the caller.
            if (newRecordHistory != null && newRecordHistory.Result != null && newRecordHistory.Result.Any())
            {
                var vms = newRecordHistory.Result.Select(x => new PackageDetailResponseViewModel(x, NavigationContext)).ToList();
                return new EvraTo.Framework.Common.ViewModel.ScrollResult<List<PackageDetailResponseViewModel>>(vms, newRecordHistory.TotalPages,
                    newRecordHistory.TotalRecords, newRecordHistory.PageSize, newRecordHistory.PageNumber);
            }
            return EvraTo.Framework.Common.ViewModel.ScrollResult<List<PackageDetailResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<PackageDetailResponseViewModel> items)
        {
            // Command availability depends on the selection, so each command's CanExecute is
            // re-raised before the base handling.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        #endregion
        #region Helpers
        /// <summary>
        /// Only stores the filter; it takes effect on the next GetItems call, such as one started
        /// by Refresh.
        /// </summary>
        public void SetFilters(PackageDetailRequest searchFilter)
        {
            _packageDetailSearchFilter = searchFilter;
        }
        private void RaiseCommandChanges()
        {
            if (_viewHistoryForPackageCommand != null) _viewHistoryForPackageCommand.RaiseCanExecuteChanged();
            if (_regeneratePackageCommand != null) _regeneratePackageCommand.RaiseCanExecuteChanged();
            if (_viewTrackingForPackageCommand != null) _viewTrackingForPackageCommand.RaiseCanExecuteChanged();
        }
        #endregion
        #region Cleanup

        public override void Cleanup()
        {
            // Nulling the fields means any later read of a command property creates a new command
            // instance.
            _viewTrackingForPackageCommand = null;
            _viewHistoryForPackageCommand = null;
            _regeneratePackageCommand = null;
            _packageDetailSearchFilter = null;
            base.Cleanup();
        }

        #endregion




    }
}
