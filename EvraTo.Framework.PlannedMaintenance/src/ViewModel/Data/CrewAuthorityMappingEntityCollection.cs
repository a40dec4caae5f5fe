/*
 * Loads and shows the crew authority mappings for one vessel and one MLA id, and lets the user
 * delete the selected mappings. Refresh fetches the mapping details through the work-planning
 * service and wraps each row in a view model. The delete command is enabled only when at least one
 * row is selected and the module permission is granted. A successful delete shows an alert,
 * broadcasts a refresh message and reloads the list. Every service call raises the busy count
 * before it starts and lowers it in a finally block.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CrewAuthorityMappingEntityCollection : BaseEntityCollection<CrewAuthorityMappingDetailResponseViewModel>
    {
        /// <summary>
        /// Set once by the constructor and sent with every fetch; the vessel id is held here and
        /// the MLA id in _mlaId.
        /// </summary>
        private string _vesselId;
        private string _mlaId;
        /// <summary>
        /// Filled only by GetLocations. It starts as an empty list there, so it stays non-null even
        /// when that call is cancelled.
        /// </summary>
        private List<WorkPlanningLocationDetail> _workPlanningLocations;
        private RelayCommand _deleteCrewCommand;
        public RelayCommand DeleteCrewCommand
        {
            get
            {
                // Created on first read and reused afterwards; CanDeleteCrew decides whether it
                // can run.
                return _deleteCrewCommand ?? (_deleteCrewCommand = new RelayCommand(DeleteCrew, CanDeleteCrew));
            }
        }
        public CrewAuthorityMappingEntityCollection(Common.Services.INavigationContext navigationContext, string vesId, string mlaId) : base(navigationContext)
        {
            _mlaId = mlaId;
            _vesselId = vesId;
        }

        protected override async Task Refresh(CancellationToken token)
        {
            await GetMappedCrews(token);
        }

        /// <summary>
        /// Selection decides whether delete is enabled, so the command re-queries CanDeleteCrew on
        /// every selection change. Because the property getter creates the command when it is
        /// missing, this check always passes.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (DeleteCrewCommand != null)
            {
                DeleteCrewCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        private async Task GetMappedCrews(CancellationToken token)
        {
            List<CrewAuthorityMappingDetailResponse> response = null;
            AddIsBusy();
            // A cancelled fetch is swallowed and leaves response null, so nothing is added to the
            // list.
            try
            {
                var request = new CrewAuthorityMappingDetailRequest { MlaId = _mlaId, VesselId = _vesselId };
                response = await VMService.DataService.SSWorkPlanningAPI.GetCrewAuthorityMappingDetail(request, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Each response row becomes its own view model that shares this collection's
                // navigation context. An empty or null response adds nothing.
                AddRange(response.Select(x => new CrewAuthorityMappingDetailResponseViewModel(x, NavigationContext, false)));

            }
        }
        private bool CanDeleteCrew()
        {
            // All three conditions must hold: the list exists, at least one row is selected, and
            // the security key lookup for the module reports Permission. The key string is passed
            // exactly as written.
            return Items != null && Items.Any(x => x.IsSelected) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "70E98421-791B-4EB9-981E-A1EAE2CF9C38").Permission;
        }
        private void DeleteCrew()
        {
            if (Items != null && Items.Any(x => x.IsSelected))
            {
                // Started without being awaited, so the command returns before the delete request
                // completes.
                _ = DeleteCrewAsync();
            }
        }

        private async Task DeleteCrewAsync()
        {
            var request = new DeleteCrewAuthorityRequest();
            if (Items != null && Items.Any(crew => crew.IsSelected))
            {
                // Collects the CamId of every selected row. When nothing is selected, CamIds keeps
                // its initial value and the check below skips the call.
                request.CamIds = Items.Where(x => x.IsSelected).Select(x => x.CamId).ToList();
            }

            if (request.CamIds != null && request.CamIds.Any())
            {
                DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.DeleteCrewAuthorityMapping(request, GetCurrentCancellationToken());
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Any non-null response triggers the success alert, the broadcast and the reload.
                // A cancelled call leaves response null and skips all three.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Crew(s) deleted successfully.");
                    // Sends true under the "RefreshAssignedAuthoritiesList" token so other view
                    // models registered for it can reload.
                    Messenger.Default.Send(true, "RefreshAssignedAuthoritiesList");
                    Refresh();
                }
            }
        }

        private async Task GetLocations(CancellationToken token)
        {
            AddIsBusy();
            // Reset before the await, so a cancelled call leaves an empty list rather than the
            // previous contents.
            _workPlanningLocations = new List<WorkPlanningLocationDetail>();
            try
            {
                _workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_deleteCrewCommand != null)
            {
                // Drops the command reference before the base cleanup runs; a later read of
                // DeleteCrewCommand would build a new one.
                _deleteCrewCommand = null;
            }
            base.Cleanup();
        }
    }
}
