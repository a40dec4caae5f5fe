/*
 * Loads the crew members mapped to certifying authorities for a request, shows them as selectable
 * rows, and lets the user delete the selected mappings. A refresh first fetches all work-planning
 * locations and then the mapped crews, so each row view model is built with those locations. Each
 * row's comma-separated location identifiers are then matched against its location list to
 * pre-select entries and set its selected counts. Deleting sends the selected rows' CamIds,
 * broadcasts a refresh message and reloads with the stored request.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{

    public class CertifiedCrewListCollection : BaseEntityCollection<CertifiedCrewListResponseViewModel>
    {
        /// <summary>
        /// Request last passed to RefreshMappedCrews, reused by GetMappedCrews and after a delete;
        /// it is null until that method is first called.
        /// </summary>
        private CertifiedCrewListRequest _request;
        /// <summary>
        /// Filled by GetLocations before the crew rows are built, and left empty if that load is
        /// cancelled.
        /// </summary>
        private List<WorkPlanningLocationDetail> _workPlanningLocations;

        RelayCommand _deleteCrewCommand;
        public RelayCommand DeleteCrewCommand
        {
            get
            {
                // Created on first access and cached; Cleanup clears the field, so a later access
                // builds a new command.
                return _deleteCrewCommand
                       ?? (_deleteCrewCommand = new RelayCommand(
                           DeleteCrew, CanDeleteCrew));
            }
        }

        public CertifiedCrewListCollection(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext)
        {
        }


        protected override async Task Refresh(CancellationToken token)
        {
            // Locations must load first because GetMappedCrews passes _workPlanningLocations into
            // every row it creates.
            await GetLocations(token);
            await GetMappedCrews(token);
        }
        protected override void OnSelectedItemChanged()
        {
            if(DeleteCrewCommand != null)
            {
                // Re-evaluates CanDeleteCrew so the delete command's enabled state follows the
                // selection.
                DeleteCrewCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }


        private async Task GetMappedCrews(CancellationToken token)
        {
            List<CertifiedCrewListResponse> response = null;
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released on
            // cancellation or on any other exception.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.GetMappedAuthorityCrewList(_request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation response stays null and no rows are added, but the loop below still
            // recalculates the rows already in Items.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new CertifiedCrewListResponseViewModel(x, NavigationContext, false, _workPlanningLocations)
                { LocationIds = x.LocationIds }));
            }

            var locs = new List<string>();
            foreach (var item in Items)
            {
                if (item.LocationIds != null)
                {
                    // For "A,B" locs becomes ["A","B"], and every location whose Identifier equals
                    // one of them exactly is marked selected; the split keeps spaces, so " B"
                    // would not match "B".
                    locs = item.LocationIds.Split(',').ToList();
                    foreach (var ll in item.LocationList)
                    {
                        foreach (var arr in locs)
                        {
                            if (ll.Entity.Item.Identifier == arr)
                            {
                                ll.Entity.IsSelected = true;
                            }
                        }
                    }
                }
                // Both counts receive the same number, which also counts entries that were already
                // selected, and entries with a null Entity are skipped.
                item.LocationList.SelectedItemCount = item.SelectedLocationsCount = item.LocationList.Count(x => x.Entity != null && x.Entity.IsSelected);
            }

        }


        private bool CanDeleteCrew()
        {
            // Delete is enabled only when at least one row is selected and the module's security
            // key grants permission.
            return Items != null && Items.Any(x => x.IsSelected)
                    && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "70E98421-791B-4EB9-981E-A1EAE2CF9C38").Permission;
        }
        private void DeleteCrew()
        {
            if (Items != null && Items.Any(x => x.IsSelected))
            {
                // The deletion task is started and not awaited, so the command returns at once.
                _ = DeleteCrewAsync();
            }
        }

        private async Task DeleteCrewAsync()
        {
            DeleteCrewAuthorityRequest request = new DeleteCrewAuthorityRequest();
            if (Items != null && Items.Any(crew => crew.IsSelected))
            {
                request.CamIds = Items.Where(x => x.IsSelected).Select(x => x.CamId).ToList();
            }
            // The service is called only for a non-empty list of selected CamIds.
            if (request.CamIds != null && request.CamIds.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.DeleteCrewAuthorityMapping
                        (request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // When a response comes back, the user is alerted, listeners on the
                // RefreshAssignedAuthoritiesList token are told to reload, and this list reloads
                // with the same request.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Crew(s) deleted successfully.");
                    Messenger.Default.Send(true, "RefreshAssignedAuthoritiesList");
                    RefreshMappedCrews(_request);
                }
            }
        }

        public void RefreshMappedCrews(CertifiedCrewListRequest request)
        {
            // The request is stored before the refresh so GetMappedCrews sends it.
            _request = request;
            Refresh();
        }

        private async Task GetLocations(CancellationToken token)
        {
            AddIsBusy();
            // Reset before the call so a cancelled fetch leaves an empty list instead of the
            // previous one.
            _workPlanningLocations = new List<WorkPlanningLocationDetail>();
            try
            {
                _workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        public override void Cleanup()
        {
            if (_deleteCrewCommand != null)
            {
                _deleteCrewCommand = null;
            }
            base.Cleanup();
        }
    }
}
