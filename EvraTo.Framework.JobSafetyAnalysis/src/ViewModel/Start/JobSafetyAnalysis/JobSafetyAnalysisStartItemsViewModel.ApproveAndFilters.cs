/*
 * Handles job approval, list refreshes after job changes, command enablement and the side filter
 * that chooses the vessel for the job list. The side filter is built with ApplyFilterAction as its
 * callback. Choosing a vessel there updates _startParameter, _vesselId and the
 * _checkOverdueClosure flag, then starts RefreshData. RefreshData loads the vessel configuration
 * when the vessel has changed, then either runs the overdue-closure check or refreshes the list
 * directly. Both paths end with Refresh followed by RaiseCommandChange, so command buttons are
 * re-evaluated after the list and rights are reloaded.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {
        #region Command Execution

        /// <summary>
        /// Makes the view re-query CanExecute for each job command after a refresh or a selection
        /// change. Most commands are reached through their backing field with a null check, so a
        /// command that was never built is skipped rather than created here.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_openSearchJobCommand != null)
                OpenSearchJobCommand.RaiseCanExecuteChanged();
            _createJobCommand?.RaiseCanExecuteChanged();
            _copyJobCommand?.RaiseCanExecuteChanged();
            _closeJobCommand?.RaiseCanExecuteChanged();
            _cancelJobCommand?.RaiseCanExecuteChanged();
            DeleteJobCommand?.RaiseCanExecuteChanged();
            _submitCommand?.RaiseCanExecuteChanged();
            _reopenJobCommand?.RaiseCanExecuteChanged();
            _rejectJobCommand?.RaiseCanExecuteChanged();
            _approveCommand?.RaiseCanExecuteChanged();
            _editCommand?.RaiseCanExecuteChanged();
            _sentOfficeCommand?.RaiseCanExecuteChanged();
            _jobSafetyAnalysisReportCommand?.RaiseCanExecuteChanged();
            _printJobSafetyAnalysisOverviewReportCommand?.RaiseCanExecuteChanged();
            _marineToolboxJobSafetyAnalysisReportCommand?.RaiseCanExecuteChanged();
            _createJsaFromLibraryCommand?.RaiseCanExecuteChanged();
            _viewLibraryCommand?.RaiseCanExecuteChanged();
        }
        #endregion

        private void JobApproved(string jobId)
        {
            // Nothing happens without a start parameter or with a blank id. Otherwise the id is
            // stored so the following Refresh re-selects the approved job.
            if (_startParameter != null && !string.IsNullOrWhiteSpace(jobId))
            {
                _startParameter.SelectedJobId = jobId;
                ClearIsDirty();
                Refresh();
            }
        }

        private void OnJobDetailChangeRefreshCollection(JobCreationChangeMessage message)
        {
            // An added job triggers a full refresh that selects the new job. An update reloads
            // only that job in place. Other change types are ignored.
            if (message.EntityChangeType == ChangeTypes.Add)
            {
                _startParameter.SelectedJobId = message.JobId;
                ClearIsDirty();
                Refresh();
            }
            else if (message.EntityChangeType == ChangeTypes.Update)
            {
                // The current token is released and replaced, so this reload runs under a fresh
                // token. The returned task is not awaited.
                ReleaseCurrentCancelationToken();
                var currentToken = CreateCurrentCancelationToken();
                var task = RefreshUpdatedJobDetailsAsync(message.JobId, currentToken);
            }
        }

        private bool CanSendToOfficeJob()
        {
            bool canSendToOffice = false;
            // Sending to the office depends only on the Draft status key being among the available
            // action rights. Unlike approval, it does not require a selected item, and null rights
            // give false.
            if (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(Enumerations.Vessel.JSAStatus.Draft)))
                canSendToOffice = true;
            return canSendToOffice;
        }

        private bool CanApproveJob()
        {
            // Approval needs a selected item and the WaitingForApproval status key among the
            // available action rights.
            return (SelectedItem != null && _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(Enumerations.Vessel.JSAStatus.WaitingForApproval)));
        }

        private void ApproveJob()
        {
            // The first character of the risk description is read as the risk factor. For example,
            // "4 - ..." gives 4, which is 3 or more, so the user must confirm first. Lower factors
            // go straight to the approval navigation.
            if (Convert.ToInt32(SelectedItem.RiskFactorDescription.Substring(0, 1)) >= 3)
            {
                DialogParameters dp = new DialogParameters
                {
                    OkButtonContent = "OK",
                    CancelButtonContent = "Cancel",
                    Content = "There are one or more hazards with risk factor 3 and above. Reducing the risk factor is recommended.\n" +
                    "Click on \"OK\" to continue approving JSA with risk factor 3 or above\n" +
                    "Click on \"Cancel\" to add further control measures.",
                    Closed = ApproveAction
                };

                // The dialog result arrives in ApproveAction through the Closed callback.
                VMService.DialogService.Confirm(dp);
            }
            else
            {
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext,
                    new JSANavigationParameter { JobId = SelectedItem.JobId, status = Enumerations.Vessel.JSAStatus.WaitingForApproval, sharedObject = SelectedItem});
            }
        }

        private void ApproveAction(bool? confirmed)
        {
            // Only an explicit OK continues to the approval view. Cancel or a dialog closed
            // without a choice (null) broadcasts false under the "RANotAdequate" token instead.
            if (confirmed.HasValue && confirmed.Value)
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext,
                    new JSANavigationParameter { JobId = SelectedItem.JobId, status = Enumerations.Vessel.JSAStatus.WaitingForApproval, sharedObject = SelectedItem });
            else
                Messenger.Default.Send<bool>(false, "RANotAdequate");
        }

        private async Task RefreshUpdatedJobDetailsAsync(string jobId, CancellationToken token)
        {
            // A cancelled request is swallowed and leaves response null, so the list stays
            // unchanged. The busy counter is always released in finally.
            JsaJobDetailResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselJSAService.GetJsaJobById(jobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // The row is matched by JobId. When the job is not in the list, nothing is
                // inserted.
                var temp = this.FirstOrDefault(obj => obj.JobId == jobId);

                if (temp != null)
                {
                    var index = IndexOf(temp);
                    if (index != -1)
                    {
                        // The old row is removed and the new one inserted at the same index, which
                        // keeps the list order, and the new row is then selected.
                        Remove(temp);
                        // The rebuilt row takes the current vessel and the PIN-acknowledgement
                        // setting cached from the vessel configuration.
                        var item = new JsaJobDetailResponseViewModel(response, NavigationContext) {
                            SelectedVessel = _startParameter.SelectedVessel,
                            CrewToolboxTalkAcknowledgementWithPINPassword = _crewToolboxTalkAcknowledgementWithPINPassword
                        };
                        Insert(index, item);
                        SelectedItem = item;
                    }
                    ClearIsDirty();
                }
            }
        }


        #region Init View / Model

        private async Task InitialiseFilters(JobSafetyAnalysisStartParameter startParameter)
        {
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            // The current user is loaded before the side filter is built.
            await GetCurrentUser(cancellationToken);

            // A filter is built when none exists, and rebuilt whenever the view is opened from the
            // vessel dashboard.
            if (SideFilter == null
                || (startParameter != null && startParameter.IsFromVesselDashboard))
            {
                SideFilter = new JobSafetyAnalysisSideViewModel(NavigationContext, _vesselId, startParameter, ApplyFilterAction);

                SetUpJobTypeAndStatusFilter();

                // The overdue-closure check is armed only for a dashboard entry with a selected
                // vessel, and not when the entry came from a closure click or from pending
                // actions.
                if (startParameter != null && startParameter.IsFromVesselDashboard 
                    && !_startParameter.IsClosureClicked && !_startParameter.IsFromPendingActions
                    && _startParameter.SelectedVessel != null)
                {
                    _checkOverdueClosure = true;
                }
                _isRefreshJSADetail = false;
            }

            // Search text carried in the start parameter is copied into the filter.
            if (_sideFilter != null && startParameter != null && !string.IsNullOrWhiteSpace(startParameter.JsaSearchText))
            {
                _sideFilter.SearchText = startParameter.JsaSearchText;
            }
            // This applies only when _isRefreshJSADetail is still set, which the rebuild block
            // above clears, and the entry is not from the dashboard. The filter field is dropped
            // and the list is refreshed with the new start parameter.
            if(_isRefreshJSADetail && startParameter != null && !startParameter.IsFromVesselDashboard)
            {
                _isRefreshJSADetail = false;
                _sideFilter = null;
                Refresh(startParameter);
            }
        }

        private void ApplyFilterAction()
        {
            if (SideFilter != null)
            {
                if (_startParameter == null)
                    _startParameter = new JobSafetyAnalysisStartParameter();

                // This branch handles a vessel picked from the vessels list. Fleet, vessel
                // management, library and office items are excluded.
                if (SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null && SideFilter.Vessels.SelectedItem.Entity != null
                    && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(Enumerations.Common.UserMenuItemType.Fleet)
                    && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(Enumerations.Common.UserMenuItemType.VesselManagement)
                    && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(Enumerations.Common.UserMenuItemType.Library)
                    && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(Enumerations.Common.UserMenuItemType.Office))
                {
                    SideFilter.IsVesselsOpen = false;
                    // A vessel chosen in the lookup takes precedence. Its display text is "name -
                    // accounting company id", for example "Alpha - 101".
                    if (SideFilter.VesselLookup.SelectedItem != null)
                    {
                        if (SideFilter.VesselLookup.SelectedItem.Entity.VesselId != _vesselId)
                        {
                            // Switching to a different vessel arms the overdue-closure check for
                            // the next RefreshData.
                            _checkOverdueClosure = true;
                        }
                        _startParameter.SelectedVessel = new UserMenuItem
                        {
                            DisplayText = SideFilter.VesselLookup.SelectedItem.Entity.VesselName + " - " +
                                          SideFilter.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                            Identifier = SideFilter.VesselLookup.SelectedItem.Entity.VesselId,
                            UserMenuItemType = Enumerations.Common.UserMenuItemType.Vessel
                        };
                        _vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
                    }
                    else
                    {
                        // With no lookup selection, the list entity itself becomes the vessel, but
                        // only when it has a non-blank identifier.
                        if (!string.IsNullOrWhiteSpace(SideFilter.Vessels.SelectedItem.Entity.Identifier))
                        {
                            if (SideFilter.Vessels.SelectedItem.Entity.Identifier != _vesselId)
                            {
                                _checkOverdueClosure = true;
                            }
                            _startParameter.SelectedVessel = SideFilter.Vessels.SelectedItem.Entity;
                            _vesselId = _startParameter.SelectedVessel.Identifier;
                        }
                    }

                    if (_startParameter.SelectedVessel != null)
                        VesselName = _startParameter.SelectedVessel.DisplayText;
                }
                else if (SideFilter.SelectedMenuItem != null)
                {
                    SideFilter.IsVesselsOpen = false;

                    // Selecting the menu item of the current vessel again changes nothing here.
                    if (SideFilter.SelectedMenuItem.Identifier != _vesselId)
                    {
                        if (!string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier))
                        {

                            _startParameter.SelectedVessel = SideFilter.SelectedMenuItem;
                            _vesselId = _startParameter.SelectedVessel.Identifier;
                            _checkOverdueClosure = true;
                        }

                        VesselName = _startParameter.SelectedVessel.DisplayText;
                    }
                }


                // Data is reloaded only when a vessel-type item is chosen in the menu or stored as
                // the selected vessel. Other selections only update the filter state. The task is
                // not awaited.
                if ((SideFilter.SelectedMenuItem != null && SideFilter.SelectedMenuItem.UserMenuItemType == Enumerations.Common.UserMenuItemType.Vessel) ||
                    (_startParameter != null && _startParameter.SelectedVessel != null && _startParameter.SelectedVessel.UserMenuItemType == Enumerations.Common.UserMenuItemType.Vessel))
                {
                    var task = RefreshData();
                }
            }
        }

        async Task RefreshData()
        {
            // The current token is reused, not replaced, so releasing it elsewhere also stops this
            // chain.
            var token = GetCurrentCancellationToken();
            // The configuration is fetched only when none is cached or it belongs to another
            // vessel.
            if (_vesselConfigurationDetails == null || !_vesselConfigurationDetails.VesselId.Equals(_vesselId))
            {
                await GetVesselConfigurationDetails(_vesselId, token);
            }
            SetUpJobTypeAndStatusFilter();
            if (_checkOverdueClosure)
            {
                // When the check runs, that method performs Refresh and RaiseCommandChange itself.
                var task = GetOverdueJSAClosureAlertAsync(_vesselId, token);
            }
            else
            {
                Refresh();
                RaiseCommandChange();
            }
        }

        async Task GetVesselConfigurationDetails(string vesId, CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                // A blank id skips the request and keeps any previously cached configuration.
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    _vesselConfigurationDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_vesselConfigurationDetails != null)
            {
                // The PIN setting is updated only when a configuration is available. Otherwise it
                // keeps its previous value.
                _crewToolboxTalkAcknowledgementWithPINPassword = _vesselConfigurationDetails != null && _vesselConfigurationDetails.ToolboxTalkCrewAcknowledgementWithPINPassword;
            }
        }

        private async Task GetOverdueJSAClosureAlertAsync(string vesselId, CancellationToken cancellationToken)
        {
            // A blank vessel id does nothing here. That includes no Refresh and leaving
            // _checkOverdueClosure set.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                List<JsaJobDetailResponse> closureList = null;
                AddIsBusy();
                try
                {
                    closureList = await VMService.DataService.VesselJSAService.GetOverdueClosureJSADetail(vesselId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (closureList != null && closureList.Any())
                {
                    // The overdue jobs reach the alert view through the start parameter's
                    // SharedObject.
                    _startParameter.SharedObject = closureList;
                    VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateOverdueClosureAlertView(NavigationContext, _startParameter);
                }

                // The list refreshes whether or not alerts were found. Clearing the flag stops
                // later filter applies for the same vessel from repeating the check.
                Refresh();
                RaiseCommandChange();
                _checkOverdueClosure = false;
            }
        }
        #endregion
    }
}
