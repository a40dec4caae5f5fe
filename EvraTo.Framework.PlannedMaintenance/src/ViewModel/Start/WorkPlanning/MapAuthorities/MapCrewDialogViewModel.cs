/*
 * Lets the user pick crew certified for an authority and map them to a vessel. Refresh reads the
 * start parameter, fills the certificate text and note, and loads the certified crew list. The
 * list calls RaiseCommandChanges on edits, so MapCommand re-evaluates whether it can run. Running
 * the command gathers the selected, not yet mapped crew and their ticked locations into one save
 * request and sends it. On success it shows a notice, broadcasts a refresh for the
 * assigned-authorities list and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    public class MapCrewDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Kept from the last Refresh; GetCertifiedCrewDetails and MapCrewAsync read the vessel and
        /// authority ids from it.
        /// </summary>
        private PlannedMaintenanceStartParameter _parameter;
        private string _authorityCertificate;

        private CertifiedCrewListEditableCollection _certifiedCrewList;
        public CertifiedCrewListEditableCollection CertifiedCrewList
        {
            get { return _certifiedCrewList; }
            set { Set(() => CertifiedCrewList, ref _certifiedCrewList, value); }
        }

        public string AuthorityCertificate
        {
            get { return _authorityCertificate; }
            set { Set(() => AuthorityCertificate, ref _authorityCertificate, value); }
        }

        private string _note;
        public string Note
        {
            get { return _note; }
            set { Set(() => Note, ref _note, value); }
        }

        private RelayCommand _mapCommand;
        public RelayCommand MapCommand
        {
            get
            {
                return _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap));
            }
        }
        public MapCrewDialogViewModel() : base("Map Crew", "Map Crew")
        {
        }

        protected override void Refresh(object parameter)
        {
            _parameter = parameter as PlannedMaintenanceStartParameter;
            // Without a menu item there is no vessel id, so the texts and crew list keep their old
            // values; base.Refresh runs either way.
            if (_parameter != null && _parameter.MenuItem != null)
            {
                AuthorityCertificate = _parameter.AuthorityCertificate;
                // Reads the field just set through AuthorityCertificate; a null certificate is
                // joined as empty text.
                Note = "Following crew list have COW " + _authorityCertificate + " Certificate.";
                GetCertifiedCrewDetails();
            }
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (MapCommand != null)
            {
                MapCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void GetCertifiedCrewDetails()
        {
            CertifiedCrewListRequest request = new CertifiedCrewListRequest
            {
                MlaId = _parameter.MlaId,
                VesselId = _parameter.MenuItem.Identifier
            };

            if (CertifiedCrewList == null)
            {
                // Created once per dialog with the vessel id and RaiseCommandChanges as callback,
                // so selection edits update MapCommand's enabled state; later refreshes reuse it
                // and only reload its rows.
                CertifiedCrewList = new CertifiedCrewListEditableCollection(NavigationContext, _parameter.MenuItem.Identifier, RaiseCommandChanges);
            }
            CertifiedCrewList.RefreshCrewList(request);
        }

        private bool CanMap()
        {
            // Needs at least one row that is selected and not already mapped; for example, two
            // selected rows that are both mapped leave the command disabled.
            return CertifiedCrewList != null && CertifiedCrewList.Any(x => x.IsSelected && !x.IsMapped);
        }
        private void Map()
        {
            if (CertifiedCrewList != null && CertifiedCrewList.Any(crew => crew.IsSelected && !crew.IsMapped))
            {
                // The returned task is not awaited, so Map returns at once while the save goes on.
                var dummyTask = MapCrewAsync();
            }
        }

        private async Task MapCrewAsync()
        {
            SaveCrewAuthorityRequest request = new SaveCrewAuthorityRequest();

            // VesselId stays unset when there is no parameter or menu item.
            if (_parameter != null && _parameter.MenuItem != null)
            {
                request.VesselId = _parameter.MenuItem.Identifier;
            }

            if (CertifiedCrewList != null && CertifiedCrewList.Any(crew => crew.IsSelected && !crew.IsMapped))
            {
                List<MapCrewAuthorityRequest> savedrequest = new System.Collections.Generic.List<Common.Model.Marine.WorkPlanning.MapCrewAuthorityRequest>();
                foreach (var item in CertifiedCrewList.Where(crew => crew.IsSelected && !crew.IsMapped))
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

            // Nothing is sent when no rows qualified, for example when every selected crew member
            // is already mapped.
            if (request.SaveRequest != null && request.SaveRequest.Any())
            {
                UpdateResponse<SaveCrewAuthorityRequest> response = null;
                // Busy state is raised before the call and removed in finally, so it clears on
                // success, cancel or any other exception.
                AddIsBusy();
                try
                {
                    // A cancelled request leaves response null, so no notice appears and the
                    // dialog stays open; other exceptions propagate once the busy state is
                    // removed.
                    response = await VMService.DataService.SSWorkPlanningAPI.SaveCrewAuthorityMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Notice, "Crew(s) mapped successfully.");
                    // MVVM Light delivers this only to recipients registered for bool messages
                    // with this token, which lets the assigned-authorities list reload.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "RefreshAssignedAuthoritiesList");
                    CloseAfterSave();
                }
            }
        }

        public override void Cleanup()
        {
            if (_certifiedCrewList != null)
            {
                _certifiedCrewList.Clear();
                // Assigning the field rather than the property raises no change notification
                // during teardown.
                _certifiedCrewList = null;
            }
            if (_mapCommand != null)
            {
                _mapCommand = null;
            }
            base.Cleanup();
        }
    }
}
