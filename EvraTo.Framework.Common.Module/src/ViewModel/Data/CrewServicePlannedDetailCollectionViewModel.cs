/*
 * Shows a paged, auto-scrolling list of crew planned-service (NAN) rows for the current
 * SearchRequest and offers two row actions, resend NAN and no response. GetItems calls the crewing
 * data service, wraps each returned record in a CrewServicePlannedDetailViewModel and can
 * preselect the first row. Changing the selection re-evaluates both commands, which also back the
 * context menu built in the constructor. Resend may first ask the user for a mobilisation cell and
 * wait for the answer, then opens the add/edit LOI dialog. No response asks for confirmation,
 * saves a rejection and broadcasts the notification id through the messenger when the save
 * succeeds.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Attribute;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CrewServicePlannedDetailCollectionViewModel : BaseScrollCollection<EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel>
    {
        /// <summary>
        /// Copied onto every item view model that GetItems creates, as its
        /// IsIntialisedByNANManager.
        /// </summary>
        bool _isIntialisedByNANManager;
        CrewNANSearchRequest _searchRequest;
        /// <summary>
        /// While this is null, GetItems makes no service call and returns an empty result. Cleanup
        /// resets it to null.
        /// </summary>
        public CrewNANSearchRequest SearchRequest
        {
            get
            {
                return _searchRequest;
            }
            private set
            {
                _searchRequest = value;
                RaisePropertyChanged(() => SearchRequest);
            }
        }

        bool _isShowResendNan;
        /// <summary>
        /// Handed to the edit dialog as isShowResendNan in the non-resend branch of Resend.
        /// </summary>
        public bool IsShowResendNan
        {
            get { return _isShowResendNan; }
        }

        private int _totalResultCount;
        /// <summary>
        /// Set from the server's TotalRecords only when the request names no notification ids; in
        /// the preselect case it keeps its previous value.
        /// </summary>
        public int TotalResultCount
        {
            get { return _totalResultCount; }
            private set
            {
                _totalResultCount = value;
                RaisePropertyChanged(() => TotalResultCount);
            }
        }

        /// <summary>
        /// CreateCrewActions reads ResendCommand and NoResponseCommand, so both commands are
        /// created lazily here, before the first page loads.
        /// </summary>
        public CrewServicePlannedDetailCollectionViewModel(INavigationContext navigationContext, bool isIntialisedByNANManager) : base(navigationContext, false)
        {
            AutoPage = true;
            CreateCrewActions();
            _isIntialisedByNANManager = isIntialisedByNANManager;
        }

        // Fetch crew planned service (NAN) details.
        protected override async Task<ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel>>> GetItems(PagedRequest request,
            CancellationToken token)
        {
            // Replaces whatever page size the caller set, so every page requests up to 1200 rows.
            request.PageSize = 1200;

            PagedResponse<List<CrewServicePlannedDetail>> result = null;
            if (SearchRequest != null)
            {
                // Paired with RemoveIsBusy in the finally block, so the busy state is released
                // even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed and leaves result null, which falls through to
                    // the empty result below.
                    result = await VMService.DataService.CrewingDataserviceAPI.
                             SearchCrewNANDetailsPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<CrewNANSearchRequest>(request, SearchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A null response, a null list and an empty list all return EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                List<EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel> crewServicePlannedDetailslist = new List<EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel>();
                crewServicePlannedDetailslist.AddRange(result.Result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel(x, NavigationContext, false) { IsIntialisedByNANManager = _isIntialisedByNANManager }));

                // Pre-select the NAN if request has one, to be sent to UI to create Navigation stack for this screen.
                if (SearchRequest != null && SearchRequest.AssignmentNotificationIds != null &&
                    SearchRequest.AssignmentNotificationIds.Any())
                {
                    // Setting SelectedItem also runs OnSelectedItemChanged, so the command states
                    // are refreshed as soon as the page arrives.
                    SelectedItem = crewServicePlannedDetailslist.FirstOrDefault();
                }
                else
                {
                    TotalResultCount = result.TotalRecords;
                }

                // The paging figures come from the server response, not from the request, so they
                // reflect what was actually returned.
                return new ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel>>(crewServicePlannedDetailslist, result.TotalPages,
                    result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.CrewServicePlannedDetailViewModel>>.EmptyResult();
            }
        }

        RelayCommand _noResponseCommand;
        RelayCommand _resendNanCommand;
        RelayCommand _editCommand;
        /// <summary>
        /// Only ResendCommand and NoResponseCommand have CanExecute checks, so only those two are
        /// refreshed for the new selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            ResendCommand.RaiseCanExecuteChanged();
            NoResponseCommand.RaiseCanExecuteChanged();

            base.OnSelectedItemChanged();
        }

        public RelayCommand NoResponseCommand
        {
            get
            {
                return _noResponseCommand ?? (_noResponseCommand = new RelayCommand(SaveNoResponseDetails, canResponseDetails));
            }
        }

        public RelayCommand ResendCommand
        {
            get
            {
                return _resendNanCommand ?? (_resendNanCommand = new RelayCommand(Resend, CanResend));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                // Runs the same Resend handler as ResendCommand but has no CanResend guard, so it
                // stays enabled whatever row is selected.
                return _editCommand ?? (_editCommand = new RelayCommand(Resend));
            }
        }

        List<MenuItem> _crewActionContextMenu;
        public List<MenuItem> CrewActionContextMenu
        {
            get { return _crewActionContextMenu; }
            private set
            {
                _crewActionContextMenu = value;
                RaisePropertyChanged(() => CrewActionContextMenu);
            }
        }
        public void CreateCrewActions()
        {
            List<MenuItem> menu = null;
            menu = new List<MenuItem>
            {
                new MenuItem {Label = "Resend NAN", Command = ResendCommand, Icon=new ResourceIcon("ImportDataGeometry") },
                new MenuItem {Label = "No response", Command = NoResponseCommand, Icon=new ResourceIcon("SupplierDetachGeometry") },
            };

            if (menu.Any())
            {
                CrewActionContextMenu = new List<MenuItem>();
                CrewActionContextMenu.AddRange(menu);
            }
        }

        /// <summary>
        /// Opens the add-mobilisation-cell dialog and waits for its SaveExecuted callback. The
        /// callback sets both the confirmation flag and the chosen id, and the loop polls every 500
        /// ms until the flag is set. The wait therefore ends only once SaveExecuted has been
        /// invoked. Returns null when there is no selection or the selected row has no CrewId.
        /// </summary>
        private async Task<string> GetMobCellIdFromUserAsync()
        {
            string mobilisationCellId = null;
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId))
            {
                bool? isSavedMobilisationCell = null;
                CrewNavParam parameter = new CrewNavParam
                {
                    SaveExecuted = (isConfirmed, result) =>
                    {
                        isSavedMobilisationCell = isConfirmed;
                        mobilisationCellId = (result as CrewNavParam).MobCellId;
                    },
                    CrewId = SelectedItem.CrewId,
                    IsLocalSave = false
                };
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddMobilisationCellDialogView(NavigationContext, parameter);

                while (isSavedMobilisationCell == null)
                {
                    await Task.Delay(500);
                }
            }

            return mobilisationCellId;
        }

        private async void Resend()
        {
            string mobCellId = null;

            // The user is only asked for a cell when the selected row has none.
            if (SelectedItem != null && string.IsNullOrWhiteSpace(SelectedItem.MobilisationCellId))
            {
                mobCellId = await GetMobCellIdFromUserAsync();
            }

            if (!string.IsNullOrWhiteSpace(mobCellId))
            {
                // Writing the chosen id back to the row makes the check below pass and keeps the
                // id on the row for later actions.
                SelectedItem.MobilisationCellId = mobCellId;
            }

            // With no cell from either the row or the dialog, no dialog opens and only the warning
            // below is shown.
            if (SelectedItem != null && (!string.IsNullOrWhiteSpace(SelectedItem.MobilisationCellId) || !string.IsNullOrWhiteSpace(mobCellId)))
            {
                // Null becomes an empty string, so the dialog always receives a non-null existing
                // id.
                var existingId = SelectedItem.AssignmentNotificationId != null ? SelectedItem.AssignmentNotificationId : string.Empty;
                // Rows flagged IsResend open the dialog in resend mode with a null notification id
                // and the old id passed as existingId. Other rows open the existing notification
                // for editing, and its callback reopens the dialog in resend mode the same way.
                if (SelectedItem.IsResend)
                {
                    string notificationId = null;
                    VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditLOIDialogView(NavigationContext, SelectedItem.ServiceId,
                                                                        notificationId, NavigationContext.ID, SelectedItem.BerthId, false, true, existingId);
                }
                else
                {
                    string notificationId = existingId;
                    VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditLOIDialogView(NavigationContext, SelectedItem.ServiceId,
                                                                                               notificationId, NavigationContext.ID, SelectedItem.BerthId,
                                                                                               false, false, isShowResendNan: IsShowResendNan, callbackAction: () =>
                                                                                               {
                                                                                                   VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditLOIDialogView(NavigationContext, SelectedItem.ServiceId,
                                                                                                   null, NavigationContext.ID, SelectedItem.BerthId,
                                                                                                   false, true, existingId);
                                                                                               });
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot resend NAN without mobilisation cell");
            }
        }

        /// <summary>
        /// Returns false with no selection or when the status is Rejected, NANCancelled or
        /// InvalidNAN. Otherwise it requires a NavigationContext and the row's IsResend flag.
        /// </summary>
        private bool CanResend()
        {
            if (SelectedItem != null && SelectedItem.PlanningStatusId != CrewPlanningStatus.Rejected.GetKeyValue() &&
                SelectedItem.PlanningStatusId != CrewPlanningStatus.NANCancelled.GetKeyValue() &&
                SelectedItem.PlanningStatusId != CrewPlanningStatus.InvalidNAN.GetKeyValue())
            {
                return NavigationContext != null && SelectedItem.IsResend;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Enabled only while the selected row reports IsNANAwaiting.
        /// </summary>
        private bool canResponseDetails()
        {
            if (SelectedItem != null)
            {
                return SelectedItem.IsNANAwaiting;
            }
            return false;
        }

        private void SaveNoResponseDetails()
        {
            DialogParameters crewConfirmation = new DialogParameters
            {
                Content = "Are you sure you want to reject this NAN?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (returnValue) =>
                {
                    // The save runs only when the dialog returns exactly boolean true; false, null
                    // or any other value does nothing.
                    if (object.Equals(returnValue, true))
                    {
                        await NoResponseRejectNAN();
                    }
                }
            };
            VMService.DialogService.Confirm(crewConfirmation);
        }

        private async Task NoResponseRejectNAN()
        {
            if (SelectedItem != null)
            {
                // Builds a single record marked with the NoResponse status and the fixed reject
                // reason. StartDate and EndDate must both have values, because .Value on an empty
                // nullable throws InvalidOperationException. Notes and ContractRate are trimmed
                // when they are not blank.
                var vasl = new CrewAssignmentNotificationMain
                {
                    AssignmentNotificationId = SelectedItem.AssignmentNotificationId,
                    CrewId = SelectedItem.CrewId,
                    ExpiryDate = SelectedItem.NANExpiryDate,
                    Notes = !string.IsNullOrWhiteSpace(SelectedItem.Notes) ? SelectedItem.Notes.Trim() : null,
                    RankId = SelectedItem.BerthRankId,
                    RejectReasonId = "VGRP00000009", // ‘No Response’ == VGRP00000009
                    ResponseStatusId = CrewLOIStatus.NoResponse.GetKeyValue(),
                    ResponseDate = SelectedItem.ResponseDate,
                    ServiceId = SelectedItem.ServiceId,
                    SignOffDate = SelectedItem.EndDate.Value,
                    SignOnDate = SelectedItem.StartDate.Value,
                    VesselId = SelectedItem.VesselId,
                    AdditionalInformation = !string.IsNullOrWhiteSpace(SelectedItem.ContractRate) ? SelectedItem.ContractRate.Trim() : SelectedItem.ContractRate,
                    BerthId = SelectedItem.BerthId,
                    IsBerthAutoApprove = false,
                    RequirementCancelNotes = SelectedItem.CancellationNotes,
                    RequirementSubStatus = SelectedItem.CancelSubStatus,
                };
                var loiToSend = new List<CrewAssignmentNotificationMain>();
                loiToSend.Add(vasl);

                List<SaveCrewServicePlannedResponse> result = null;
                // Busy state wraps only the service call. A cancellation is swallowed and leaves
                // result null, so the failure alert is shown.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewLOIDetail
                        (loiToSend, false, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Success is judged only by a non-empty response list; a null or empty list shows
                // the failure alert.
                if (result != null && result.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "NAN updated successfully.");
                    // Listeners registered for this token receive the saved notification id, for
                    // example to refresh their own views.
                    Messenger.Default.Send(SelectedItem.AssignmentNotificationId, "NANNoResponseSaveSuccessfulToken");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failed, "Sorry! Failed to update NAN.");
                }
            }
        }

        /// <summary>
        /// Nulling the command fields makes the command getters build fresh RelayCommand instances
        /// if they are read again.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewActionContextMenu != null)
            {
                CrewActionContextMenu = null;
            }
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }
            _noResponseCommand = null;
            _editCommand = null;
            _resendNanCommand = null;
        }
    }
}
