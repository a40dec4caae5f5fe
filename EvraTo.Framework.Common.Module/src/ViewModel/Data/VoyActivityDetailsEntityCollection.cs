/*
 * Loads a vessel's voyage activities awaiting port-call confirmation into a list, and offers add,
 * edit, confirm and delete commands on it. The create, edit and delete permission flags are set
 * once in the constructor from the passed control permissions, and only when voyage access was
 * granted; every command's can-execute check reads them. Adding first asks the vessel service
 * whether voyage setup is complete, and either alerts the missing items or navigates to port-call
 * creation. Deleting first checks the selected activity for events, then confirms, deletes,
 * refreshes and broadcasts a refresh message. The constructor registers two messenger handlers and
 * Cleanup unregisters the same two.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class VoyActivityDetailsEntityCollection : BaseEntityCollection<VoyActivityDetailsResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Held but not read by any code here.
        /// </summary>
        private Action _closeVesselApprovalDialog;

        /// <summary>
        /// Optional callback run at the end of every Refresh, including when no vessel id is set or
        /// the load was cancelled.
        /// </summary>
        private Action _onRefreshComplete;

        private string _vesselId;

        /// <summary>
        /// Port-call parameters received through OpenPortCall; they live only until the voyage
        /// setup check started by that call completes, then are reset to null.
        /// </summary>
        private object _portCallParameters;

        private bool _isFromVoyage;

        private bool _hasCreatePortCallPermission;

        private bool _hasEditPortCallPermission;

        private bool _hasDeletePortCallPermission;

        /// <summary>
        /// Control permissions from the caller; GetPermissions reads them once to set the three
        /// permission flags, so later changes to this list do not change those flags.
        /// </summary>
        private List<ControlPermission> _permissions;
        private int _activitiesCount;
        private bool _hasVoyageAccess;

        #endregion

        #region Properties

        /// <summary>
        /// Plain backing-field property, with no change notification raised on set.
        /// </summary>
        public int ActivitiesCount
        {
            get
            {
                return _activitiesCount;
            }
            set
            {
                _activitiesCount = value;
            }
        }

        /// <summary>
        /// Fixed at construction from hasModulePermission; when false, all three permission flags
        /// stay false, so add, edit, confirm and delete are all disabled.
        /// </summary>
        public bool HasVoyageAccess
        {
            get
            {
                return _hasVoyageAccess;
            }
        }


        private RelayCommand _addPortCallLocationCommand;

        public RelayCommand AddPortCallLocationCommand
        {
            get
            {
                // Created on first access and cached until Cleanup clears the field; add depends
                // only on the create permission, not on a selection.
                return _addPortCallLocationCommand ?? (_addPortCallLocationCommand = new RelayCommand(AddPortCallLocation, CanAddPortCallLocation));
            }
        }

        private RelayCommand _editPortCallLocationCommand;

        public RelayCommand EditPortCallLocationCommand
        {
            get
            {
                return _editPortCallLocationCommand ?? (_editPortCallLocationCommand = new RelayCommand(EditPortCallLocation, CanEditPortCallLocation));
            }
        }

        private RelayCommand _confirmPortCallLocationCommand;

        public RelayCommand ConfirmPortCallLocationCommand
        {
            get
            {
                // Confirm reuses the create permission rather than a permission of its own.
                return _confirmPortCallLocationCommand ?? (_confirmPortCallLocationCommand = new RelayCommand(ConfirmPortCallLocation, CanConfirmPortCallLocation));
            }
        }

        private RelayCommand _deletePortCallLocationCommand;

        public RelayCommand DeletePortCallLocationCommand
        {
            get
            {
                return _deletePortCallLocationCommand ?? (_deletePortCallLocationCommand = new RelayCommand(DeletePortCallLocation, CanDeletePortCallLocation));
            }
        }

        #endregion

        #region Constructor

        public VoyActivityDetailsEntityCollection(INavigationContext navigationContext, string vesselId, bool isFromVoyage, Action onRefreshComplete, List<ControlPermission> permissions, bool hasModulePermission)
            : base(navigationContext)
        {
            this._vesselId = vesselId;
            this._isFromVoyage = isFromVoyage;
            this._onRefreshComplete = onRefreshComplete;
            this._permissions = permissions;
            this._hasVoyageAccess = hasModulePermission;

            // Objects sent with this instance's ID as the token start the add flow with those
            // objects as port-call parameters.
            Messenger.Default.Register<object>(this, this.ID, this.OpenPortCall);
            // Any string message sent under this token reloads the list, whatever the string
            // holds.
            Messenger.Default.Register<string>(this, "RefreshVoyageActivities", OnRefereshVoyageActivities);
            // Must run after the fields above are set, because it reads _hasVoyageAccess and
            // _permissions.
            GetPermissions();
        }
        #endregion
        #region Methods

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            List<VoyActivityDetailsResponse> response = null;

            this.AddIsBusy();
            try
            {
                // With a null, empty or whitespace vessel id no call is made, so response stays
                // null.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Cancellation is caught below and leaves response null, so the method still
                    // finishes normally.
                    response = await this.VMService.DataService.VoyageCoreAPI.GetAwaitingConfirmationsOnPortCallForVessel(_vesselId, token);
                }
            }
            catch (OperationCanceledException) {; }
            finally
            {
                this.RemoveIsBusy();
            }


            // A null or empty response adds nothing and sets ActivitiesCount to zero.
            if (response != null && response.Any())
            {
                // Each response row is wrapped in its own view model that shares this collection's
                // navigation context.
                this.AddRange(response.Select(x => new VoyActivityDetailsResponseViewModel(x, this.NavigationContext, false)));
            }
            // A list with rows gives its row count, for example three rows give 3, while null,
            // such as after cancellation, gives 0.
            this.ActivitiesCount = response != null ? response.Count : 0;

            if (this._onRefreshComplete != null)
            {
                this._onRefreshComplete();
            }
        }

        /// <summary>
        /// Commands are created lazily, so any that were never read are still null here and are
        /// skipped; base notifications follow these four.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_addPortCallLocationCommand != null)
            {
                _addPortCallLocationCommand.RaiseCanExecuteChanged();
            }
            if (_editPortCallLocationCommand != null)
            {
                _editPortCallLocationCommand.RaiseCanExecuteChanged();
            }
            if (_deletePortCallLocationCommand != null)
            {
                _deletePortCallLocationCommand.RaiseCanExecuteChanged();
            }
            if (_confirmPortCallLocationCommand != null)
            {
                _confirmPortCallLocationCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void GetPermissions()
        {
            // Without voyage access, or with a null or empty permission list, the three flags keep
            // their default of false.
            if (this._hasVoyageAccess)
            {
                if (this._permissions != null && this._permissions.Any())
                {
                    // A flag is true only if some entry's ControlId, turned to an upper-case
                    // string, equals the fixed identifier and its Permission is true; entries with
                    // the same ControlId but Permission false are ignored.
                    _hasCreatePortCallPermission = this._permissions.Any(x => x.ControlId.ToString().ToUpper() == "291DB740-21C8-46A7-8F1C-309157F7A2EB" && x.Permission == true);
                    _hasEditPortCallPermission = this._permissions.Any(x => x.ControlId.ToString().ToUpper() == "1D448A9F-3724-4418-87F5-071AE2F2F8D0" && x.Permission == true);
                    _hasDeletePortCallPermission = this._permissions.Any(x => x.ControlId.ToString().ToUpper() == "7546F303-9B73-422A-B7E6-13F7A7804C2C" && x.Permission == true);
                }
            }
            // Called so that any commands already created re-query their can-execute state against
            // the new flags.
            RaiseCommandChanges();
        }

        private bool CanEditPortCallLocation()
        {
            // Needs both the edit permission and a selected row.
            return this._hasEditPortCallPermission && this.SelectedItem != null;
        }

        private void EditPortCallLocation()
        {
            if (this.SelectedItem != null)
            {
                // Edit opens the same port-call creation screen as add, but seeded with the
                // selected row's vessel and PosId.
                VoyageListParameter parameter = new VoyageListParameter()
                {
                    VesselId = this.SelectedItem.VesId,
                    PosId = this.SelectedItem.PosId,
                    CanEditView = true,
                    CanModifyActivityType = true,
                };
                this.VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(this.NavigationContext, parameter);
            }
        }

        private bool CanConfirmPortCallLocation()
        {
            return this._hasCreatePortCallPermission && this.SelectedItem != null;
        }

        private void ConfirmPortCallLocation()
        {
            if (this.SelectedItem != null)
            {
                // Same as edit except for IsFromConfirmPortCall, which tells the creation screen
                // it was reached through confirmation.
                VoyageListParameter parameter = new VoyageListParameter()
                {
                    VesselId = this.SelectedItem.VesId,
                    PosId = this.SelectedItem.PosId,
                    CanEditView = true,
                    CanModifyActivityType = true,
                    IsFromConfirmPortCall = true
                };
                this.VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(this.NavigationContext, parameter);
            }
        }

        private bool CanAddPortCallLocation()
        {
            return this._hasCreatePortCallPermission;
        }
        private void AddPortCallLocation()
        {
            // Starts the async flow and does not await it; the method returns before the setup
            // check completes.
            var task = AddPortCallLocationAsync();
        }

        /// <summary>
        /// A port call opened from elsewhere arrives with its parameters, which the create view is
        /// seeded with.
        /// </summary>
        private void OpenPortCall(object portCallParameters)
        {
            // Stored before the permission check so that AddPortCallLocationAsync can pass it on
            // to the creation screen.
            this._portCallParameters = portCallParameters;
            if (CanAddPortCallLocation())
            {
                AddPortCallLocation();
            }
            else
            {
                // Without create permission the parameters are dropped at once and nothing opens.
                this._portCallParameters = null;
            }
        }

        private void OnRefereshVoyageActivities(string message)
        {
            // Runs the base Refresh; the string payload is not used.
            this.Refresh();
        }

        private async Task AddPortCallLocationAsync()
        {
            // Uses _vesselId, not the selected row, so add works with nothing selected.
            await CheckVoyageSetupForVesselAsync(this._vesselId, voyageSetupValid =>
            {
                if (IsVoyageSetupValid(voyageSetupValid))
                {
                    VoyageListParameter parameter = new VoyageListParameter()
                    {
                        VesselId = this._vesselId,
                        CanEditView = true,
                        CanModifyActivityType = true,
                        PortCallParameter = this._portCallParameters
                    };
                    // New port call carries no PosId, unlike edit and confirm, and passes along
                    // any parameters from OpenPortCall.
                    this.VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(this.NavigationContext, parameter);
                }
                // Runs whether or not navigation happened, so parameters from one OpenPortCall
                // never carry over into a later add.
                this._portCallParameters = null;
            });
        }

        private async Task CheckVoyageSetupForVesselAsync(string vesId, Action<VoyageSetupValidationDetails> onCompleted)
        {
            // The previous token is released before a token is taken for this check.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            VoyageSetupValidationDetails response = null;
            this.AddIsBusy();
            try
            {
                // If cancelled, response stays null and the callback below still runs with null.
                response = await this.VMService.DataService.VesselServiceCoreAPI.CheckVoyageSetupForVessel(vesId, token);
            }
            catch (OperationCanceledException) {; }
            finally
            {
                this.RemoveIsBusy();
            }
            if (onCompleted != null)
            {
                // The callback runs after RemoveIsBusy, so the busy state has ended before any
                // alert or navigation.
                onCompleted(response);
            }
        }

        private bool IsVoyageSetupValid(VoyageSetupValidationDetails voyageSetupValid)
        {
            // Despite its name, isValid here is true when the result is non-null and at least one
            // detail is flagged missing; a null result, such as after cancellation, counts as
            // nothing missing.
            var isValid = (voyageSetupValid != null && (voyageSetupValid.IsCargoDetailMissing == true || voyageSetupValid.IsDraftDetailMissing == true
                || voyageSetupValid.IsEquipmentCountDetailMissing == true || voyageSetupValid.IsFreshWaterTankDetailMissing == true || voyageSetupValid.IsFuelTankDetailMissing == true
                || voyageSetupValid.IsFWTypeDetailMissing == true || voyageSetupValid.IsLuboilTypeDetailMissing == true || voyageSetupValid.IsMarpolTankDetailMissing == true
                || voyageSetupValid.IsPropellerDetailMissing == true || voyageSetupValid.IsVesselDesignParameterDetailMissing == true)) ? true : false;

            // Any missing detail shows an alert listing each missing item, built by
            // GetMissingDetailsContent.
            if (isValid)
            {
                this.VMService.DialogService.Alert(new DialogParameters()
                {
                    Content = GetMissingDetailsContent(voyageSetupValid)
                });
            }

            // Negated, so callers get true only when nothing is missing; for example, a result
            // with only IsDraftDetailMissing true alerts and returns false, and navigation is
            // skipped.
            return !isValid;
        }

        private object GetMissingDetailsContent(VoyageSetupValidationDetails voyageSetupValidationDetails)
        {
            StringBuilder sb = new StringBuilder();

            // A null result gives an empty string, with no header.
            if (voyageSetupValidationDetails != null)
            {
                sb.Append("Please add compulsory fields in vessel setup\n");

                // Items follow this fixed order, not the order of checks above; with fuel tank and
                // cargo both missing, the text is the header line, then the fuel tank bullet, then
                // the cargo bullet, each ending in a newline.
                if (voyageSetupValidationDetails.IsFuelTankDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one fuel tank type (FO, DO, GO, LSFO, LNG) is mandatory."));
                }
                if (voyageSetupValidationDetails.IsMarpolTankDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one marpol tank is mandatory."));
                }
                if (voyageSetupValidationDetails.IsLuboilTypeDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Lube oil type is mandatory."));
                }
                if (voyageSetupValidationDetails.IsFreshWaterTankDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one fresh water tank is mandatory."));
                }
                if (voyageSetupValidationDetails.IsFWTypeDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Fresh water type is mandatory."));
                }
                if (voyageSetupValidationDetails.IsEquipmentCountDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Any one running equipment type is mandatory."));
                }
                if (voyageSetupValidationDetails.IsPropellerDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Propeller details is mandatory."));
                }
                if (voyageSetupValidationDetails.IsDraftDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Draft details are mandatory."));
                }
                if (voyageSetupValidationDetails.IsVesselDesignParameterDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Enter all mandatory fields of vessel design parameters."));
                }
                if (voyageSetupValidationDetails.IsCargoDetailMissing == true)
                {
                    sb.Append(GetWrapMessageWithBulletAndNewLineCharacter("Cargo details is mandatory."));
                }
            }
            return sb.ToString();
        }

        private string GetWrapMessageWithBulletAndNewLineCharacter(string message)
        {
            // Prefixes a bullet and appends a newline, so consecutive items each sit on their own
            // line.
            return "● " + message + "\n";
        }

        private bool CanDeletePortCallLocation()
        {
            // Needs both the delete permission and a selected row.
            return this._hasDeletePortCallPermission && this.SelectedItem != null;
        }
        /// <summary>
        /// The activity is checked for events before the delete is confirmed.
        /// </summary>
        private void DeletePortCallLocation()
        {
            // Started without awaiting; the confirm prompt and the delete follow from inside the
            // async check.
            var task = CheckEventsAgainstActivity();
        }

        private async Task CheckEventsAgainstActivity()
        {
            bool eventExists = false;
            this.ReleaseCurrentCancelationToken();
            // The token from CreateCurrentCancelationToken is passed to the event check.
            var token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();
            try
            {
                // With no selected row, or after cancellation, eventExists stays false and the
                // flow goes on to the confirm prompt.
                if (this.SelectedItem != null)
                {
                    // Asks whether events exist against this activity, sending the selected row's
                    // PosId as the activity id with IsSeaPassage false.
                    eventExists = await this.VMService.DataService.VesselServiceCoreAPI.CheckEventExistAgainstActivity(new CheckActivityEventRequest()
                    {
                        VesselId = this.SelectedItem.VesId,
                        IsSeaPassage = false,
                        ActivityId = this.SelectedItem.PosId
                    }, token);
                }
            }
            catch (OperationCanceledException) {; }
            finally
            {
                this.RemoveIsBusy();
            }

            if (eventExists)
            {
                // When events exist, only this alert is shown and nothing is deleted.
                this.VMService.DialogService.Alert("This activity have some active events, please delete events from event list view before deleting activity.");
            }
            else
            {
                this.VMService.DialogService.Confirm("Are you sure you want to delete the selected activity ?", (confirmed) =>
                {
                    if (confirmed == true)
                    {
                        // The delete starts without being awaited, from inside the dialog
                        // callback.
                        DeleteAsync();
                    }
                });
            }
        }

        private async Task DeleteAsync()
        {
            // The previous token is released and a new one is created for the delete call.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            this.AddIsBusy();
            try
            {
                // Reads SelectedItem at this point, so the row deleted is the one selected when
                // the call starts.
                result = await this.VMService.DataService.VesselServiceCoreAPI.DeletePosActivity(this.SelectedItem.PosId, token);
            }
            catch (OperationCanceledException) {; }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null result, from cancellation or no response, or OperationSuccess false, shows
            // nothing and leaves the list as it was.
            if (result != null && result.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Voyage activity deleted successfully.");
                this.Refresh();
                // Broadcasts a null string under the refresh token so that every collection
                // registered for it reloads.
                Messenger.Default.Send<string>(null, "RefreshVoyageActivities");
            }
        }

        public override void Cleanup()
        {
            // Clearing the cached commands means the getters would build new ones on later access.
            this._addPortCallLocationCommand = null;
            this._editPortCallLocationCommand = null;
            this._deletePortCallLocationCommand = null;
            this._confirmPortCallLocationCommand = null;
            // Unregisters with the same recipient, tokens and handlers used in the constructor, so
            // this instance no longer gets either message.
            Messenger.Default.Unregister<object>(this, this.ID, this.OpenPortCall);
            Messenger.Default.Unregister<string>(this, "RefreshVoyageActivities", OnRefereshVoyageActivities);
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Setting this changes only which vessel later loads and adds use; it does not reload the
        /// list or recompute permissions.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
