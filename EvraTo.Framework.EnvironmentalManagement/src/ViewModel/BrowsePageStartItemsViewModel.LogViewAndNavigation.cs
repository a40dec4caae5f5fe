/*
 * Command handlers for the environmental logbook start page turn user actions into navigation:
 * each one prepares the shared `_startParameter` and passes it to the module navigation services
 * to open log views, add popups, sign-off, reopen, service monitoring, inadequacy and advance
 * notification dialogs. `_startParameter` is a reference type that most handlers change in place.
 * Flags, ids and dates set by one command therefore stay on it until a later command overwrites
 * them. The `Can*` methods gate the commands, either always allowing them or asking the module
 * service for a security key permission. Entity change messages trigger a refresh and a broadcast
 * of the vessel id through the MVVM Light messenger. `GetAddCommand` maps a discharge type key
 * string to one of the class's add commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Messaging;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        #region Commands methods
        /// <summary>
        /// Opens the add popup for the ODS record book, annexure G, using the equipment
        /// recharge/repair view name; does nothing while no start parameter is set.
        /// </summary>
        private void AddEquipmentRechargeRepairView()
        {
            if(_startParameter != null)
            {
                // Clears the discharge id so that no id left on the shared parameter by an earlier
                // navigation is carried into the add popup.
                _startParameter.WasteDischargeId = null;
                // The task from GetAddPopupAsync is only stored in a local and never awaited, so
                // this method returns while the popup work may still be running.
                Task addOzonLogTask = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.ODSRecordBook, ODSAnnexure.G, "AddEquipmentRechargeRepairLogView");
            }
        }
        /// <summary>
        /// Always returns true, so the discharge-to-atmosphere add command is never disabled by
        /// this check.
        /// </summary>
        private bool CanAddDischargeToAtmosphereView()
        {
            return true;
        }
        /// <summary>
        /// Same flow as AddEquipmentRechargeRepairView: ODS record book, annexure G, a cleared
        /// discharge id, and an un-awaited popup task, but with the discharge-to-atmosphere
        /// navigation view.
        /// </summary>
        private void AddDischargeToAtmosphereView()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task addOzonLogTask = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.ODSRecordBook, ODSAnnexure.G, "AddDischargeToAtmosphereNavigationView");
            }
        }
        /// <summary>
        /// The startParameter argument is not used; the method only closes the start date popup and
        /// then reloads through the parameterless Refresh.
        /// </summary>
        void RefreshEnvLogBook(EnvironmentalManagementParameter startParameter)
        {
            IsStartDatePopupOpen = false;
            Refresh(); 
        }
        /// <summary>
        /// Checks if LogViewAnnexure View can be invoked
        /// </summary>
        private bool CanLogViewAnnexure()
        {
            return true;
        }
        /// <summary>
        /// Opens the annexure actions view in log-view mode, whatever the logbook type; returns at
        /// once when no start parameter is set.
        /// </summary>
        private void LogViewAnnexure()
        {
            var parameter = _startParameter;
            if (parameter == null)
                return;
            // Exactly one mode flag, IsForLogView, is left true so the target view does not pick
            // up an approve, sign-off or reopen mode left over on the shared parameter.
            parameter.IsForApprove = false;
            parameter.IsForSignOff = false;
            parameter.IsForLogView = true;
            parameter.IsForReopen = false;
            parameter.ParentId = this.ID;
            // The date range comes from the side filter, so the opened view shows the same period
            // the list is filtered to.
            parameter.FromDate = SideFilter.FromDate;
            parameter.ToDate = SideFilter.ToDate;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "ODSRecordAnnexureActionsNavigationView");
        }

        /// <summary>
        /// Checks if LogView View can be invoked
        /// </summary>
        private bool CanLogView()
        {
            return true;
        }
        /// <summary>
        /// Puts the shared parameter into log-view mode, then picks the actions view that matches
        /// the logbook type.
        /// </summary>
        private void LogView()
        {
            var parameter = _startParameter;
            if (parameter == null)
                return;
            parameter.IsForApprove = false;
            parameter.IsForSignOff = false;
            parameter.IsForLogView = true;
            parameter.IsForReopen = false;
            parameter.ParentId = this.ID;
            parameter.FromDate = SideFilter.FromDate;
            parameter.ToDate = SideFilter.ToDate;

            // Each branch compares LogbookTypeId with the key string of one logbook type, and the
            // first match decides the target; for example the OilRecordBook key leads to the ORB
            // Part A actions view. An empty, whitespace or unmatched id leaves the flags set but
            // navigates nowhere.
            if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecordBook))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToORBPartAActionsNavigationView(NavigationContext, parameter);
            }
            else if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGarbageRecordBookActionsNavigationView(NavigationContext, parameter);
            }
            else if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRecordBook))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter,"ODSRecordBookActionsNavigationView");
            }
            else if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.SewageRecordBook))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "SewageRecordBookActionNavigationView");
            }
            else if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartB))
            {
                // Only the ORB Part B and water ballast branches pass the event type list through
                // SharedObject; the other branches leave SharedObject as it already was on the
                // parameter.
                parameter.SharedObject = _eventTypeList;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "ORBPartBActionsNavigationView");
            }
            else if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallast))
            {
                parameter.SharedObject = _eventTypeList;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "WaterBallastActionsNavigationView");
            }
        }

        /// <summary>
        /// Switches the shared parameter into reopen mode, copies the current IsLogbookActivated
        /// value onto it, and always opens the ORB Part A actions view whatever the logbook type.
        /// </summary>
        private void Reopen()
        {
            var parameter = _startParameter;
            parameter.IsForApprove = false;
            parameter.IsForSignOff = false;
            parameter.IsForLogView = false;
            parameter.IsForReopen = true;
            parameter.ParentId = this.ID;
            parameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToORBPartAActionsNavigationView(NavigationContext, parameter);
        }

        /// <summary>
        /// Raises OnStartDatePopupClosed only when a handler is attached; the null test keeps an
        /// unsubscribed event from throwing.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (OnStartDatePopupClosed != null)
            {
                OnStartDatePopupClosed();
            }
        }
        /// <summary>
        /// Reopen is enabled only when the current user holds the Permission flag of this
        /// EnvironmentalManagement security key.
        /// </summary>
        private bool CanReopen()
        {
            var hasKey = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "D194E852-1F73-452C-9306-0A323C8539CC");
            return hasKey.Permission;
        }

        /// <summary>
        ///     Checks if sign off can be invoked
        /// </summary>
        private bool CanLogSignOff()
        {
            // The answer is asked of the module service on each call, so a permission change takes
            // effect the next time the command state is evaluated.
            var hasKey = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "74612DB4-7E40-42C4-A1A1-B401D707AA9D");
            return hasKey.Permission;
        }

        /// <summary>
        /// Selected Vessel sign off with documents
        /// </summary>
        private void LogSignOff()
        {
            // Sets IsForSignOff and clears the other three mode flags, then, like Reopen, always
            // routes to the ORB Part A actions view.
            var parameter = _startParameter;
            parameter.IsForSignOff = true;
            parameter.IsForApprove = false;
            parameter.IsForLogView = false;
            parameter.IsForReopen = false;
            parameter.ParentId = this.ID;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToORBPartAActionsNavigationView(NavigationContext, parameter);
        }

        private void RefreshDischarge()
        {
            // Uses the Refresh overload that takes the start parameter, unlike RefreshEnvLogBook,
            // which calls the parameterless one.
            this.Refresh(_startParameter);
        }

        /// <summary>
        /// Conditional check method to enable <see cref="RefreshDischarge"/> method
        /// </summary>
        /// <returns></returns>
        private bool CanRefreshDischarge()
        {
            // Disables RefreshDischarge until a start parameter exists, so Refresh is never handed
            // a null parameter through this command.
            return _startParameter != null;
        }

        /// <summary>
        /// To navigate to Service Monitoring Page
        /// </summary>
        /// <param name="failureId"></param>
        private void NavigateServiceView(string failureId)
        {
            // The failure id is stored as WasteDischargeId on the shared parameter, and edit mode
            // is turned off so the service monitoring page opens for adding.
            var parameter = _startParameter;
            parameter.ParentId = this.ID;
            parameter.WasteDischargeId = failureId;
            parameter.VesselId = _vesselId;
            parameter.IsEditMode = false;
            // When the event type list is null, or holds neither underwater discharge type,
            // DischargedType and the port/sea flags keep whatever values the parameter already
            // had.
            if (_eventTypeList != null)
            {
                // The non-voluntary underwater discharge entry wins: if the list holds both types,
                // the voluntary branch is never reached.
                if (_eventTypeList.Any(x => x.DischargeEventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.AddtionUnderwaterDischargesOfPolluntants)))
                {
                    // Port and sea applicability are copied from the first entry with the matching
                    // event id; any later duplicates are ignored.
                    var eveType = _eventTypeList.FirstOrDefault(x => x.DischargeEventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.AddtionUnderwaterDischargesOfPolluntants));
                    _startParameter.DischargedType = DischargeType.AddtionUnderwaterDischargesOfPolluntants;
                    _startParameter.ApplicableForPort = eveType.ApplicableForPort;
                    _startParameter.ApplicableForSea = eveType.ApplicableForSea;
                }
                else if (_eventTypeList.Any(x => x.DischargeEventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.VoluntarilyAdditionalUnderwaterDischargesOfPolluntants)))
                {
                    var eveType = _eventTypeList.FirstOrDefault(x => x.DischargeEventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.VoluntarilyAdditionalUnderwaterDischargesOfPolluntants));
                    _startParameter.DischargedType = DischargeType.VoluntarilyAdditionalUnderwaterDischargesOfPolluntants;
                    _startParameter.ApplicableForPort = eveType.ApplicableForPort;
                    _startParameter.ApplicableForSea = eveType.ApplicableForSea;
                }
            }
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddServiceMonitoring(NavigationContext, parameter);
        }

        private void NavigateDefectRwd(string defectID)
        {
            // VesselName becomes null when the start parameter or its menu item is missing,
            // because of the null-conditional chain; IsEditMode false opens the defect work order
            // without edit mode.
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                {"VesselId", this._vesselId}, {"VesselName", _startParameter?.MenuItem?.DisplayText},{"DefectWorkOrderId",defectID},{"IsEditMode",false}
            };
            VMService.ModuleNavigationService.DefectManager.NavigateDefectReportWorkOrder(NavigationContext, parameters);
        }

        /// <summary>
        ///     Checks if service monitoring can be added
        /// </summary>
        private bool CanAddServiceMonitoring()
        {
            // Adding service monitoring is allowed only with the Permission flag of this
            // EnvironmentalManagement security key.
            var hasKey = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "008CF9E2-D47C-4F95-A15F-D9CF7A727E71");
            return hasKey.Permission;
        }

        /// <summary>
        /// Navigates to add new service monitoring page.
        /// </summary>
        private void AddServiceMonitoring()
        {
            // Unlike the other add handlers, this one has no null guard on _startParameter; it
            // clears the discharge id and starts the popup without an annexure.
            _startParameter.WasteDischargeId = null;
            // Uses the OilRecordBook logbook type with the service failure events list view, and
            // the returned task is not awaited.
            Task addLogTask = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.OilRecordBook, null, "ServiceFailureEventsListView");
        }

        private void NavigateToSECA()
        {
            // Only the menu item's Identifier and DisplayText are copied into a fresh parameter,
            // so mode flags, ids and dates on the shared parameter are not passed to SECA; no
            // navigation context is passed either.
            if (this._startParameter != null && this._startParameter.MenuItem != null)
            {
                var parameter = new EnvironmentalManagementParameter();
                parameter.MenuItem = new UserMenuItem();
                parameter.MenuItem.Identifier = this._startParameter.MenuItem.Identifier;
                parameter.MenuItem.DisplayText = this._startParameter.MenuItem.DisplayText; ;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECA(parameter);
            }
        }

        private void NavigateToSEEMP()
        {
            // Same copying as NavigateToSECA, but the fresh parameter is sent to the SEEMP
            // navigation.
            if (this._startParameter != null && this._startParameter.MenuItem != null)
            {
                var parameter = new EnvironmentalManagementParameter();
                parameter.MenuItem = new UserMenuItem();
                parameter.MenuItem.Identifier = this._startParameter.MenuItem.Identifier;
                parameter.MenuItem.DisplayText = this._startParameter.MenuItem.DisplayText; ;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSEEMP(parameter);
            }
        }
        #endregion

        #region Latest View Rendering

        private async Task GetLoginUser()
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count drops even when
            // GetCurrentUser throws.
            AddIsBusy();
            try
            {
                this._loginBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The user is copied onto the start parameter only when the lookup produced a non-null
            // result.
            if (this._loginBy is object)
                _startParameter.loginUser = this._loginBy;
        }

        #endregion

        #region Data Notification Methods

        /// <summary>
        /// Handles discharge change messages: an Added change stores the new id and type and
        /// reloads the whole list, a Modified change refreshes only that discharge, and any other
        /// change type does nothing.
        /// </summary>
        private void OnDischargeEntityChangeRefreshCollection(DischargeEntityChangeMessage message)
        {
            if (message.EntityChangeType == ChangeTypes.Added)
            {
                this._dischargeId = message.DischargeId;
                this._dischargeType = message.DischargeType;
                Refresh();
                // Sends the vessel id under the landing page token so receivers registered for
                // that token can react to the new entry.
                Messenger.Default.Send(this._vesselId, "EnvironmentalManagementLandingPage");
            }
            else if (message.EntityChangeType == ChangeTypes.Modified)
            {
                // The current cancellation token is released before a new one is created, and the
                // new token goes to the refresh of the updated discharge.
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();
                // The refresh task is not awaited, so the hide-row-details message below is sent
                // before the refresh finishes.
                var task = RefreshUpdatedWasteDischargeAsync(message.DischargeId, message.DischargeType, cancelationToken);
                Messenger.Default.Send(this._vesselId, "EnvironmentalManagementLandingPageHideRowDetails");
            }
        }
        #endregion
        #region Logbook Advance Notification
        private void NavigateToAdvanceNotification()
        {
            if (_startParameter != null)
            {
                // Clears the discharge id before opening the advance notification, so no id from
                // an earlier navigation reaches it.
                _startParameter.WasteDischargeId = null;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAdvanceNotification(NavigationContext, _startParameter);
            }
        }
        #endregion
        private void NavigateToSearchInadequacy()
        {
            if (_startParameter != null)
            {
                // The inadequacy search dialog also gets the shared parameter with its discharge
                // id cleared first.
                _startParameter.WasteDischargeId = null;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToInadequacyDialog(NavigationContext, _startParameter);
            }
        }
        private void NavigateToAddInadequacy()
        {
            if (_startParameter != null)
            {
                // Here InadequacyId, not the discharge id, is cleared, so the add/edit dialog does
                // not get an inadequacy id left over from an earlier navigation.
                _startParameter.InadequacyId = null;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditInadequacyDialog(NavigationContext, _startParameter);
            }
        }

        /// <summary>
        /// On view Load Genrate add command
        /// </summary>
        /// <param name="dischargeType"></param>
        /// <returns></returns>
        private RelayCommand GetAddCommand(string dischargeType, string viewName)
        {
            // Compares the key string against one discharge type after another and returns the
            // first command that matches; for example the OilyWasteDetails key returns
            // AddOilyWasteDischargeCommand.
            if (!string.IsNullOrWhiteSpace(dischargeType))
            {
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.AddCargoOrChemicalWaste))
                    return AddCargoWasteCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.FailureMonitoringSummery))
                    return AddFailureMonitoringCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.GarbageWasteDetails))
                    return AddGarbageWasteCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.AccidentalOrExceptionalEmmisions))
                    return AddAccidentalOrExceptionalGarbageWasteCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.OilyWasteDetails))
                    return AddOilyWasteDischargeCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.OzoneDepletingForm))
                    return AddOzoneDepletingFormCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.ODSGasSupplyLog))
                    return AddODSGasSupplyLogCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.ODSOfflandingLog))
                    return AddODSOffLandingLogCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.ServiceMonitoring))
                    return AddServiceMonitoringCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.SewageWasteDetails))
                    return AddSewageWasteCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.SludgeWasteTanks))
                    return AddSludgeWasteCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.VoyageWeeklyRob))
                    return AdtalteFenWeeklyRobCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.VoyageWeeklyRobsSludge))
                    return AdtalteFenWeeklySludgeRobCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.BallastingOperation))
                    return AddBallastingViewCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.DischargeBallast))
                    return AddDischargeBallastViewCommand;

                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.AdditionalOperationalDetails))
                    return AddAdditionalOperationalViewCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.EquipmentMaintenanceLog))
                    return AddEquipmentMaintenanceLogViewCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.EquipmentRechargeRepairLog))
                    return AddEquipmentRechargeRepairLogViewCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.DischargetoAtmosphere))
                    return AddDischargeToAtmosphereViewCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.BlackWaterDischarge))
                    return AddSewageBlackGreyCommand;
                if (dischargeType == EnumsHelper.GetKeyValue(DischargeType.GreyWaterDischarge))
                    return AddSewageGreyCommand;
            }

            // A null, empty, whitespace or unknown discharge type yields null rather than a
            // command, so callers must be ready for no add command.
            return null;
        }
    }
}
