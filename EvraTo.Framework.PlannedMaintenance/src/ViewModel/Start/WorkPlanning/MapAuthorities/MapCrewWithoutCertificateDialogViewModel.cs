/*
 * Lists crew for a vessel and MlaId through CrewAuthorityMappingEditableCollection and saves the
 * selected crew who are not yet mapped. Refresh stores the start parameter and the certificate,
 * then builds or reuses the collection and reloads it. The collection calls back into
 * RaiseCommandChanges, so MapCommand's enabled state follows the selection. Map starts
 * MapCrewAsync, which collects the qualifying crew into one save request; on success it alerts,
 * broadcasts a refresh message and closes the dialog. Cleanup empties the list and drops the
 * command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    /// <summary>
    /// Same mapping flow as the certified dialog, but lists crew without regard to certificates and
    /// loads them by vessel and MlaId.
    /// </summary>
    public class MapCrewWithoutCertificateDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set on every Refresh and read again by MapCrewAsync for the vessel id; it is null when
        /// the parameter is not a PlannedMaintenanceStartParameter.
        /// </summary>
        private PlannedMaintenanceStartParameter _parameter;
        private string _authorityCertificate;
        /// <summary>
        /// These hold the vessel id and MlaId the current CrewList was built with. They start as
        /// null, so the first Refresh always builds a collection.
        /// </summary>
        private object _crewVesselId;
        private object _crewMlaId;

        private CrewAuthorityMappingEditableCollection _crewList;
        public CrewAuthorityMappingEditableCollection CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public string AuthorityCertificate
        {
            get { return _authorityCertificate; }
            set { Set(() => AuthorityCertificate, ref _authorityCertificate, value); }
        }      

        private RelayCommand _mapCommand;
        public RelayCommand MapCommand
        {
            get
            {
                // Built on first read and cached until Cleanup clears the field; CanMap decides
                // whether it is enabled.
                return _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap));
            }
        }

        public MapCrewWithoutCertificateDialogViewModel() : base("Map Crew", "Map Crew")
        {
        }

        protected override void Refresh(object parameter)
        {
            _parameter = parameter as PlannedMaintenanceStartParameter;
            // Without a menu item there is no vessel id to load crew for, so the list is left as
            // it was.
            if (_parameter != null && _parameter.MenuItem != null)
            {
                AuthorityCertificate = _parameter.AuthorityCertificate;
                // Unlike the certified dialog, base.Refresh is not called here.
                GetCrewDetails();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (MapCommand != null)
            {
                MapCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void GetCrewDetails()
        {
            // object.Equals compares boxed ids by value and treats two nulls as equal. For
            // example, a list built for vessel 5 and MlaId "A" is reused when the refresh carries
            // 5 and "A", but rebuilt for 5 and "B".
            if (CrewList == null || !object.Equals(_crewVesselId, _parameter.MenuItem.Identifier) || !object.Equals(_crewMlaId, _parameter.MlaId))
            {
                // Vessel and MlaId are fixed when the collection is created, so it is created again
                // when either of them changes.
                _crewVesselId = _parameter.MenuItem.Identifier;
                _crewMlaId = _parameter.MlaId;
                CrewList = new CrewAuthorityMappingEditableCollection(NavigationContext, _parameter.MenuItem.Identifier, _parameter.MlaId, RaiseCommandChanges);
            }
            // The reload runs on every refresh, whether the collection was just created or reused.
            CrewList.Refresh();
        }

        private bool CanMap()
        {
            // Selecting only crew who are already mapped leaves Map disabled.
            return CrewList != null && CrewList.Any(x => x.IsSelected && !x.IsMapped);
        }
        private void Map()
        {
            if (CrewList != null && CrewList.Any(crew => crew.IsSelected && !crew.IsMapped))
            {
                // Fire-and-forget: the task is not awaited, so only cancellation inside
                // MapCrewAsync is handled.
                var dummyTask = MapCrewAsync();
            }
        }


        private async Task MapCrewAsync()
        {
            SaveCrewAuthorityRequest request = new SaveCrewAuthorityRequest();

            if (_parameter != null && _parameter.MenuItem != null)
            {
                request.VesselId = _parameter.MenuItem.Identifier;
            }

            if (CrewList != null && CrewList.Any(crew => crew.IsSelected && !crew.IsMapped))
            {
                // Each entry carries only the locations whose entity is selected. A crew with no
                // selected locations is still sent, with an empty LocationIds list.
                List<MapCrewAuthorityRequest> savedrequest = new System.Collections.Generic.List<Common.Model.Marine.WorkPlanning.MapCrewAuthorityRequest>();
                // Crew already mapped are skipped even when selected, so existing mappings are not
                // sent again.
                foreach (var item in CrewList.Where(crew => crew.IsSelected && !crew.IsMapped))
                {
                    MapCrewAuthorityRequest crew = new MapCrewAuthorityRequest()
                    {
                        CrewId = item.CrewId,
                        CrewIdTemp = item.CrewIdTemp,
                        MlaId = item.MlaId,
                        CamId = item.CamId,
                        LocationIds = item.LocationList.Where(x => x.Entity.IsSelected == true).Select(x => x.Entity.Item.Identifier).ToList()
                    };
                    savedrequest.Add(crew);
                }
                request.SaveRequest = savedrequest;
            }

            // The list is rebuilt at send time, so the command's earlier check does not guarantee
            // anything is sent here.
            if (request.SaveRequest != null && request.SaveRequest.Any())
            {
                UpdateResponse<SaveCrewAuthorityRequest> response = null;
                AddIsBusy();
                try
                {
                    // If the call is cancelled, response stays null, so no alert is shown and the
                    // dialog stays open.
                    response = await VMService.DataService.SSWorkPlanningAPI.SaveCrewAuthorityMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // When OperationSuccess is false, nothing is shown here and the dialog remains
                // open with its selection intact.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Notice, "Crew(s) mapped successfully.");
                    // Tells listeners on the "RefreshAssignedAuthoritiesList" token to reload the
                    // mapped list.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "RefreshAssignedAuthoritiesList");
                    CloseAfterSave();
                }
            }
        }

        public override void Cleanup()
        {
            if (_crewList != null)
            {
                // With CrewList null, the next Refresh on this instance builds a new collection
                // even if vessel and MlaId are unchanged.
                _crewList.Clear();
                _crewList = null;
            }
            if (_mapCommand != null)
            {
                // Clearing the field makes the next read of MapCommand create a new RelayCommand.
                _mapCommand = null;
            }
            base.Cleanup();
        }
    }
}
