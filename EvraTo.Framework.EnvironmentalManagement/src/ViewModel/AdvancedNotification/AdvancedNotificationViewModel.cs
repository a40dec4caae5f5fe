/*
 * Backs a searchable list of a vessel's advance notifications. RefreshAsync takes the navigation
 * parameter, builds or updates the search filter, loads the previous-location list and then starts
 * a search whose results replace the rows of AdvanceNotifications. Changing the selection clears
 * three workflow-rights flags and fetches them again asynchronously; together with status,
 * deletion, age and a security key, these flags decide which commands are enabled. Add, view, edit
 * and approve navigate to other views, passing either the shared start parameter or a status
 * request. Messenger registrations made in the constructor trigger a new search when another view
 * reports a change, and Cleanup removes them.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

    public class AdvancedNotificationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Captured by RefreshAsync and passed to the add/edit view on each navigation, with
        /// CanEditView and AdvanceNotificationId changed in place first. While it is null, Add,
        /// View and Edit do nothing.
        /// </summary>
        private EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter _startParameter;
        /// <summary>
        /// Kept from the last refresh whose parameter carried a menu item; also used as the vessel
        /// parameter of the printed report.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Id of the row to reselect after the next search. It is set from an entity-change message
        /// and cleared by RefreshAsync, so a plain refresh selects the first row.
        /// </summary>
        private string _ennId;
        /// <summary>
        /// Edit, submit and approve rights for the selected row. OnSelectedNotification sets them
        /// to false and GetRoleRights sets them from the workflow's action keys.
        /// </summary>
        private bool _hasEditRights;
        private bool _hasSubmitRights;
        private bool _hasApproveRights;
        /// <summary>
        /// Action keys returned by the workflow for the selected notification; GetRoleRights reads
        /// it to set the three rights flags.
        /// </summary>
        private List<string> _availableActionRights;
        private ProgressIndicator _progress;
        /// <summary>
        /// Locations returned by the service, exposed for the search filter's location choices.
        /// </summary>
        private List<string> _previousLocationList;
        private SpecialisedObservableCollection<AdvancedNotificationsResponseViewModel> _advanceNotifications;
        private AdvancedNotificationsResponseViewModel _selectedNotification;
        private List<MenuItem> _contextMenu;
        private AdvancedNotificationsRequestViewModel _searchRequest;
        private RelayCommand _addCommand;
        private RelayCommand _viewCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _printCommand;
        private RelayCommand _submitAdvNotificationCommand;

        public ProgressIndicator Progress
        {
            get => this._progress;

            set => this.Set(() => this.Progress, ref this._progress, value);
        }

        public List<string> PreviousLocationList
        {
            get => this._previousLocationList;

            set => this.Set(() => this.PreviousLocationList, ref this._previousLocationList, value);
        }

        public SpecialisedObservableCollection<AdvancedNotificationsResponseViewModel> AdvanceNotifications
        {
            get => this._advanceNotifications;

            set => this.Set(() => this.AdvanceNotifications, ref this._advanceNotifications, value);
        }

        public AdvancedNotificationsResponseViewModel SelectedNotification
        {
            get => this._selectedNotification;

            set
            {
                // Set returns true only when the value actually changes. Each search builds new
                // row objects, so a new result normally triggers a rights reload. When a null
                // selection stays null, OnSelectedNotification is not called.
                if (this.Set(() => this.SelectedNotification, ref this._selectedNotification, value))
                {
                    this.OnSelectedNotification();
                }
            }
        }

        /// <summary>
        /// Built on first access and then kept; its items hold the Edit, Delete and Approve command
        /// instances.
        /// </summary>
        public List<MenuItem> ContextMenu => this._contextMenu ?? (this._contextMenu = this.InitialiseContextMenu());

        public AdvancedNotificationsRequestViewModel SearchRequest
        {
            get => this._searchRequest;
            set => this.Set(() => this.SearchRequest, ref this._searchRequest, value);
        }

        /// <summary>
        /// Each command is created on first access. Add and Clear have no CanExecute delegate, so
        /// they are always enabled and RaiseCommandChanges skips them.
        /// </summary>
        public RelayCommand AddCommand => this._addCommand ?? (this._addCommand = new RelayCommand(this.AddNotification));

        public RelayCommand ViewCommand => this._viewCommand ?? (this._viewCommand = new RelayCommand(this.ViewNotification, this.CanViewNotification));

        public RelayCommand EditCommand => this._editCommand ?? (this._editCommand = new RelayCommand(this.EditNotification, this.CanEditNotification));

        public RelayCommand DeleteCommand => this._deleteCommand ?? (this._deleteCommand = new RelayCommand(this.DeleteAdvanceNotification, this.CanDeleteAdvanceNotification));

        public RelayCommand SearchCommand => this._searchCommand ?? (this._searchCommand = new RelayCommand(this.SearchAdvanceNotification, this.CanSearchAdvanceNotification));

        public RelayCommand ClearCommand => this._clearCommand ?? (this._clearCommand = new RelayCommand(this.ClearSearch));

        public RelayCommand ApproveCommand => this._approveCommand ?? (this._approveCommand = new RelayCommand(this.ApproveAdvanceNotification, this.CanApproveAdvanceNotification));

        public RelayCommand PrintCommand => this._printCommand ?? (this._printCommand = new RelayCommand(this.PrintAdvanceNotificationReport, this.CanPrintAdvanceNotificationReport));

        public RelayCommand SubmitAdvNotificationCommand => this._submitAdvNotificationCommand ?? (this._submitAdvNotificationCommand = new RelayCommand(this.SubmitNotification, this.CanSubmitNotification));

        public AdvancedNotificationViewModel()
            : base("Advance Notification", "Advance Notification", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
            // Entity-change messages carry the id of a row to reselect. The second registration
            // only receives messages sent with the "AdvNotificationApproved" token. Cleanup
            // unregisters both with the same token and handlers.
            Messenger.Default.Register<AdvancedNotificationEntityChangeMessage>(this, this.AdvancedNotificationDetailRefresh);
            Messenger.Default.Register<ChangeEnvNotificationStatusRequestViewModel>(this, "AdvNotificationApproved", this.RefreshNotification);

            // Design-time sample row so the designer shows a populated grid; no services are
            // called.
            if (this.IsInDesignMode)
            {
                this.AdvanceNotifications = new SpecialisedObservableCollection<AdvancedNotificationsResponseViewModel>(new List<AdvancedNotificationsResponseViewModel>()
                {
                    new AdvancedNotificationsResponseViewModel(new AdvancedNotificationsResponse() { ArrivalDate = new DateTime(2017, 10, 15, 11, 0, 0), Port = "A Baiuca", Location = "B & I Ferryport", CertififerFirstName = "JANE", CertifierLastName = "DOE", NotificationDays = 4 }, base.NavigationContext)
                });
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Replaces the current cancellation token with a new one for this refresh; the
            // location load below uses it.
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();
            this._ennId = null;
            this._startParameter = parameter as EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter;

            // With no menu item, the vessel id from the previous refresh stays in use.
            if (this._startParameter != null && this._startParameter.MenuItem != null)
            {
                this._vesselId = this._startParameter.MenuItem.Identifier;
            }

            // The filter is built only once. Later refreshes keep the user's filter values and
            // only update VesselId, so the PropertyChanged handler is attached only once.
            if (this.SearchRequest == null)
            {
                // The default range starts one month before today and ends one year after today,
                // with kind Unspecified. Example: on 15 March the range runs from 15 February to
                // 15 March of the next year.
                this.SearchRequest = new AdvancedNotificationsRequestViewModel(base.NavigationContext) { VesselId = this._vesselId, StartDate = DateTime.SpecifyKind(DateTime.Now.Date.AddMonths(-1), DateTimeKind.Unspecified), EndDate = DateTime.SpecifyKind(DateTime.Now.Date.AddYears(1), DateTimeKind.Unspecified) };
                // A parameter carrying a port id replaces the default dates with its own and seeds
                // the port lookup with the port and country before selecting the port.
                if (this._startParameter != null && !String.IsNullOrWhiteSpace(this._startParameter.PortId))
                {
                    this.SearchRequest.StartDate = this._startParameter.StartDate;
                    this.SearchRequest.EndDate = this._startParameter.EndDate;
                    this.SearchRequest.InitLookup(this._startParameter.PortId, this._startParameter.PortName, this._startParameter.CountryCode, this._startParameter.CountryName);
                    this.SearchRequest.Port = this._startParameter.PortId;
                }
                else
                {
                    this.SearchRequest.InitLookup(null, null, null, null);
                }

                // Any change to a filter property re-evaluates every command's enabled state,
                // including Search.
                this.SearchRequest.PropertyChanged += this.SearchRequestPropertyChanged;
            }
            else
            {
                this.SearchRequest.VesselId = this._vesselId;
            }

            // The location list is awaited first. The search is then started without being
            // awaited, so RefreshAsync can return before the rows arrive.
            await this.GetAdvanceNotificationLocationAsync(token);
            this.SearchAdvanceNotification();
        }

        /// <summary>
        /// Null-conditional calls skip commands that have not been created yet. Add and Clear are
        /// not raised because they have no CanExecute delegate.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            this._searchCommand?.RaiseCanExecuteChanged();
            this._deleteCommand?.RaiseCanExecuteChanged();
            this._editCommand?.RaiseCanExecuteChanged();
            this._viewCommand?.RaiseCanExecuteChanged();
            this._approveCommand?.RaiseCanExecuteChanged();
            this._submitAdvNotificationCommand?.RaiseCanExecuteChanged();
            this._printCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Starts a new search for any non-null message. The current _ennId decides which row is
        /// reselected afterwards.
        /// </summary>
        private void RefreshNotification(ChangeEnvNotificationStatusRequestViewModel message)
        {
            if (message != null)
            {
                this.SearchAdvanceNotification();
            }
        }

        private void SubmitNotification()
        {
            // Only an explicit Yes (a non-null true result) continues. The submit task is started
            // but not awaited.
            base.VMService.DialogService.Confirm("Please note , you cannot edit advance notificaion once submitted for approval. \nSelect Yes to submit for approval.", confirmed =>
            {
                if (confirmed != null && confirmed.Value)
                {
                    Task t = this.SubmitForApproval();
                }
            });
        }

        /// <summary>
        /// Sends a status change to UnderApprove for the row selected when the dialog closes. A
        /// cancelled call leaves the response null and a false result shows nothing; only a true
        /// result triggers a new search and the confirmation alert.
        /// </summary>
        private async Task SubmitForApproval()
        {
            base.AddIsBusy();
            UpdateResponse<bool> response = null;

            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.GetCurrentCancellationToken();
            ChangeEnvNotificationStatusRequest request = new ChangeEnvNotificationStatusRequest();
            request.NotificationType = DischargeTypeMaster.AdvNotification;
            request.RecordId = this.SelectedNotification.EnnId;
            request.Status = EnvironmentalStatus.UnderApprove;
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.ChangeEnvNotificationStatus(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                this.SearchAdvanceNotification();
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Notification successfully sent for approval");
            }
        }

        /// <summary>
        /// Submission needs a row that is not deleted, is in Initial or Reject status, and has
        /// submit rights. GetRoleRights grants those rights when the workflow offers the
        /// UnderApprove key.
        /// </summary>
        private bool CanSubmitNotification()
        {
            return this.SelectedNotification != null && !this.SelectedNotification.IsDeleted && (this.SelectedNotification.Status == EnvironmentalStatus.Initial || this.SelectedNotification.Status == EnvironmentalStatus.Reject) && this._hasSubmitRights;
        }

        private void SearchRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Storing the message's id makes the search below reselect that row if it is among the
        /// results.
        /// </summary>
        private void AdvancedNotificationDetailRefresh(AdvancedNotificationEntityChangeMessage advancedNotificationDetailMessage)
        {
            this._ennId = advancedNotificationDetailMessage.EnnId;
            this.SearchAdvanceNotification();
        }

        /// <summary>
        /// Opens the add/edit view in editable mode with no notification id.
        /// </summary>
        private void AddNotification()
        {
            if (this._startParameter != null)
            {
                this._startParameter.CanEditView = true;
                this._startParameter.AdvanceNotificationId = null;
                base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditAdvanceNotification(base.NavigationContext, this._startParameter);
            }
        }

        private bool CanViewNotification()
        {
            return (this.SelectedNotification != null);
        }

        /// <summary>
        /// Opens the same add/edit view as Edit, with CanEditView false and the selected row's id.
        /// </summary>
        private void ViewNotification()
        {
            if (this.CanViewNotification() && this._startParameter != null)
            {
                this._startParameter.CanEditView = false;
                this._startParameter.AdvanceNotificationId = this.SelectedNotification.EnnId;
                base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditAdvanceNotification(base.NavigationContext, this._startParameter);
            }
        }

        private void EditNotification()
        {
            if (this.CanEditNotification() && this._startParameter != null)
            {
                this._startParameter.CanEditView = true;
                this._startParameter.AdvanceNotificationId = this.SelectedNotification.EnnId;
                base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditAdvanceNotification(base.NavigationContext, this._startParameter);
            }
        }

        /// <summary>
        /// The edit window compares the row's age with 7 days. Convert.ToInt32 rounds the
        /// fractional days to the nearest whole number, with .5 going to the even number. Example:
        /// 6.4 and 6.5 days both become 6 and are allowed, while 6.6 days becomes 7 and is refused.
        /// </summary>
        private bool CanEditNotification()
        {
            bool isUserValidForEdit = false;
            if (this.SelectedNotification != null && this.SelectedNotification.CreatedDate != null)
            {
                var differentDays = Convert.ToInt32((DateTime.Now - this.SelectedNotification.CreatedDate).TotalDays);
                isUserValidForEdit = differentDays < 7;
            }
            
            // Editing needs a live notification in Initial or Reject status created under the edit
            // window. Then either the user's primary role matches the notification's initiator
            // role, or the workflow granted edit rights. If the user has no role flagged
            // IsPrimary, the role check fails and only the edit rights apply.
            return this.SelectedNotification != null && !this.SelectedNotification.IsDeleted && isUserValidForEdit && (this.SelectedNotification.Status == EnvironmentalStatus.Initial || this.SelectedNotification.Status == EnvironmentalStatus.Reject) && ((this._startParameter != null && this.SelectedNotification.InitiatorRole != null && this._startParameter.loginUser != null && this._startParameter.loginUser.Roles != null && this._startParameter.loginUser.Roles.Where(x => x.IsPrimary).FirstOrDefault()?.RoleId == this.SelectedNotification.InitiatorRole)
                ? true : this._hasEditRights);
        }

        /// <summary>
        /// The EnnId is read when the user confirms. A new cancellation token is made for the
        /// delete, and the delete task is not awaited.
        /// </summary>
        private void DeleteAdvanceNotification()
        {
            if (this.CanDeleteAdvanceNotification())
            {
                base.VMService.DialogService.Confirm("Are you sure you want to delete selected advance notification?",
                    canDelete =>
                                  {
                                      if (canDelete != null && canDelete.Value)
                                      {
                                          base.ReleaseCurrentCancelationToken();
                                          var token = base.CreateCurrentCancelationToken();
                                          Task t = this.DeleteAdvancedNotificationAsync(this.SelectedNotification.EnnId, token);
                                      }
                                  });
            }
        }

        /// <summary>
        /// A true result shows success and runs a new search. Any other outcome shows the failure
        /// alert, including a null response left by cancellation.
        /// </summary>
        private async Task DeleteAdvancedNotificationAsync(string ennId, CancellationToken token)
        {
            UpdateResponse<bool> response = null;
            base.AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.DeleteAdvancedNotification(ennId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Advance notification deleted successfully");
                this.SearchAdvanceNotification();
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Advance notification deletion failed");
            }
        }

        /// <summary>
        /// Besides the status and deletion checks, the module service must grant the permission of
        /// a fixed EnvironmentalManagement security key; this check runs each time CanExecute is
        /// evaluated.
        /// </summary>
        private bool CanDeleteAdvanceNotification()
        {
            return base.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "41DC0003-C34F-4C41-85BD-AE155E462E2B").Permission && this.SelectedNotification != null && (this.SelectedNotification.Status == EnvironmentalStatus.Initial || this.SelectedNotification.Status == EnvironmentalStatus.Reject) && !this.SelectedNotification.IsDeleted;
        }

        /// <summary>
        /// Calls no service here; it only opens the approval view with an AdvNotification request
        /// for the selected row. This list runs a new search when a
        /// ChangeEnvNotificationStatusRequestViewModel message arrives under the
        /// "AdvNotificationApproved" token.
        /// </summary>
        private void ApproveAdvanceNotification()
        {
            base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentNotificationApproveView(base.NavigationContext, new ChangeEnvNotificationStatusRequestViewModel(new ChangeEnvNotificationStatusRequest { NotificationType = DischargeTypeMaster.AdvNotification, RecordId = this.SelectedNotification.EnnId }, base.NavigationContext));
        }

        /// <summary>
        /// Approval is offered only for a row that is not deleted, is in UnderApprove status, and
        /// for which the workflow returned the Approve key.
        /// </summary>
        private bool CanApproveAdvanceNotification()
        {
            return this.SelectedNotification != null && this.SelectedNotification.Status == EnvironmentalStatus.UnderApprove && !this.SelectedNotification.IsDeleted && this._hasApproveRights;
        }

        /// <summary>
        /// Unlike the delete path, a null response, for example after cancellation, shows no alert
        /// at all; only a non-null result produces the success or failure message.
        /// </summary>
        private async Task ApproveAdvancedNotificationAsync(string ennId, CancellationToken token)
        {
            UpdateResponse<bool> response = null;
            base.AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.ApproveAdvancedNotification(ennId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (response != null)
            {
                if (response.Result)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, "Advance notification approved successfully");
                    this.SearchAdvanceNotification();
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, "Advance notification approve failed");
                }
            }
        }

        /// <summary>
        /// Restores the default filter values but keeps VesselId and does not start a search; the
        /// user runs Search afterwards.
        /// </summary>
        private void ClearSearch()
        {
            if (this.SearchRequest != null)
            {
                this.SearchRequest.PortLookupControl.Clear();
                this.SearchRequest.Location = null;
                this.SearchRequest.ShowDeleted = false;
                this.SearchRequest.StartDate = DateTime.SpecifyKind(DateTime.Now.Date.AddMonths(-1), DateTimeKind.Unspecified);
                this.SearchRequest.EndDate = DateTime.SpecifyKind(DateTime.Now.Date.AddYears(1), DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Replaces the cancellation token and starts the fetch without awaiting it, so callers
        /// continue before the rows are replaced.
        /// </summary>
        private void SearchAdvanceNotification()
        {
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.GetCurrentCancellationToken();
            Task t = this.GetAdvancedNotificationRecordsAsync(this.SearchRequest, token);
        }

        private bool CanSearchAdvanceNotification()
        {
            return this.SearchRequest != null;
        }

        /// <summary>
        /// A cancelled call leaves the response null. The existing list is emptied in place first,
        /// so an empty or null response leaves an empty list rather than the old locations; a
        /// non-empty response replaces it with a new list.
        /// </summary>
        private async Task GetAdvanceNotificationLocationAsync(CancellationToken token)
        {
            List<string> response = null;
            base.AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (this.PreviousLocationList != null)
            {
                this.PreviousLocationList.Clear();
            }

            //Assigning locations
            if (response != null && response.Any())
            {
                this.PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// The filter's Entity is sent as the query. A cancelled request leaves the response null
        /// and is handled like an empty result.
        /// </summary>
        private async Task GetAdvancedNotificationRecordsAsync(AdvancedNotificationsRequestViewModel request, CancellationToken token)
        {
            base.AddIsBusy();
            List<AdvancedNotificationsResponse> response = null;
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.GetAdvancedNotificationRecords(request.Entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (this.AdvanceNotifications == null)
            {
                this.AdvanceNotifications = new SpecialisedObservableCollection<AdvancedNotificationsResponseViewModel>();
            }
            else
            {
                // The existing collection is emptied and reused rather than replaced, so the
                // grid's bound instance stays the same. On an empty or failed response the list
                // stays empty and SelectedNotification is cleared.
                this.AdvanceNotifications.Cleanup();
            }
            if (response != null && response.Any())
            {
                // Each response row is wrapped in its own view model that shares this view's
                // navigation context.
                this.AdvanceNotifications.AddRange(response.Select(obj => new AdvancedNotificationsResponseViewModel(obj, base.NavigationContext)));

                // Example: if _ennId is "X" and a row with EnnId "X" came back, that row is
                // selected; otherwise, or when _ennId is empty, the first row is selected.
                if (!String.IsNullOrWhiteSpace(this._ennId) && this.AdvanceNotifications.FirstOrDefault(obj => obj.EnnId == this._ennId) != null)
                {
                    this.SelectedNotification = this.AdvanceNotifications.FirstOrDefault(obj => obj.EnnId == this._ennId);
                }
                else
                {
                    this.SelectedNotification = this.AdvanceNotifications.FirstOrDefault();
                }
            }
            else
            {
                this.SelectedNotification = null;
            }
        }

        private void OnSelectedNotification()
        {
            // Rights are cleared before the asynchronous reload, so rights from the previous row
            // never enable commands while the new ones load.
            this._hasApproveRights = this._hasEditRights = this._hasSubmitRights = false;

            if (this.SelectedNotification != null)
            {
                Task t =  this.GetRoleRights();                
            }
            else
            {
                // With no selection there is nothing to fetch, so the commands are re-evaluated at
                // once and all selection-based commands become disabled.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Requests the rights for the selected row's EnnId under the advance-notification workflow
        /// template, using the current cancellation token without replacing it. A null or empty
        /// answer, including one left by cancellation, leaves all three flags false.
        /// </summary>
        private async Task GetRoleRights()
        {
            this._availableActionRights = new List<string>();
            base.AddIsBusy();
            try
            {                
                this._availableActionRights = await base.VMService.DataService.VesselServiceCoreAPI.GetEnvManagerControlRights(new GetEnvManagerControlRightsRequest() { DischargeId = this.SelectedNotification.EnnId, TemplateId = WorkflowTemplateEnum.AdvNoti.GetKeyValue() }, base.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (this._availableActionRights != null && this._availableActionRights.Any())
            {
                // Edit and submit rights both come from the UnderApprove key; approve rights come
                // from the Approve key.
                this._hasEditRights = this._availableActionRights.Any(x => x == EnvironmentalStatus.UnderApprove.GetKeyValue());
                this._hasSubmitRights = this._availableActionRights.Any(x => x == EnvironmentalStatus.UnderApprove.GetKeyValue());
                this._hasApproveRights = this._availableActionRights.Any(x => x == EnvironmentalStatus.Approve.GetKeyValue());
            }
            // Runs even when no rights were returned, so the commands always reflect the reset
            // flags.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Each item is bound to a command, so the items follow the same CanExecute rules as the
        /// toolbar buttons.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
                       {
                           new MenuItem { Label = "Edit", Command = this.EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 },
                           new MenuItem { Label = "Delete", Command = this.DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 },
                           new MenuItem { Label = "Approve", Command = this.ApproveCommand, Icon = new ResourceIcon("AuthorisedGeometry") },
                       };
        }

        /// <summary>
        /// Creates the indicator only if none exists and subscribes to its completion, so it is
        /// removed when the export reports completion.
        /// </summary>
        private void CreateProgess()
        {
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            this.CleanupProgess();
        }

        private bool CanPrintAdvanceNotificationReport()
        {
            return this.SelectedNotification != null;
        }

        /// <summary>
        /// Starts the export without awaiting it.
        /// </summary>
        private void PrintAdvanceNotificationReport()
        {
            Task t = this.PrintAdvanceNotificationReportAsync();
        }

        private async Task PrintAdvanceNotificationReportAsync()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await base.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.AdvanceNotificationReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { this._vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@ENN_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { this.SelectedNotification.EnnId };
                        }
                    }

                    this.CreateProgess();
                    // The progress indicator is created just before the export. It is released in
                    // the finally block as well as on completion; the null check in CleanupProgess
                    // makes a second release do nothing.
                    await new VesselReportServices().ExportVesselReport(reportRequest, this.Progress, token);
                }
                else
                    base.VMService.DialogService.AlertOnUI(MessageType.Alert, "No details found");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                // The handler is detached before the reference is dropped, so the old indicator no
                // longer calls back into this view model.
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        /// <summary>
        /// Unregisters both message handlers and cleans up and releases the list, the selection and
        /// the filter. Setting the selection to null runs OnSelectedNotification and raises the
        /// commands before they are released. The command fields are then cleared, so any later
        /// access creates new instances.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<AdvancedNotificationEntityChangeMessage>(this, this.AdvancedNotificationDetailRefresh);
            Messenger.Default.Unregister<ChangeEnvNotificationStatusRequestViewModel>(this, "AdvNotificationApproved", this.RefreshNotification);

            if (this.AdvanceNotifications != null)
            {
                this.AdvanceNotifications.Cleanup();
                this.AdvanceNotifications = null;
            }
            if (this.SelectedNotification != null)
            {
                this.SelectedNotification.Cleanup();
                this.SelectedNotification = null;
            }
            if (this.SearchRequest != null)
            {
                this.SearchRequest.Cleanup();
                this.SearchRequest = null;
            }
            this._addCommand = null;
            this._editCommand = null;
            this._viewCommand = null;
            this._deleteCommand = null;
            this._searchCommand = null;
            this._clearCommand = null;
            this._approveCommand = null;
            this._submitAdvNotificationCommand = null;
            this._printCommand = null;
            base.Cleanup();
        }
    }
}
