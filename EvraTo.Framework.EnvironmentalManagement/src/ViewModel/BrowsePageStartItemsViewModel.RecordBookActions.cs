/*
 * Turns the browse page's toolbar and menu commands into permission checks, navigation and status
 * changes for the environmental record books. Each CanX method reads a single permission from the
 * module's security keys for "EnvironmentalManagement". The matching action method writes mode
 * flags and the parent ID into the shared _startParameter object, then opens the right actions
 * view. Because every action reuses that object, flags and SharedObject values from one action
 * stay in place for the next unless they are set again. The ODS gas supply path runs in this
 * order: a Yes/No prompt, then either a requisition-link dialog followed by OnRequisitionLinked,
 * or the add view directly. Submitting a discharge sends a WaitingForApproval status change to the
 * vessel service and then refreshes the discharge.
 */
#region Using Directives

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;
#endregion

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        #region ODSRB Actions
        /// <summary>
        /// Opens the ODS annexure actions view in reopen mode; it differs from ReopenODSRB only in
        /// the view constant it passes.
        /// </summary>
        private void ReopenODSRBAnnexure()
        {
            // All four mode flags are written on every action because _startParameter is shared;
            // without this, an earlier approve could leave IsForApprove true while IsForReopen is
            // also set.
            _startParameter.IsForApprove = false;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = true;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ODSRecordAnnexureActionsNavigationView);
        }

        private bool CanApproveODSRB()
        {
            // Returns the Permission flag of the security key for this command, so the command is
            // enabled only when the current user holds that key.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "55ADB30F-0202-4933-8E4F-58EB0221896F").Permission;
        }
        private void ApproveODSRB()
        {
            // The pattern is the same for every approve, sign-off and reopen action: exactly one
            // of IsForApprove, IsForSignOff and IsForReopen ends up true, and IsForLogView is
            // always false.
            _startParameter.IsForApprove = true;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ODSRecordBookActionsNavigationView);
        }

        private bool CanLogSignOffODSRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "0F0FF8A3-59F1-4C52-9A3E-EEAB24929F54").Permission;
        }
        private void LogSignOffODSRB()
        {
            // The sign-off actions do not write IsLogbookActivated, so the target view receives
            // whatever value the last approve or reopen stored.
            _startParameter.IsForSignOff = true;
            _startParameter.IsForApprove = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ODSRecordBookActionsNavigationView);
        }

        private bool CanReopenODSRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "A24CEAEC-BE09-4A42-BC98-910A761B2DA5").Permission;
        }
        private void ReopenODSRB()
        {
            _startParameter.IsForApprove = false;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = true;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ODSRecordBookActionsNavigationView);
        }
        #endregion

        #region SRB Actions

        private bool CanApproveSewageRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "34DC13D6-B915-4209-8837-2C43D344D529").Permission;
        }
        private void ApproveSewageRB()
        {
            _startParameter.IsForApprove = true;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            // The sewage actions use the shared add/edit navigation and choose the view only
            // through the constant passed as the third argument.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.SewageRecordBookActionNavigationView);
        }

        private bool CanLogSignOffSewageRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "E84833A3-DD66-45E0-AC4B-783F9A6A9ECF").Permission;
        }
        private void LogSignOffSewageRB()
        {
            _startParameter.IsForSignOff = true;
            _startParameter.IsForApprove = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.SewageRecordBookActionNavigationView);
        }

        private bool CanReopenSewageRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "3BBC8188-0532-49A2-A402-F1E14A42F651").Permission;
        }
        private void ReopenSewageRB()
        {
            _startParameter.IsForApprove = false;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = true;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.SewageRecordBookActionNavigationView);
        }
        #endregion

        #region GRB Actions

        private bool CanApproveGarbageRB()
        {
            // Permission for approving the garbage record book; the garbage actions below use a
            // dedicated navigation method instead of a view constant.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "F3F0EB55-17F4-46E8-8090-3171A183660D").Permission;
        }
        private void ApproveGarbageRB()
        {
            _startParameter.IsForApprove = true;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            // Garbage record book actions go through their own navigation call, which takes only
            // the context and the parameter object.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGarbageRecordBookActionsNavigationView(NavigationContext, _startParameter);
        }

        private bool CanLogSignOffGarbageRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "379EA961-C345-489C-A9BB-C445AFCFCBC0").Permission;
        }
        private void LogSignOffGarbageRB()
        {
            _startParameter.IsForSignOff = true;
            _startParameter.IsForApprove = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGarbageRecordBookActionsNavigationView(NavigationContext, _startParameter);
        }

        private bool CanReopenGarbageRB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "5E363CE6-1354-434B-A631-A7492CB6EBB7").Permission;
        }
        private void ReopenGarbageRB()
        {
            // Same flag state as the other reopen actions, written in a different order; the order
            // has no effect because these are plain assignments.
            _startParameter.IsForSignOff = false;
            _startParameter.IsForApprove = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = true;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGarbageRecordBookActionsNavigationView(NavigationContext, _startParameter);
        }
        #endregion

        #region ORB Part B

        private bool CanApprovePartB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "876DB6CD-3B4F-4C85-A983-43173547E105").Permission;
        }
        private void ApproveORBPartB()
        {
            // The ORB Part B actions also pass the loaded event type list as SharedObject, so the
            // actions view can work with the event types. The ODS, sewage and garbage actions
            // leave SharedObject as it was.
            _startParameter.IsForApprove = true;
            _startParameter.IsForSignOff = false;
            // Replaces any SharedObject left by an earlier action, such as the single event that
            // AddEvent stores.
            _startParameter.SharedObject = _eventTypeList;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ORBPartBActionsNavigationView);
        }

        private bool CanLogSignOffORBPartB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "462E5CB0-916F-48F9-A869-7CF168C1F009").Permission;
        }
        private void LogSignOffORBPartB()
        {
            _startParameter.IsForSignOff = true;
            _startParameter.IsForApprove = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.SharedObject = _eventTypeList;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ORBPartBActionsNavigationView);
        }

        private bool CanReopenORBPartB()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "3D49E19F-E9C5-4D76-8D87-B2419B3A085A").Permission;
        }
        private void ReopenORBPartB()
        {
            _startParameter.IsForApprove = false;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = true;
            _startParameter.ParentId = ID;
            _startParameter.SharedObject = _eventTypeList;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.ORBPartBActionsNavigationView);
        }
        #endregion

        #region Add Event
        /// <summary>
        /// The CanAdd methods each gate one add command on its own security key; none of them looks
        /// at the selected item or the record status.
        /// </summary>
        private bool CanAddAdvNotification()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "08C9810A-FC21-468E-9168-C678ECF9CBFC").Permission;
        }

        private bool CanAddInadequacy()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "05BBF4DB-BDA2-4C12-A993-F87D39732630").Permission;
        }
        private bool CanAddCargoWaste()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "9A8154B2-88EA-4AEC-8138-A548B39B7340").Permission;
        }

        private bool CanAddSludgeWaste()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "83D440C9-2134-46EB-919D-475DA6536CCB").Permission;
        }

        private bool CanAddSewageWaste()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "D49FDBA5-45CA-447F-B108-C3B9A0775052").Permission;
        }

        private bool CanAddGarbageWaste()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "2174ADEB-F717-4AF5-A36E-C95832499EC3").Permission;
        }

        private bool CanAddOilyWaste()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "389D2D1B-9371-42D7-9FA4-08635B0D2DB8").Permission;
        }
        private bool CanAddODS()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "863DF185-0D56-47E4-B1DD-7F457E57203F").Permission;
        }
        private bool CanAddODSGasSupplyLog()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "E6096EAD-82BF-424A-B97D-8BD9DC58021D").Permission;
        }
        private void AddODSGasSupplyLog()
        {
            // Builds the Yes/No prompt that asks whether the gas supply came on board through a
            // requisition. Its Closed callback passes the nullable answer to
            // NavigateOdsGasSupplyLog.
            var popupParameter = new Common.Model.DialogParameters
            {
                OkButtonContent = ("Yes"),
                CancelButtonContent = ("No"),
                Content = "The ODS Gas supplies have come on board via a requisition ?\n" +
                    "If yes then proceed to link the requisition else click \"No\" to\n" +
                    "record the supply.",
                Closed = (validuser) => NavigateOdsGasSupplyLog(validuser)
            };

            // The task is not awaited, so this method returns as soon as the popup request has
            // been started.
            var task =
              GetAddPopupAsync(_startParameter,
                EnvironmentalManagerLogbookType.OzoneDepletingSubstancesLogBook,
                ODSAnnexure.None,
                Constants.AddODSGasSupplyLogView, popupParameter, null);
        }
        private bool CanAddODSOffLandingLog()
        {
            // Uses the same security key as CanAddODSGasSupplyLog, so the off-landing and gas
            // supply commands are always enabled or disabled together.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "E6096EAD-82BF-424A-B97D-8BD9DC58021D").Permission;
        }
        private void AddODSOffLandingLog()
        {
            // Marks the shared parameter as a new gas supply entry. If _startParameter is null, no
            // flags are set, but the popup is still requested with the null parameter.
            if (_startParameter != null)
            {
                _startParameter.DischargedType = DischargeType.GasSupplys;
                _startParameter.IsEditMode = false;
            }
            // Unlike the gas supply path, no dialog parameters are passed, so no Yes/No
            // requisition prompt is built here.
            var task =
             GetAddPopupAsync(_startParameter, EnvironmentalManagerLogbookType.OzoneDepletingSubstancesLogBook,
             ODSAnnexure.None, Constants.ODSGasLandingLogConfirmView, null, null);
        }

        /// <summary>
        /// Handles the result of the requisition-link dialog. It continues only when at least one
        /// requisition was picked and a start parameter exists.
        /// </summary>
        private void OnRequisitionLinked(List<VesselOrderSearchResponseViewModel> selectedRequisition)
        {
            if (selectedRequisition != null && selectedRequisition.Any() && _startParameter != null)
            {
                // Only the first selected requisition is used. If three are picked, only the
                // entity of the first reaches the add view.
                var vesselOrderSearchResponseViewModel = selectedRequisition.FirstOrDefault();
                // A new parameter object is built rather than reusing _startParameter, so the mode
                // flags set by earlier approve or reopen actions do not carry into the add view.
                // IsRequisitionMode marks that the entry is linked to a requisition.
                var _parameter = new EnvironmentalManagementParameter()
                {
                    RequisitionDetail = vesselOrderSearchResponseViewModel.Entity,
                    MenuItem = _startParameter.MenuItem,
                    FromDate = _startParameter.FromDate,
                    ToDate = _startParameter.ToDate,
                    ActivityId = _startParameter.ActivityId,
                    BunkringId = _startParameter.BunkringId,
                    SelectedEventIds = _startParameter.SelectedEventIds,
                    LogbookTypeId = _startParameter.LogbookTypeId,
                    IsRequisitionMode = true
                };

                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddODSGasSupplyLog(NavigationContext, _parameter);
            }
        }

        /// <summary>
        /// Routes the answer from the requisition prompt: true (Yes) opens the requisition-link
        /// dialog, false (No) opens the gas supply add view directly, and null does nothing.
        /// </summary>
        private void NavigateOdsGasSupplyLog(bool? validuser)
        {
            if (validuser.HasValue && validuser.Value)
            {
                // The dialog's selection is handled by OnRequisitionLinked, which opens the same
                // add view with the requisition attached.
                VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
            }
            else if (validuser.HasValue && !validuser.Value)
            {
                if (_startParameter != null)
                {
                    // Copies the same context fields as OnRequisitionLinked, but without
                    // RequisitionDetail and without setting IsRequisitionMode, so the supply is
                    // recorded unlinked.
                    var _parameter = new EnvironmentalManagementParameter()
                    {
                        MenuItem = _startParameter.MenuItem,
                        FromDate = _startParameter.FromDate,
                        ToDate = _startParameter.ToDate,
                        ActivityId = _startParameter.ActivityId,
                        BunkringId = _startParameter.BunkringId,
                        SelectedEventIds = _startParameter.SelectedEventIds,
                        LogbookTypeId = _startParameter.LogbookTypeId
                    };
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddODSGasSupplyLog(NavigationContext, _parameter);
                }
            }
        }
        /// <summary>
        /// Builds the arguments for the requisition-link dialog: the parent ID, the vessel, a
        /// CheckList flag, and a status filter holding the single value ApprovedForSupply.
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"VesselId", _vesselId},
                {"VesselName", _vesselName},
                {"CheckList", true },
                {"OrderStatusFilter", new List<DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus>(){ DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.ApprovedForSupply} }
            };
        }



        /// <summary>
        /// Enables Submit only when all of these hold: an item is selected, it is not deleted, its
        /// status key equals Saved or ApprovedNotSubmitted, and _hasSubmitRights is true. For
        /// example, an item already in WaitingForApproval returns false.
        /// </summary>
        private bool CanSubmit()
        {
            return SelectedItem != null && SelectedItem.IsDeleted == false && (SelectedItem.StatusId == ((EnvironmentalStatus.Saved).GetKeyValue()) || SelectedItem.StatusId == ((EnvironmentalStatus.ApprovedNotSubmitted).GetKeyValue())) && _hasSubmitRights;
        }

        private void Submit()
        {
            // An item that requires an attachment is stopped with an alert and is never sent; only
            // items without that flag reach the confirmation.
            if (SelectedItem != null && SelectedItem.IsAttachmentRequired == true)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                // The callback receives a nullable answer. Only an explicit true starts the
                // submission, so closing the dialog or answering No sends nothing.
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?",
               (obj) =>
               {
                   if (obj.HasValue && obj.Value)
                   {
                       // Fire-and-forget: the confirm callback does not wait for the service call,
                       // and any result is reported through AlertOnUI.
                       var task = SubmitForApproval();
                   }
               });
            }
        }
        /// <summary>
        /// Submits a request built by the caller, but only when a loaded event type has a
        /// DischargeEventCode whose string equals the key value of the request's discharge type.
        /// For example, code 12 matches only a type whose key value is "12".
        /// </summary>
        private void SubmitForApproval(ChangeWasteDischargeStatusRequest request)
        {
            if (_eventTypeList != null && _eventTypeList.Any(x => x.DischargeEventCode.ToString() == request.DischargeType.GetKeyValue()))
            {
                var task = SubmitAsync(request);
            }
        }

        /// <summary>
        /// Repeats the event type match and also checks the request for null. This makes it usable
        /// on its own, apart from SubmitForApproval(request).
        /// </summary>
        private async Task SubmitAsync(ChangeWasteDischargeStatusRequest request)
        {
            if (request != null && _eventTypeList != null && _eventTypeList.Any(x => x.DischargeEventCode.ToString() == request.DischargeType.GetKeyValue()))
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // cleared even when the call is cancelled or throws.
                AddIsBusy();
                UpdateResponse<bool> response = null;
                // The current cancellation token is released before a new one is obtained for this
                // call, and the same token is later passed to the refresh.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ChangeWasteDischargeStatus(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The refresh and the message run only when the service returns Result true. A
                // false result ends the method without any feedback.
                if (response != null && response.Result)
                {
                    // The refresh task is not awaited, so the success message can show before the
                    // updated discharge has been reloaded.
                    var updateTask = RefreshUpdatedWasteDischargeAsync(request.WasteId, request.DischargeType, token);

                    VMService.DialogService.AlertOnUI(MessageType.Information, "Discharge successfully sent for approval");
                }
            }
        }
        /// <summary>
        /// Submits the currently selected discharge by moving its status to WaitingForApproval. It
        /// expects SelectedItem to be non-null and DischargeType to have a value; reading .Value on
        /// an empty nullable throws InvalidOperationException.
        /// </summary>
        private async Task SubmitForApproval()
        {
            AddIsBusy();
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            var request = new ChangeWasteDischargeStatusRequest();
            request.DischargeType = SelectedItem.DischargeType.Value;
            request.Status = EnvironmentalStatus.WaitingForApproval;
            request.WasteId = SelectedItem.DischargeId;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ChangeWasteDischargeStatus(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                // Reads SelectedItem again after the await. If the selection changed while the
                // call ran, the refresh targets the newly selected item, not the one that was
                // submitted.
                var updateTask = RefreshUpdatedWasteDischargeAsync(SelectedItem.DischargeId, (SelectedItem.DischargeType).Value, token);

                VMService.DialogService.AlertOnUI(MessageType.Information, "Discharge successfully sent for approval");

            }
        }


        private bool CanApproveDischarge()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "EC7916BA-D2ED-4CA3-A984-FE7FDFF39F0F").Permission;
        }
        /// <summary>
        /// Opens the discharge summary report for this vessel with the VesselEmissionSummaryExcel
        /// menu type and a fixed title.
        /// </summary>
        private void VesselWasteEmissionSummaryExcel()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateVesselWasteEmissionSummaryReport(NavigationContext, _vesselId, _vesselName, null, true, false, UserMenuItemType.VesselEmissionSummaryExcel, "Environmental Discharge Summary Report");
        }
        /// <summary>
        /// Approves an ORB Part A discharge through its own navigation method, using the same
        /// approve flag state as the other record books.
        /// </summary>
        private void ApproveDischarge()
        {
            _startParameter.IsForApprove = true;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            _startParameter.ParentId = ID;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToORBPartAActionsNavigationView(NavigationContext, _startParameter);
        }
         

        #endregion

        #region Water Ballast

        private bool CanApproveWaterBallast()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "8CDC9FDA-743E-4CA3-BDFB-204B65B72D0B").Permission;
        }
        private void ApproveWaterBallast()
        {
            _startParameter.IsForApprove = true;
            _startParameter.IsForSignOff = false;
            // Water ballast actions pass the event type list as SharedObject in the same way as
            // ORB Part B.
            _startParameter.SharedObject = _eventTypeList;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.WaterBallastActionsNavigationView);
        }

        private bool CanLogSignOffWaterBallast()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "FE757EAC-C872-4035-BE27-3D0E03069D54").Permission;
        }
        private void LogSignOffWaterBallast()
        {
            // IsLogbookActivated is not written here, which matches the other sign-off actions.
            _startParameter.IsForSignOff = true;
            _startParameter.IsForApprove = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = false;
            _startParameter.ParentId = ID;
            _startParameter.SharedObject = _eventTypeList;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.WaterBallastActionsNavigationView);
        }

        private bool CanReopenWaterBallast()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "C3A0F2D9-3D54-46BD-9137-43FDECC23302").Permission;
        }
        private void ReopenWaterBallast()
        {
            _startParameter.IsForApprove = false;
            _startParameter.IsForSignOff = false;
            _startParameter.IsForLogView = false;
            _startParameter.IsForReopen = true;
            _startParameter.ParentId = ID;
            _startParameter.SharedObject = _eventTypeList;
            _startParameter.IsLogbookActivated = IsLogbookActivated;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _startParameter, Constants.WaterBallastActionsNavigationView);
        }

        private bool CanLogViewWaterBallast()
        {
            return true;
        }

        private void LogViewWaterBallast()
        {
        }
        #endregion



        /// <summary>
        /// Chooses between the link view and the plain log view based on IsForSearchAndLink. A null
        /// parameter navigates nowhere.
        /// </summary>
        private void NavigateToODSGasLandingLogConfirmView(EnvironmentalManagementParameter _parameter)
        {
            if (_parameter != null)
            {
                if (_parameter.IsForSearchAndLink)
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _parameter, Constants.ODSGasLandingLogLinkView);
                }
                else
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _parameter, Constants.ODSGasLandingLogView);
                }
            }

        }
        /// <summary>
        /// Always opens the plain gas landing log view, whatever IsForSearchAndLink says; a null
        /// parameter is ignored.
        /// </summary>
        private void NavigateToODSGasLandingLogView(EnvironmentalManagementParameter _parameter)
        {
            if (_parameter != null)
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, _parameter, Constants.ODSGasLandingLogView);
            }

        }

        /// <summary>
        /// Opens the add popup for one event picked from the grouped event menu, using that event's
        /// metadata to set up the shared parameter.
        /// </summary>
        private void AddEvent(EnvironmentLogbookDischargeEventViewModel selectedItem)
        {
            // The menu is closed before the null checks, so it closes even when no event was
            // selected.
            IsGroupedEventMenuOpen = false;
            if (selectedItem != null && _startParameter != null)
            {
                _startParameter.DischargedTypeId = selectedItem.DischargeEventId;
                // Cleared so that a discharge ID left by an earlier edit does not turn this new
                // entry into an edit of that record.
                _startParameter.WasteDischargeId = null;
                _startParameter.SharedObject = selectedItem;
                // Turns the event's numeric code into a DischargeType in two steps: first look up
                // the enum member name whose key value equals the code's string, then parse that
                // name. Enum.Parse throws if the lookup gives a name that is not a DischargeType
                // member.
                _startParameter.DischargedType = (DischargeType)Enum.Parse(typeof(DischargeType), EnumsHelper.GetEnumItemFromKeyValue(typeof(DischargeType), selectedItem.DischargeEventCode.ToString()));
                // A missing QuantityCalculation becomes 0, so the target view always receives a
                // number.
                _startParameter.QuantityCalculation = selectedItem.QuantityCalculation.HasValue ? selectedItem.QuantityCalculation.Value : 0;
                _startParameter.ApplicableForPort = selectedItem.ApplicableForPort;
                _startParameter.ApplicableForSea = selectedItem.ApplicableForSea;
                _startParameter.Param1 = selectedItem.Param1;
                // The view to open comes from the event's own ViewName, and the event is passed
                // both as SharedObject and as the last argument. The task is not awaited.
                var task =
                  GetAddPopupAsync(_startParameter,
                    EnvironmentalManagerLogbookType.GarbageRecordBook, null, selectedItem.ViewName, null, selectedItem);
            }
        }

        private bool CanAddEquipmentRechargeRepairView()
        {
            // Permission check for adding an equipment recharge or repair entry, read from its own
            // security key.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "4B0F79EF-E2DA-474E-B2FF-45DE70C6BE84").Permission;
        }


    }
}
