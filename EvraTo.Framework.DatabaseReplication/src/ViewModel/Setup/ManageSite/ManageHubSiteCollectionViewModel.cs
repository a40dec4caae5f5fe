/*
 * Shows a paged, scrollable list of replication sites and lets the user add a vessel or edit the
 * selected site through dialogs. GetItems reads the name and active-status filters stored by
 * SetFilters, sends them to the replication core API's GetAllSites, and wraps each returned site
 * in a ManageSiteDetailViewModel. Because the filters are read only when a fetch runs, callers set
 * them first and then refresh. Both dialogs get RefreshParentAfterSave as their callback, so the
 * list reloads after a save. The Edit command, which the context menu also uses, is enabled only
 * while a row is selected. Selection changes re-raise its CanExecute state.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite {
    using GalaSoft.MvvmLight.Command;
    using Microsoft.Practices.ObjectBuilder2;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;

    public class ManageHubSiteCollectionViewModel : BaseScrollCollection<ManageSiteDetailViewModel> {

        private string _vesselName;
        private bool? _isActive;


        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        public SpecialisedObservableCollection<MenuItem> ContextMenu {
            get {
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }

        private RelayCommand _editCommand;
        public RelayCommand EditCommand {
            get {
                // Created lazily with CanEditManageHubSite as its guard, so it is disabled until a
                // row is selected.
                return _editCommand ?? (_editCommand = new RelayCommand(EditManageHubSite, CanEditManageHubSite));
            }
        }

        private RelayCommand _addVesselCommand;
        public RelayCommand AddVesselCommand {
            get {
                return _addVesselCommand ?? (_addVesselCommand = new RelayCommand(AddVessel));
            }
        }

        public ManageHubSiteCollectionViewModel(INavigationContext context) : base(context, false) {
            AutoPage = true;
        }

        /// <summary>
        /// Passed to the add and edit dialogs as a callback, so the list reloads with the current
        /// filters once a dialog saves.
        /// </summary>
        private void RefreshParentAfterSave() {
            Refresh();
        }

        private void AddVessel() {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateAddVesselReplicationDialog(NavigationContext, RefreshParentAfterSave);
        }

        private bool CanEditManageHubSite() {
            return SelectedItem != null;
        }
        /// <summary>
        /// Reads SelectedItem without a null check, so it relies on the CanEdit guard for a
        /// non-null selection.
        /// </summary>
        private void EditManageHubSite() {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateEditHubSiteDetailDialog(NavigationContext, SelectedItem.Entity.VesselId, RefreshParentAfterSave);
        }

        /// <summary>
        /// The single menu entry reuses EditCommand, so it is enabled and disabled together with
        /// the toolbar edit action.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> InitialiseContextMenu() {
            return new SpecialisedObservableCollection<MenuItem> {
                 new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry"),EllipseSize =15 },
            };
        }

        /// <summary>
        /// Stores the filters without fetching anything. A null status means no status filter, and
        /// the new values apply on the next refresh.
        /// </summary>
        public void SetFilters(string siteName, bool? status) {
            _vesselName = siteName;
            _isActive = status;
        }

        private void RaiseCommandChanges() {
            if (EditCommand != null) EditCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Every selection change re-runs CanEditManageHubSite, so the Edit command follows whether
        /// a row is selected.
        /// </summary>
        protected override void OnSelectedItemChanged() {
            RaiseCommandChanges();
        }

        protected override async System.Threading.Tasks.Task<ScrollResult<List<ManageSiteDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token) {
            PagedResponse<List<ManageSiteDetail>> manageSiteDetail = null;
            try {
                var requestEntity = new ActiveSiteRequest() {
                    searchText = _vesselName,
                    isActive = _isActive
                };

                // Turns the base PagedRequest into a CorePagedRequest by a JSON round trip, which
                // copies the paging properties whose names match. The filter entity is then
                // attached as RequestEntity.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ActiveSiteRequest>>(JsonConvert.SerializeObject(request));

                pagedRequest.RequestEntity = requestEntity;

                // If the token is cancelled, the exception is swallowed and manageSiteDetail stays
                // null, so the method returns an empty result instead of throwing.
                manageSiteDetail = await VMService.DataService.ReplicationCoreAPI.GetAllSites(pagedRequest, token);
            } catch (OperationCanceledException) {
            }
            // A null response, a null Result or an empty list all lead to EmptyResult. Otherwise
            // the server's paging totals and page number are passed through unchanged.
            if (manageSiteDetail != null && manageSiteDetail.Result != null && manageSiteDetail.Result.Any()) {
                var vms = manageSiteDetail.Result.Select(x => new ManageSiteDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<ManageSiteDetailViewModel>>(vms, manageSiteDetail.TotalPages, manageSiteDetail.TotalRecords, manageSiteDetail.PageSize, manageSiteDetail.PageNumber);
            }
            return ScrollResult<List<ManageSiteDetailViewModel>>.EmptyResult();
        }

        public override void Cleanup() {
            if (ContextMenu != null) {
                ContextMenu.Cleanup();
                _contextMenu = null;
            }

            _editCommand = null;
            _addVesselCommand = null;

            // AutoPage is turned off before the base cleanup runs.
            AutoPage = false;
            base.Cleanup();
        }
    }
}
