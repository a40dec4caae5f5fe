/*
 * Drives the screen that closes one hazardous-occurrence action. RefreshAsync reads the navigation
 * parameter, loads the action detail and the responsibility lookup at the same time, and marks the
 * action's current responsibility. It then builds the close request and the crew, rank and user
 * lookups. Selection callbacks from the responsibility list and from those lookups write into the
 * close request and clear fields that belong to the other responsibility sources. Save validates
 * the request and sends it without awaiting; on success it shows a message, invokes the caller's
 * callback with true and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    public class CloseHazoccActionViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback supplied through HazOcsParameter; it is invoked, with true, only after the
        /// service reports a successful close.
        /// </summary>
        private Action<bool> OnSaveAction;
        private string _vesselId;
        private DateTime? _incidentDate;
        private string _iaeId;
        /// <summary>
        /// Built once, on the first refresh, and subscribed to so that every property change
        /// re-evaluates SaveCommand.
        /// </summary>
        private CloseHazoccActionRequestViewModel _closeActionRequest;
        /// <summary>
        /// Items in this list carry the OnSelectedResponsibilityChanged callback, so picking one
        /// here drives which fields of the close request are kept or cleared.
        /// </summary>
        private SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> _responsibilityList;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private RankLookupControlViewModel _rankLookup;
        private UserLookupControlViewModel _userLookup;
        /// <summary>
        /// Primary role name of the user picked in UserLookup, or null when no user is picked.
        /// </summary>
        private string _selectedRole;
        /// <summary>
        /// Built from the same lookup result as ResponsibilityList but with separate item objects
        /// and no callback; it is used to mark the action's existing responsibility after loading.
        /// </summary>
        private SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> _actionToBeTakenResponsibilityList;
        private HazoccActionDetailViewModel _action;

        #region Get Set Properties

        public CloseHazoccActionRequestViewModel CloseActionRequest
        {
            get { return _closeActionRequest; }
            set { Set(() => CloseActionRequest, ref _closeActionRequest, value); }
        }

        public SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> ResponsibilityList
        {
            get { return _responsibilityList; }
            set { Set(() => ResponsibilityList, ref _responsibilityList, value); }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        public UserLookupControlViewModel UserLookup
        {
            get { return _userLookup; }
            set { Set(() => UserLookup, ref _userLookup, value); }
        }

        public string SelectedRole
        {
            get { return _selectedRole; }
            set { Set(() => SelectedRole, ref _selectedRole, value); }
        }

        public SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> ActionToBeTakenResponsibilityList
        {
            get { return _actionToBeTakenResponsibilityList; }
            set { Set(() => ActionToBeTakenResponsibilityList, ref _actionToBeTakenResponsibilityList, value); }
        }

        public HazoccActionDetailViewModel Action
        {
            get { return _action; }
            set { Set(() => Action, ref _action, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave is re-queried whenever RaiseCommandChanges runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        public CloseHazoccActionViewModel()
                : base("Close Action", "Close Action")
        {
        }

        /// <summary>
        /// When the parameter is not a HazOcsParameter, the vessel, action id, incident date and
        /// callback keep the values from any earlier refresh.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is HazOcsParameter param)
            {
                _vesselId = param.VesselId;
                _iaeId = param.IaeId;
                _incidentDate = param.IncidentDate;
                this.OnSaveAction = param.OnSaveAction;
            }
            // Marks the view busy and gives both fetches one shared fresh cancellation token.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The two loads run concurrently. Each one swallows its own cancellation, so a
                // cancel still lets WhenAll complete, and the finally block clears the busy flag
                // even if a fetch throws something else.
                await Task.WhenAll(
                    GetHazoccActionDetail(token),
                    GetVesAttributeLookupDetailsAsync(token)
                );
            }
            finally
            {
                RemoveIsBusy();
            }
            //Get details for data retrieved
            if (ActionToBeTakenResponsibilityList != null && ActionToBeTakenResponsibilityList.Any() && Action != null
                                 && !string.IsNullOrWhiteSpace(Action.VlkIdResponsibility))
            {
                // Matches the action's responsibility id against the lookup items; if several
                // items share the id, only the first one is marked.
                var selectedResponsibility =
                      ActionToBeTakenResponsibilityList.FirstOrDefault(
                          x => x.VlkId == Action.VlkIdResponsibility);

                if (selectedResponsibility != null)
                {
                    selectedResponsibility.IsSelected = true;
                }
                
                // Each flag is true only when the action's id equals that source's key. For
                // example, an id equal to the Office key gives IsOfficeSelected true and the other
                // two false, while an id that matches no key leaves all three false.
                Action.IsShipStaffSelected =
                    EnumsHelper.GetKeyValue(
                        EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource.ShipStaff) ==
                    Action.VlkIdResponsibility;
                Action.IsOfficeSelected =
                    EnumsHelper.GetKeyValue(
                        EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource.Office) ==
                    Action.VlkIdResponsibility;
                Action.IsThirdPartySelected =
                    EnumsHelper.GetKeyValue(
                        EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource.ThirdParty) ==
                    Action.VlkIdResponsibility;
            }


            // Runs after the loads so the request can copy Action's date. The request and crew
            // lookup are built only once, but the rank and user lookups are replaced on every
            // refresh.
            InitialiseCloseHazoccActionRequest();
            InitialiseCrewLookup();
            InitialiseRankLookup();
            InitialiseUserLookup();
        }

        #region Override Methods

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so there may be nothing to notify yet.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Leaves Action unchanged when the id is blank, the call is cancelled or the service
        /// returns null.
        /// </summary>
        async Task GetHazoccActionDetail(CancellationToken token)
        {
            HazoccActionDetail actionDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_iaeId))
                {
                    actionDetail =
                           await VMService.DataService.VesselHazoccService.GetHazoccActionDetailById(_iaeId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            if (actionDetail != null)
            {
                Action = new HazoccActionDetailViewModel(actionDetail, NavigationContext);
            }
        }
        async Task GetVesAttributeLookupDetailsAsync(CancellationToken token)
        {
            // Asks for only the Responsibility lookup code.
            var request = new VesselAttributeLookupRequest
            {
                LookupCode = new List<string>
                                                            {
                                                                EnumsHelper.GetKeyValue(VesselAttributeLookup.Responsibility)
                                                            }
            };

            List<VesselAttributeLookupResponse> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselAttributeLookup(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }

            if (result != null && result.Any())
            {
                // Two independent sets of item view models are created from one result, so
                // selection state set on one list's items does not appear on the other's.
                ActionToBeTakenResponsibilityList = new SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel>(NavigationContext, result.Select(x => new VesselAttributeLookupResponseViewModel(x, NavigationContext)));
                ResponsibilityList = new SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel>(NavigationContext, result.Select(x => new VesselAttributeLookupResponseViewModel(x, NavigationContext)
                {
                    OnSelected = OnSelectedResponsibilityChanged
                }));
            }
            else
            {
                // Only ResponsibilityList is cleared on an empty or cancelled result;
                // ActionToBeTakenResponsibilityList keeps any earlier value.
                ResponsibilityList = null;
            }
        }

        #region Response events

        void OnSelectedResponsibilityChanged(VesselAttributeLookupResponseViewModel model)
        {
            // Reacts only to an item becoming selected with a non-blank id, and only once the
            // close request exists; deselection changes nothing.
            if (model != null && !string.IsNullOrWhiteSpace(model.VlkId) && model.IsSelected && CloseActionRequest != null)
            {
                CloseActionRequest.IsShipStaffSelected =
                    EnumsHelper.GetKeyValue(
                        EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource.ShipStaff) ==
                    model.VlkId;
                CloseActionRequest.IsOfficeSelected =
                    EnumsHelper.GetKeyValue(
                        EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource.Office) ==
                    model.VlkId;
                CloseActionRequest.IsThirdPartySelected =
                    EnumsHelper.GetKeyValue(
                        EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource.ThirdParty) ==
                    model.VlkId;
                // The chosen id is stored even if it matches none of the three sources, in which
                // case no fields are cleared below.
                CloseActionRequest.VlkIdClosedBy = model.VlkId;


                // Ship staff keeps the crew choice and clears the user and third-party details;
                // office keeps the user and clears crew and third-party details; third party keeps
                // its name and position and clears crew and user.
                if (CloseActionRequest.IsShipStaffSelected)
                {
                    if (UserLookup != null && UserLookup.SelectedItem != null)
                    {
                        UserLookup.SelectedItem = null;
                    }
                    CloseActionRequest.ThirdPartyFirstName = null;
                    CloseActionRequest.ThirdPartyLastName = null;
                    CloseActionRequest.ActionClosedByThirdPartyPosition = null;
                }
                else if (CloseActionRequest.IsOfficeSelected)
                {
                    if (CrewLookup != null && CrewLookup.SelectedItem != null)
                    {
                        CrewLookup.SelectedItem = null;
                    }
                    CloseActionRequest.CrewFirstName = null;
                    CloseActionRequest.CrewLastName = null;
                    CloseActionRequest.ThirdPartyFirstName = null;
                    CloseActionRequest.ThirdPartyLastName = null;
                    CloseActionRequest.ActionClosedByThirdPartyPosition = null;
                }
                else if (CloseActionRequest.IsThirdPartySelected)
                {
                    if (CrewLookup != null && CrewLookup.SelectedItem != null)
                    {
                        CrewLookup.SelectedItem = null;
                    }
                    if (UserLookup != null && UserLookup.SelectedItem != null)
                    {
                        UserLookup.SelectedItem = null;
                    }
                    CloseActionRequest.CrewFirstName = null;
                    CloseActionRequest.CrewLastName = null;
                }
            }
        }

        #endregion

        #region Data Initialisation

        /// <summary>
        /// Does nothing once a request exists, so a later refresh keeps the user's edits and dirty
        /// state. If the action detail did not load, ActionDate is null.
        /// </summary>
        void InitialiseCloseHazoccActionRequest()
        {
            if (CloseActionRequest == null)
            {
                var request = new CloseHazoccActionRequest
                {
                    IaeIds = new List<string>
                                                    {
                                                        _iaeId
                                                    }
                };
                CloseActionRequest = new CloseHazoccActionRequestViewModel(request, NavigationContext) { IncidentDate = _incidentDate, ActionDate = _action?.ActionDate };
                // Any change, including the dirty flag, re-raises CanExecute so SaveCommand
                // enables as soon as the request is edited.
                CloseActionRequest.PropertyChanged += CloseActionRequest_PropertyChanged;
            }
        }

        private void CloseActionRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        void InitialiseCrewLookup()
        {
            if (CrewLookup == null)
            {
                // The lookup's transaction date is the incident date without its time, or today
                // when no incident date was passed; an incident at 14:30 on a given day becomes
                // midnight of that day.
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true)
                {
                    VesselId = _vesselId,
                    SelectedTransactionDate = _incidentDate.HasValue ? _incidentDate.Value.Date : DateTime.Now.Date
                };
            }

        }

        void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (_closeActionRequest != null)
            {

                // A crew entry is accepted when it has either a permanent id or a temporary id;
                // anything else is treated as a cleared selection.
                if (selectedCrew != null && selectedCrew.Entity != null && (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
                {
                    _closeActionRequest.ActionClosedByCrwId = selectedCrew.Entity.CrewId;
                    _closeActionRequest.ActionClosedByCrwIdTp = selectedCrew.Entity.CrewTempId;
                    _closeActionRequest.CrewFirstName = selectedCrew.Entity.FirstName;
                    _closeActionRequest.CrewLastName = selectedCrew.Entity.LastName;
                    // NewCrewId is null when CrewNotFound is set. Otherwise it takes the permanent
                    // id if that is non-blank, else the temporary id. For example, a blank
                    // permanent id with temporary id "T1" gives "T1".
                    _closeActionRequest.NewCrewId = !_closeActionRequest.CrewNotFound ? !string.IsNullOrWhiteSpace(_closeActionRequest.ActionClosedByCrwId) ? _closeActionRequest.ActionClosedByCrwId : _closeActionRequest.ActionClosedByCrwIdTp : null;
                    if (RankLookup != null)
                    {
                        // Pre-fills the rank lookup from the chosen crew member, using the crew's
                        // rank short code as the description shown.
                        RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>()
                        {
                            Entity = new SearchCrewRankResponse()
                            {
                                RankId = selectedCrew.Entity.RankId,
                                RankDescription = selectedCrew.Entity.RankShortCode
                            }
                        };
                    }
                }
                else
                {
                    _closeActionRequest.ActionClosedByCrwId = null;
                    _closeActionRequest.ActionClosedByCrwIdTp = null;
                    _closeActionRequest.CrewFirstName = null;
                    _closeActionRequest.CrewLastName = null;
                    _closeActionRequest.NewCrewId = null;
                    // Clearing the crew also clears any rank that was shown.
                    if (RankLookup != null && RankLookup.SelectedItem != null)
                    {
                        RankLookup.SelectedItem = null;
                    }
                }
            }
        }

        void InitialiseRankLookup()
        {
            // A rank selection writes its RankId into the request; clearing it writes null.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
        }

        void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (CloseActionRequest != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    CloseActionRequest.ActionClosedByCrewRankId = selectedItem.Entity.RankId;
                }
                else
                {
                    CloseActionRequest.ActionClosedByCrewRankId = null;
                }
            }
        }

        void InitialiseUserLookup()
        {
            // Department selection is enabled for this lookup.
            UserLookup = new UserLookupControlViewModel(NavigationContext, selectedItemChanged: UserLookupSelectionChanged)
            {
                CanSelectDepartment = true
            };
        }

        void UserLookupSelectionChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (CloseActionRequest != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    // Both the user id and the role identifier come from the picked user, and the
                    // primary role name is shown separately through SelectedRole.
                    CloseActionRequest.ActionClosedByUserId = selectedItem.Entity.UserId;
                    CloseActionRequest.ActionClosedByRoleId = selectedItem.Entity.RoleIdentifier;
                    SelectedRole = selectedItem.Entity.UserPrimaryRoleName;
                }
                else
                {
                    CloseActionRequest.ActionClosedByUserId = null;
                    CloseActionRequest.ActionClosedByRoleId = null;
                    SelectedRole = null;
                }
            }
        }

        #endregion

        #region Command Methods
        /// <summary>
        /// Saving needs an existing request that has been edited; field validation is left to Save.
        /// </summary>
        public bool CanSave()
        {
            return _closeActionRequest != null && _closeActionRequest.IsDirty;
        }

        /// <summary>
        /// Blocks closing while a load or the close call holds the busy flag.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        void Save()
        {
            // If validation fails, nothing is sent. The close call is started without awaiting, so
            // Save returns at once and any exception other than cancellation raised inside
            // CloseActions is not seen here.
            if (_closeActionRequest != null && _closeActionRequest.Validate())
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                CloseActions();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }
        }

        #endregion

        #region Service Methods
        async Task CloseActions()
        {
            AddIsBusy();
            // Uses its own fresh token, like RefreshAsync.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // If the call is cancelled, this default instance is what the success check below
            // inspects.
            UpdateResponse<bool> response = new UpdateResponse<bool>();
            try
            {
                response = await VMService.DataService.VesselHazoccService.CloseHazoccActions(_closeActionRequest.Entity, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // On failure or cancellation, no message is shown here and the view stays open for
            // another attempt.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Selected Action Closed successfully.");
                if (OnSaveAction != null)
                {
                    // The caller is notified before the view closes.
                    OnSaveAction(true);
                }
                CloseAfterSave();
            }
        }

        #endregion

        #region Object Cleanup

        /// <summary>
        /// Each child view model is cleaned up and its field is nulled so a second call skips it;
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_action != null)
            {
                _action.Cleanup();
                _action = null;
            }
            if (_closeActionRequest != null)
            {
                _closeActionRequest.Cleanup();
                _closeActionRequest = null;
            }
            if (_responsibilityList != null)
            {
                _responsibilityList.Cleanup();
                _responsibilityList = null;
            }
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }
            if (_userLookup != null)
            {
                _userLookup.Cleanup();
                _userLookup = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
