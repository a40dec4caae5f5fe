/*
 * Provides the add, refresh and delete actions for a side list of vessel discharge records. Each
 * add handler clears WasteDischargeId on the shared _startParameter, sometimes sets
 * DischargedType, and then calls GetAddPopupAsync. That method stamps the vessel and parent ids
 * and navigates to the named add/edit view. The Can* methods gate commands on a module security
 * key's Permission flag, and RaiseCommandChange makes bound commands re-query them. Deletion runs
 * in two steps: a confirmation that hands a delete request to the approve view, then DeleteFinal,
 * which calls the service and removes the row.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.VesselManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Loads waste counts for the request and replaces DischargeStatistic with a new view model
        /// wired to this class's count-selection handlers.
        /// </summary>
        private async Task SetDischargeStatistic(VesselDischargeDetailsRequest request, CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy counter is
            // released on success, on cancellation and on any other exception. Only
            // OperationCanceledException is swallowed; other exceptions propagate after the
            // finally block runs.
            AddIsBusy();
            WasteCountResponse response = null;
            try
            {
                // If the token is cancelled, response stays null and the new statistic is not
                // built below.
                response = await VMService.DataService.VesselServiceCoreAPI.GetWasteCount(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The previous statistic view model is cleaned up before the reference is considered
            // for replacement.
            if (DischargeStatistic != null)
                DischargeStatistic.Cleanup();

            if (response != null)
            {
                DischargeStatistic = new WasteCountResponseViewModel(response, NavigationContext);
                // The three callbacks route clicks on the total, at-port and at-sea counts back to
                // handlers in this view model.
                DischargeStatistic.TotalDischargeCountSelected = OnTotalDischargeCountSelected;
                DischargeStatistic.AtPortDischargeCountSelected = OnAtPortDischargeCountSelected;
                DischargeStatistic.AtSeaDischargeCountSelected = OnAtSeaDischargeCountSelected;
            }
        }
        /// <summary>
        /// Re-fetches one discharge and swaps it into the list in place. A row matches only when
        /// both id and type agree, so id "A" with one DischargeType does not match a row "A" of
        /// another type. If no row matches, no request is sent.
        /// </summary>
        async Task RefreshUpdatedWasteDischargeAsync(string wasteId, DischargeType wasteType, CancellationToken token)
        {
            var temp = this.FirstOrDefault(obj => obj.DischargeId == wasteId && obj.DischargeType == wasteType);
            if (temp != null)
            {
                VesselDischargeDetailsResponse response = null;
                AddIsBusy();

                try
                {
                    // The request is scoped to the current vessel through _vesselId, together with
                    // the discharge id and type being refreshed.
                    WasteROBTankDetailRequest request = new WasteROBTankDetailRequest { VesselId = _vesselId, DischargeId = wasteId, DischargeType = wasteType };
                    response = await VMService.DataService.VesselServiceCoreAPI.GetWasteDischarge(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // The index is looked up after the await because the list can change while the
                    // request is in flight. A result of -1 means the row is gone, and the fetched
                    // data is dropped.
                    var index = IndexOf(temp);

                    if (index != -1)
                    {
                        // Removing and then inserting at the same index keeps the row's position.
                        // For example, a row at index 3 is replaced by the new item at index 3.
                        Remove(temp);
                        // The new item takes the menu item and logbook type id from
                        // _startParameter and this list's ID as parent. Its tank type lists and
                        // template id are derived from the fresh response by helper methods.
                        VesselDischargeDetailsResponseViewModel item
                        = new VesselDischargeDetailsResponseViewModel(response, NavigationContext)
                        {
                            SelectedVessel = _startParameter.MenuItem,
                            LogbookTypeId = _startParameter.LogbookTypeId,
                            ParentNavId = ID,
                            TankTypeList = SetTankTypeLists(response),
                            TemplateId = GetTemplateId(response)
                        };

                        Insert(index, item);
                        // Selecting the new item keeps the selection on the refreshed record
                        // instead of on the removed instance.
                        this.SelectedItem = item;
                    }
                }
            }
        }

        #region Failure Monitoring

        /// <summary>
        /// Enables the failure-monitoring add command only when the module's security key for this
        /// action grants Permission.
        /// </summary>
        private bool CanAddFailureMonitoring()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "008CF9E2-D47C-4F95-A15F-D9CF7A727E71").Permission;
        }

        /// <summary>
        /// Sets ParentId here as well, although GetAddPopupAsync also assigns ParentId = ID before
        /// navigating.
        /// </summary>
        private void AddFailureMonitoring()
        {
            if (_startParameter != null)
            {
                _startParameter.ParentId = ID;
                // _startParameter is reused by every add action, so a discharge id left by an
                // earlier action would otherwise travel into this new-record navigation.
                _startParameter.WasteDischargeId = null;
                // The task is discarded. GetAddPopupAsync contains no await, so it runs to
                // completion synchronously inside this call, and any exception is stored in the
                // discarded task.
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, "AddFailureOfMonitoringControlView", null);
            }
        }

        #endregion

        #region Voyage Weekly Rob

        /// <summary>
        /// Permission check for the voyage weekly ROB add command.
        /// </summary>
        private bool CanAdtalteFenWeeklyRob()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "31E28374-DF9F-4ADF-936E-73FD9FDB672F").Permission;
        }

        private void AdtalteFenWeeklyRob()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                // The voyage and sludge weekly ROB actions open the same view name, and
                // DischargedType is what tells them apart.
                _startParameter.DischargedType = DischargeType.VoyageWeeklyROBReport;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, "AdtalteFenWeeklyRobReportView", null);
            }
        }

        #endregion

        #region Voyage Weekly Sludge Rob

        /// <summary>
        /// Uses the same security key as CanAdtalteFenWeeklyRob, so the voyage and sludge weekly
        /// ROB commands are always enabled or disabled together.
        /// </summary>
        private bool CanAdtalteFenWeeklySludgeRob()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "31E28374-DF9F-4ADF-936E-73FD9FDB672F").Permission;
        }

        private void AdtalteFenWeeklySludgeRob()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                // This is the sludge variant of the shared weekly ROB report view.
                _startParameter.DischargedType = DischargeType.SludgeWeeklyROBReport;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, "AdtalteFenWeeklyRobReportView", null);
            }
        }

        #endregion

        #region Cargo Waste
        /// <summary>
        /// Opens the cargo waste add view under the CargoRecordBook logbook type. Its view name
        /// comes from the shared Constants class rather than a string literal.
        /// </summary>
        private void AddCargoWaste()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.CargoRecordBook, null, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants.AddCagoWasteDischargeView, null);
            }
        }

        #endregion

        #region OzoneDepleting
        /// <summary>
        /// Opens the ozone-depleting substances add/edit view under the MEA logbook type.
        /// </summary>
        private void AddOzoneDepleting()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MEA, null, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditOzoneDepletingSubstances, null);
            }
        }

        #endregion

        #region Oily Waste Discharge

        /// <summary>
        /// Opens the oily waste discharge add/edit view with a cleared discharge id.
        /// </summary>
        private void AddOilyWasteDischarge()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditOilyWasteDischargeView, null);
            }
        }

        #endregion

        #region Sludge Waste

        /// <summary>
        /// Opens the sludge waste discharge add/edit view with a cleared discharge id.
        /// </summary>
        private void AddSludgeWaste()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditSludgeWasteDischargeView, null);
            }
        }

        #endregion

        #region Ballast Weekly Report

        /// <summary>
        /// Permission check for the ballast weekly report add command.
        /// </summary>
        private bool CanAddBallastingView()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "2DC79035-A6DA-4C4F-8536-57D0E958256F").Permission;
        }

        private void AddBallastingView()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, "AddBallastingCleaningView", null);
            }
        }

        #endregion

        #region Additional Operational View
        /// <summary>
        /// Permission check for the additional operational event add command.
        /// </summary>
        private bool CanAddAdditionalOperationalView()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "72437122-E464-4FB6-B9A4-413A2523748D").Permission;
        }
        private void AddAdditionalOperationalView()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, "AddEditAdditionalOperationsEventView", null);
            }
        }
        #endregion

        /// <summary>
        /// If dialogParameters is non-null, this only shows a confirmation dialog and does not
        /// navigate. Otherwise it stamps the vessel id, vessel name and this list's ID onto
        /// startParameter and navigates to navigateView. Every caller here passes null, so the
        /// navigation branch is taken. A null startParameter results in no action.
        /// </summary>
        async Task GetAddPopupAsync(EnvironmentalManagementParameter startParameter, EnvironmentalManagerLogbookType logbookType, ODSAnnexure? annexureType, string navigateView, DialogParameters dialogParameters = null, object sharedObject = null)
        {
            if (dialogParameters != null)
            {
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                if (startParameter != null)
                {
                    // Stamping these fields here means each add handler only has to set the
                    // action-specific fields before calling.
                    startParameter.VesselId = _vesselId;
                    startParameter.ParentId = ID;
                    startParameter.VesselName = _vesselName;
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, startParameter, navigateView);
                }
            }
        }

        #region Equipment Maintenance Log

        /// <summary>
        /// Permission check for the equipment maintenance log add command.
        /// </summary>
        private bool CanAddEquipmentMaintenanceLogView()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "2D02F807-3EDC-41F8-BB7F-44E72EC68A48").Permission;
        }

        private void AddEquipmentMaintenanceLogView()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                // This is the only add action here that passes an ODSAnnexure value,
                // EquipmentMaintenanceLog, together with the MEA logbook type.
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MEA, ODSAnnexure.EquipmentMaintenanceLog, "AddEquipmentMaintenanceLogView", null);
            }
        }

        #endregion

        #region Discharge Ballast
        /// <summary>
        /// Permission check for the dirty ballast discharge add command.
        /// </summary>
        private bool CanAddDischargeBallastView()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "8BD01ADD-8BF1-4942-A37A-F06710CD5C44").Permission;
        }

        private void AddDischargeBallastView()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MLC, null, "AddDischargeOfDirtyBallastView", null);
            }
        }

        #endregion

        #region Exceptional Garbage

        /// <summary>
        /// Permission check for the accidental or exceptional garbage add command.
        /// </summary>
        private bool CanAddAccidentalOrExceptionalGarbage()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "2174ADEB-F717-4AF5-A36E-C95832499EC3").Permission;
        }

        private void AddAccidentalOrExceptionalGarbage()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MARPOL, null, "AddAccidentalOrExceptionalDischargeView", null);
            }
        }

        #endregion

        #region Garbage Waste

        /// <summary>
        /// Opens the garbage discharge add/edit view under the MARPOL logbook type.
        /// </summary>
        private void AddGarbageWaste()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.MARPOL, null, "AddEditGarbageDischargeView", null);
            }
        }
        /// <summary>
        /// Navigates to the garbage add/edit view with the given parameter, used as passed and
        /// without the vessel stamping done by GetAddPopupAsync. It acts only when the current
        /// logbook type id equals the key value of MARPOL, and otherwise does nothing.
        /// </summary>
        private void NavigateToCopyGarbage(EnvironmentalManagementParameter param)
        {
            if (param != null && _startParameter != null)
            {
                if (_startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.MARPOL))
                    this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditGarbage(this.NavigationContext, param); ;
            }
        }

        #endregion

        #region Sewage Waste

        /// <summary>
        /// Opens the sewage discharge add/edit view under the SewageRecordBook logbook type.
        /// </summary>
        private void AddSewageWaste()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.SewageRecordBook, null, "AddEditSewageDischargeView", null);
            }
        }

        #endregion

        #region Sewage Grey

        /// <summary>
        /// Permission check for the grey water sewage add command.
        /// </summary>
        private bool CanAddSewageGrey()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "2DF13F50-5CC3-4EAD-BB55-17B350473917").Permission;
        }

        private void AddSewageGrey()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                // The grey and black-and-grey actions share one view, and DischargedType selects
                // which kind of record it edits.
                _startParameter.DischargedType = DischargeType.SewageGreyWater;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.SewageRecordBook, null, "AddEditSewageBlackGreyWaterEventView", null);
            }
        }

        #endregion

        #region Sewage Black & Grey

        /// <summary>
        /// Permission check for the black-and-grey water sewage add command.
        /// </summary>
        private bool CanAddSewageBlackGrey()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "59C1776B-0AFA-46D4-84FB-5CD832760ACD").Permission;
        }

        private void AddSewageBlackGrey()
        {
            if (_startParameter != null)
            {
                _startParameter.WasteDischargeId = null;
                _startParameter.DischargedType = DischargeType.SewageBlackAndGreyWater;
                Task _ = GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.SewageRecordBook, null, "AddEditSewageBlackGreyWaterEventView", null);
            }
        }
        #endregion

        async Task ApproveWasteDischargeAsync(string wasteId, DischargeType wasteType, CancellationToken token)
        {
        }

        /// <summary>
        /// Asks for confirmation and, on yes, hands a delete request for the selected item to the
        /// approve view with IsForDelete set. The delete service is not called here. The message
        /// depends on the item: failure-monitoring, monitoring-control and both weekly ROB types
        /// use the "event" wording, other types use the "discharge" wording, and a serviced failure
        /// gets a message naming the linked service date and warning that both records are deleted.
        /// </summary>
        void DeActivateDischarge()
        {
            if (CanDeActivateDischarge())
            {
                VMService.DialogService.Confirm(!this.SelectedItem.IsFailureServiced ? (this.SelectedItem.DischargeType == DischargeType.FailureMonitoringControl || this.SelectedItem.DischargeType == DischargeType.MonitoringControl || this.SelectedItem.DischargeType == DischargeType.VoyageWeeklyROBReport || this.SelectedItem.DischargeType == DischargeType.SludgeWeeklyROBReport)
                    ? "Are you sure you want to Delete selected event details?" : "Are you sure you want to Delete selected discharge details?" :
                        string.Format(" Service of monitoring control details dated {0} is added against selected Failure event.\nThis will delete both Service and failure event.\nClick on \"Yes\" to continue.",
                        this.SelectedItem.LinkedServiceDate.Value.ToLongDateString()), isDeactivate =>
                {
                    // The dialog result is a nullable bool, and only an explicit true proceeds.
                    // Null and false leave everything unchanged.
                    if (isDeactivate.HasValue && isDeactivate.Value)
                    {
                        var deleteRequest = new DeleteWasteDischargeRecordRequest
                        {
                            WasteId = this.SelectedItem.DischargeId,
                            WasteType = this.SelectedItem.DischargeType.Value,
                            VesselId = _vesselId
                        };
                        // The request is carried as SharedObject, and this list's ID is passed as
                        // ParentId for the approve view.
                        this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(NavigationContext, new EnvironmentalManagementParameter { IsForDelete = true, ParentId = ID, SharedObject = deleteRequest });
                    }
                });
            }
        }

        /// <summary>
        /// Replaces the current cancellation token with a new one and starts the delete with it,
        /// without awaiting the task.
        /// </summary>
        void DeleteFinal(DeleteWasteDischargeRecordRequest deleteRequest)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _ = DeleteWasteDischargeRecordAsync(deleteRequest, token);
        }
        /// <summary>
        /// Calls the delete service and then removes the row. A null response, for example after
        /// cancellation, returns early and leaves the list untouched.
        /// </summary>
        async Task DeleteWasteDischargeRecordAsync(DeleteWasteDischargeRecordRequest deleteRequest, CancellationToken token)
        {
            AddIsBusy();
            BaseResponse response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteWasteDischarge(deleteRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response == null)
                return;
            // RemoveRow receives the same token used for the delete call.
            RemoveRow(token, false);
        }

        /// <summary>
        /// Deletion requires a selected, not-yet-deleted item with a DischargeType, and
        /// _hasDeleteRights. Rows typed NoDischarge or PollutionSeaDischargeApproval are excluded;
        /// for example, a row whose DischargeType is null yields false before its type is compared.
        /// </summary>
        private bool CanDeActivateDischarge()
        {
            return this.SelectedItem != null && !this.SelectedItem.IsDeleted && this.SelectedItem.DischargeType.HasValue && this.SelectedItem.DischargeType.Value != DischargeType.NoDischarge && this.SelectedItem.DischargeType.Value != DischargeType.PollutionSeaDischargeApproval && _hasDeleteRights;
        }

        /// <summary>
        /// RaiseCanExecuteChanged makes bound controls re-query CanExecute, so this needs calling
        /// after any change to state the predicates read, such as SelectedItem or _hasDeleteRights.
        /// Commands whose backing field is still null are skipped.
        /// </summary>
        void RaiseCommandChange()
        {
            if (_deActivateDischargeCommand != null)
                _deActivateDischargeCommand.RaiseCanExecuteChanged();
            if (_logSignOffCommand != null)
                _logSignOffCommand.RaiseCanExecuteChanged();

            if (_addCargoWasteCommand != null)
                _addCargoWasteCommand.RaiseCanExecuteChanged();

            if (_addBallastingViewCommand != null)
                AddBallastingViewCommand.RaiseCanExecuteChanged();

            if (_addDischargeBallastViewCommand != null)
                _addDischargeBallastViewCommand.RaiseCanExecuteChanged();

            if (_addFailureMonitoringCommand != null)
                _addFailureMonitoringCommand.RaiseCanExecuteChanged();

            if (_adtalteFenWeeklyRobCommand != null)
                _adtalteFenWeeklyRobCommand.RaiseCanExecuteChanged();

            if (_addGarbageWasteCommand != null)
                _addGarbageWasteCommand.RaiseCanExecuteChanged();

            if (_addOilyWasteDischargeCommand != null)
                _addOilyWasteDischargeCommand.RaiseCanExecuteChanged();

            if (_addOzoneDepletingFormCommand != null)
                _addOzoneDepletingFormCommand.RaiseCanExecuteChanged();

            if (_addSewageWasteCommand != null)
                _addSewageWasteCommand.RaiseCanExecuteChanged();

            if (_addSludgeWasteCommand != null)
                _addSludgeWasteCommand.RaiseCanExecuteChanged();

            if (_advNotificationCommand != null)
                _advNotificationCommand.RaiseCanExecuteChanged();

            if (_approveDischargeCommand != null)
                _approveDischargeCommand.RaiseCanExecuteChanged();

            if (_submitDischargeCommand != null)
                _submitDischargeCommand.RaiseCanExecuteChanged();

            if (_inadequacyAddCommand != null)
                _inadequacyAddCommand.RaiseCanExecuteChanged();

            if (_addEquipmentMaintenanceLogViewCommand != null)
                _addEquipmentMaintenanceLogViewCommand.RaiseCanExecuteChanged();

            if (_addODSGasSupplyLogCommand != null)
                _addODSGasSupplyLogCommand.RaiseCanExecuteChanged();

            if (_addEquipmentRechargeRepairLogViewCommand != null)
                _addEquipmentRechargeRepairLogViewCommand.RaiseCanExecuteChanged();

            if (_addDischargeToAtmosphereViewCommand != null)
                _addDischargeToAtmosphereViewCommand.RaiseCanExecuteChanged();

            if (_addSewageBlackGreyCommand != null)
                _addSewageBlackGreyCommand.RaiseCanExecuteChanged();

            if (_addSewageGreyCommand != null)
                _addSewageGreyCommand.RaiseCanExecuteChanged();

            if (_refreshCommand != null)
                _refreshCommand.RaiseCanExecuteChanged();

            // CopyCommand is checked through its property rather than a backing field like the
            // others.
            if (CopyCommand != null)
                CopyCommand.RaiseCanExecuteChanged();

            if (_approveWaterBallastCommand != null)
                _approveWaterBallastCommand.RaiseCanExecuteChanged();

            if (_logSignOffWaterBallastCommand != null)
                _logSignOffWaterBallastCommand.RaiseCanExecuteChanged();

            if (_reopenWaterBallastCommand != null)
                _reopenWaterBallastCommand.RaiseCanExecuteChanged();

            if (_logViewWaterBallastCommand != null)
                _logViewWaterBallastCommand.RaiseCanExecuteChanged();
        }
    }
}
