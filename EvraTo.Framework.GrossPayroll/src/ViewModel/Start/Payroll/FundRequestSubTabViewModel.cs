/*
 * Drives the fund request sub-tab of the gross payroll allotment screen. Refresh receives the crew
 * header and the allotment request, loads the fund request statuses and selects one from the
 * dashboard filter. Each status change calls RefreshFundRequestList. That method builds a new
 * fetch collection, and when it completes GetAllotmentData computes totals, copies the rows into
 * the bound AllotmentDetailsList and applies pay-center and pay-period grouping. Pay centers
 * ticked in the grid are kept in _selectedPayCenterList and decide whether the request-fund and
 * delete commands are enabled. Messenger messages and queue notifications trigger reloads and the
 * APS push, and Cleanup must undo every registration made in the constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Tab view model. It only loads data once Refresh has supplied a header and an allotment
    /// request with a client id.
    /// </summary>
    public class FundRequestSubTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Crew detail passed in Refresh under "CrewDetail". It supplies the currency and
        /// AccountingCompanyId. RefreshFundList creates a placeholder holding only PayId when no
        /// header exists yet.
        /// </summary>
        private CrewAllotmentDetailsResponse _header;
        /// <summary>
        /// Request passed in Refresh under "AllotmentHeader". Its ClientId scopes every data load,
        /// and while it is null RefreshFundRequestList loads nothing.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        /// <summary>
        /// Pay center names ticked in the grid. SelectionChanged keeps it free of duplicates, and
        /// it is emptied whenever a refresh discards previously loaded data.
        /// </summary>
        private List<string> _selectedPayCenterList;
        /// <summary>
        /// Fetch collection for the current load, kept apart from the bound AllotmentDetailsList.
        /// Its items are copied into the bound list only after its refresh completes.
        /// </summary>
        private AllotmentDetailsForPayCenterCollection _allotmentDetails;
        /// <summary>
        /// Response ids received through the "RefreshOnCreateFundRequestToken" message. A queue
        /// notification is acted on only when its ResponseId is in this list.
        /// </summary>
        private List<string> _fundResponse;
        /// <summary>
        /// Id of the first selected status, or null when no status is selected. It is passed to the
        /// fetch collection as a filter.
        /// </summary>
        private string _selectedFundRequestStatusId;
        /// <summary>
        /// Both descriptors are created in Initialise. SetFundRequestGrouping adds the pay-center
        /// descriptor first, so pay-period groups nest inside pay-center groups.
        /// </summary>
        private GroupDescriptor _groupByPayPeriodTemplate;
        private GroupDescriptor _groupByPayCenterTemplate;
        /// <summary>
        /// PTA ids reported back by the request-fund navigation view through SetPtaIdList.
        /// PushAllotmentToAPS sends them once the queued request succeeds.
        /// </summary>
        private List<string> _ptaIdList;
        /// <summary>
        /// Id returned by the APS push call. A non-blank value is treated as an accepted request.
        /// </summary>
        private string _pushAllotmentRequestId;

        //Commands
        private RelayCommand _refreshCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _requestFundCommand;
        private RelayCommand<string> _selectionChangeCommand;
        private RelayCommand<string> _unSelectionChangeCommand;
        private RelayCommand _pushAllotmentCommand;
        #endregion

        #region Actions
        /// <summary>
        /// Each command is created lazily on first access and cached. Cleanup nulls all six backing
        /// fields, so a later access builds a new instance.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshFundRequest));
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                // CanDeleteAllotment is the CanExecute check. RaiseCommandChanges makes the UI
                // query it again after selection or data changes.
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteAllotment, CanDeleteAllotment));
            }
        }

        public RelayCommand RequestFundCommand
        {
            get
            {
                return _requestFundCommand ?? (_requestFundCommand = new RelayCommand(RequestFund, CanRequestFund));
            }
        }

        public RelayCommand<string> SelectionChangeCommand
        {
            get
            {
                // The string parameter is the pay center name of the group header that was ticked.
                return _selectionChangeCommand ?? (_selectionChangeCommand = new RelayCommand<string>(SelectionChanged));
            }
        }

        public RelayCommand<string> UnSelectionChangeCommand
        {
            get
            {
                return _unSelectionChangeCommand ?? (_unSelectionChangeCommand = new RelayCommand<string>(UnSelectionChanged));
            }
        }

        public RelayCommand PushAllotmentCommand
        {
            get
            {
                return _pushAllotmentCommand ?? (_pushAllotmentCommand = new RelayCommand(PushAllotment));
            }
        }
        #endregion

        #region Properties

        private AllotmentDetailsForPayCenterCollection _allotmentDetailsList;
        /// <summary>
        /// Bound grid source. It is created once in GetAllotmentData and afterwards only cleared
        /// and refilled, so the same instance survives reloads.
        /// </summary>
        public AllotmentDetailsForPayCenterCollection AllotmentDetailsList
        {
            get => _allotmentDetailsList;
            set => Set(() => AllotmentDetailsList, ref _allotmentDetailsList, value);
        }

        private List<MenuItem> _contextMenuActions;
        public List<MenuItem> ContextMenuActions
        {
            get
            {
                // Every read rebuilds the menu through GetContextMenuActions, which first clears
                // and drops the previous list.
                return _contextMenuActions = GetContextMenuActions();
            }
        }

        private string _headerCurrency;
        public string HeaderCurrency
        {
            get
            {
                return _headerCurrency;
            }
            set
            {
                Set(() => HeaderCurrency, ref _headerCurrency, value);
            }
        }

        private List<FundRequestStatusViewModel> _fundingStatusList;
        public List<FundRequestStatusViewModel> FundingStatusList
        {
            get
            {
                return _fundingStatusList;
            }
            set
            {
                Set(() => FundingStatusList, ref _fundingStatusList, value);
            }
        }

        private IControlInstanceProvider _vGridView;
        /// <summary>
        /// Provider for the grid control. SetFundRequestGrouping casts its instance to VGridView to
        /// set the group descriptors.
        /// </summary>
        public IControlInstanceProvider VGridView
        {
            get
            {
                return _vGridView;
            }
            set
            {
                Set(() => VGridView, ref _vGridView, value);
            }
        }

        private bool _isPendingStatusSelected;
        /// <summary>
        /// Mirrors IsSelected of the pending status entry. CanDeleteAllotment reads the backing
        /// field, so deletion is only possible while pending rows are shown.
        /// </summary>
        public bool IsPendingStatusSelected
        {
            get
            {
                return _isPendingStatusSelected;
            }
            set
            {
                Set(() => IsPendingStatusSelected, ref _isPendingStatusSelected, value);
            }
        }

        private bool _isAPSColumnVisible;
        /// <summary>
        /// True when the batched or the pushed status is selected, as computed in
        /// StatusPropertyChanged.
        /// </summary>
        public bool IsAPSColumnVisible
        {
            get
            {
                return _isAPSColumnVisible;
            }
            set
            {
                Set(() => IsAPSColumnVisible, ref _isAPSColumnVisible, value);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The tab header comes from the name of AllotmentTab.FundRequest, looked up through its
        /// key value. The constructor registers three listeners that Cleanup removes with the same
        /// tokens. RefreshFundList listens on a token equal to the navigation context ID.
        /// </summary>
        public FundRequestSubTabViewModel(INavigationContext navigationContext) : base(navigationContext, EnumsHelper.GetEnumNameFromKeyValue(typeof(AllotmentTab), EnumsHelper.GetKeyValue(AllotmentTab.FundRequest).ToString()), true, false)
        {
            _selectedPayCenterList = new List<string>();
            VGridView = ControlInstanceProvider.GetNewProvider();

            //Register refresh fund request notification.
            Messenger.Default.Register<List<string>>(this, "RefreshOnCreateFundRequestToken", RefreshOnCreateFundRequest);
            Messenger.Default.Register<string>(this, NavigationContext.ID, RefreshFundList);
            // Queue completion notifications are filtered in RefreshAfterQueuingProcessCompleted
            // against _fundResponse.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }


        /// <summary>
        /// Design-time constructor. It registers no messages or notification handlers.
        /// </summary>
        public FundRequestSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            _selectedPayCenterList = new List<string>();
            VGridView = ControlInstanceProvider.GetNewProvider();

            //Methods to excute for design mode of this module.
            if (IsInDesignMode)
            {

            }
        }

        #endregion
        #region Commands Methods
        /// <summary>
        /// Method to refresh the gird.
        /// </summary>
        private void RefreshFundRequest()
        {
            RefreshFundRequestList();
        }

        private void DeleteAllotment()
        {
            // The action runs only when the Yes button closes the dialog, that is when value
            // equals true. No or closing the dialog does nothing.
            if (CanDeleteAllotment())
            {
                DialogParameters parameters = new DialogParameters
                {
                    Content = "Would you like to delete selected payment transactions?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (object.Equals(value, true))
                        {
                            DeleteAllotmentsAsync();
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Gathers the PTA ids of the individually selected grid rows plus every loaded row whose
        /// pay center is ticked, sends them in one delete call and reports the result. For example,
        /// selected rows A and B plus ticked pay center X with rows C and D send [A, B, C, D]. With
        /// no ids the service is not called and the failure alert is shown.
        /// </summary>
        private async void DeleteAllotmentsAsync()
        {
            bool isSavedSuccess = false;
            var ptaIdsList = new List<string>();

            if (AllotmentDetailsList != null && AllotmentDetailsList.Any() && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Any())
            {
                ptaIdsList.AddRange(AllotmentDetailsList.SelectedItems.Select(x => x.PtaId));
            }

            if (_selectedPayCenterList != null && _selectedPayCenterList.Any())
            {
                ptaIdsList.AddRange(AllotmentDetailsList.Where(x => _selectedPayCenterList.Contains(x.CrewPayCenter)).Select(x => x.PtaId));
            }

            if (ptaIdsList != null && ptaIdsList.Any())
            {
                // A cancelled call leaves isSavedSuccess false, so cancellation is reported as a
                // failure.
                try
                {
                    //Call delete fund request.
                    isSavedSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.DeleteFundRequestDetail(ptaIdsList, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (isSavedSuccess)
            {
                //Notify user that selected payment transaction deleted successfully
                VMService.DialogService.AlertOnUI(MessageType.Info, "Payment transaction(s) deleted successfully");
                // Reloads after a successful delete so the removed rows disappear and command
                // states are re-evaluated.
                RefreshFundRequestList();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Failed to delete payment transaction(s).");
            }
        }


        #endregion
        #region Methods

        /// <summary>
        /// Method to get the context menu actions.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            //Remove previous list.
            if (_contextMenuActions != null)
            {
                // The previous list is cleared and released before a new one is built, because
                // ContextMenuActions rebuilds the menu on every read.
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            //Delete allotment.
            List<MenuItem> menuItems = new List<MenuItem>
            {
                new MenuItem
                {
                    // The Delete item shares DeleteCommand, so it is enabled and disabled by
                    // CanDeleteAllotment.
                    Command  = DeleteCommand,
                    Label = "Delete",
                    Icon = "DeleteGeometry"
                }
            };
            return menuItems;
        }

       

        /// <summary>
        /// Method to refresh view model with latest data.
        /// </summary>
        /// <param name="payId"></param>
        private void RefreshFundList(string payId)
        {
            // The message payload is a pay id. It only seeds a placeholder header when none
            // exists, and a reload happens only once an allotment request is known.
            if (_header == null)
            {
                _header = new CrewAllotmentDetailsResponse();
                _header.PayId = payId;
            }
            if (_fetchHeaderRequest != null)
            {
                RefreshFundRequestList();
            }
        }

        /// <summary>
        /// Method to refresh fund list after function queing process completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="response"></param>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            // Only notifications for requests this tab created are handled, and failed responses
            // are ignored. PushAllotmentToAPS is async void, so the list reload starts without
            // waiting for the push.
            if (response != null && _fundResponse != null && _fundResponse.Any(x => x.Equals(response.ResponseId)))
            {
                //Excute only if this module request has been made.
                if (response.IsSuccess)
                {
                    PushAllotmentToAPS();
                    RefreshFundRequestList();
                }
            }
        }

        /// <summary>
        /// Handler for the fetch collection's OnRefreshComplete event. For each row,
        /// TotalTransactionValue sums every row of the same pay center.
        /// TotalMonthlyTransactionValue sums the rows that also share pay period name and voucher
        /// number; Sum skips null values. For example, pay center P with rows (Jan, V1, 100), (Jan,
        /// V1, 50) and (Feb, V2, 30) gives totals of 180 on all three rows and monthly totals of
        /// 150, 150 and 30.
        /// </summary>
        private void GetAllotmentData()
        {
            if (_allotmentDetails != null && _allotmentDetails.Any())
            {
                foreach (var item in _allotmentDetails)
                {
                    //Get summary data.
                    item.TotalTransactionValue = _allotmentDetails.Where(x => Equals(x.CrewPayCenter, item.CrewPayCenter)).Select(x => x.TransactionValue).Sum().GetValueOrDefault();
                    item.TotalMonthlyTransactionValue = _allotmentDetails.Where(x => Equals(x.CrewPayCenter, item.CrewPayCenter) &&
                                                                                      Equals(x.PayPeriodName, item.PayPeriodName) && Equals(x.VoucherNumber, item.VoucherNumber))
                                                                          .Select(x => x.TransactionValue).Sum().GetValueOrDefault();

                }

                //Set group templates
                _allotmentDetails.ToList().ForEach(item => item.SetGroupingTemplates());

                //Load data to UI.
                ClearAllotmentDetailsList();
                // The bound list is created only on the first non-empty load. Later loads reuse it
                // after ClearAllotmentDetailsList has emptied it.
                if (AllotmentDetailsList == null)
                    AllotmentDetailsList = new AllotmentDetailsForPayCenterCollection(NavigationContext);
                AllotmentDetailsList.AddRange(_allotmentDetails);
                // Subscribed again on every load. ClearAllotmentDetailsList removes the handler
                // first, so it is attached only once.
                AllotmentDetailsList.OnSelectedItemsChanged += RaiseCommandChanges;

                //Set fund request grouping.
                SetFundRequestGrouping();
            }
            else
            {
                // An empty result discards the fetch collection. The bound list is not touched on
                // this path.
                if (_allotmentDetails != null)
                {
                    _allotmentDetails.Cleanup();
                    _allotmentDetails.Clear();
                    _allotmentDetails = null;
                }
            }

            //Remove is busy.
            ClearIsBusy();
        }

        /// <summary>
        /// Set fund request grouping.
        /// </summary>
        private void SetFundRequestGrouping()
        {
            // The cast yields null while no grid instance is available, and grouping is then
            // skipped.
            var vGridView = VGridView?.CastInstanceAs<VGridView>();
            if (vGridView != null)
            {
                // Clearing first stops repeated loads from stacking duplicate descriptors. Adding
                // them in this order makes pay center the outer group.
                vGridView.GroupDescriptors.Clear();
                vGridView.GroupDescriptors.Add(_groupByPayCenterTemplate);
                vGridView.GroupDescriptors.Add(_groupByPayPeriodTemplate);
            }
        }

        /// <summary>
        /// Request fund.
        /// </summary>
        private void RequestFund()
        {
            // Validation reads _header directly. CanRequestFund guarantees it is non-null before
            // the command can run.
            if (ValidateFundingDetails())
            {
                var records = new List<CrewPostAllotmentDetailsViewModel>();
                // Sends every loaded row of the ticked pay centers, not just the individually
                // selected rows.
                records.AddRange(AllotmentDetailsList.Where(x => _selectedPayCenterList.Contains(x.CrewPayCenter)));

                if (records != null && _fetchHeaderRequest != null)
                {
                    // The navigation view calls this action to hand back PTA ids. Those ids are
                    // pushed to APS after the queued request reports success.
                    Action<List<string>> ptaIdListAction = new Action<List<string>>(SetPtaIdList);
                    Dictionary<string, object> inputParameter = new Dictionary<string, object>()
                    {
                        {"AllotmentHeader", _fetchHeaderRequest },
                        {"CrewPostAllotmentList", records },
                        {"Action", ptaIdListAction }
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateRequestFundPaycenterNavigationView(NavigationContext, inputParameter);
                }
            }
        }

        private void SetPtaIdList(List<string> ptarIdList)
        {
            _ptaIdList = ptarIdList;
        }

        /// <summary>
        /// Method to push allotment to APS system.
        /// </summary>
        private async void PushAllotmentToAPS()
        {
            // Does nothing until the request-fund view has reported PTA ids.
            if (_ptaIdList != null && _ptaIdList.Any())
            {
                var currentCancellationToken = GetCurrentCancellationToken();
                AddIsBusy();
                // Resetting the id means a leftover id from an earlier push cannot be read as
                // success. A cancelled call leaves it null, which produces the error alert.
                _pushAllotmentRequestId = null;
                try
                {
                    _pushAllotmentRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.PushAllotmentToAPSBatch(_ptaIdList, currentCancellationToken);

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(_pushAllotmentRequestId))
                    VMService.DialogService.AlertOnUI(MessageType.Info, $"The Allotment(s) for APS pay centre(s) will be pushed to APS system shortly. You will get a system notification once it is pushed.");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Request initialization failed for push allotments to APS system.");
            }
        }
        #endregion

        #region Events

        private bool ValidateFundingDetails()
        {
            bool result;
            // The only check is a non-blank AccountingCompanyId on the header, and an error alert
            // explains a failure.
            if (string.IsNullOrWhiteSpace(_header.AccountingCompanyId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Accounting company does not exist for the client.");
                result = false;
            }
            else
                result = true;

            return result;
        }

        private void RefreshOnCreateFundRequest(List<string> responseIds)
        {
            // A null or empty payload is ignored and keeps any ids stored earlier. Otherwise the
            // ids replace the stored list so later queue notifications can be matched.
            if (responseIds != null && responseIds.Any())
            {
                _fundResponse = responseIds;
                RefreshFundRequestList();
            }
        }

        /// <summary>
        /// Discards the previous fetch collection, empties the bound list and the ticked pay
        /// centers, and reads the selected status. It then starts a new load scoped to the
        /// request's ClientId and that status. The ticked pay centers are cleared only when data
        /// had been loaded before.
        /// </summary>
        private void RefreshFundRequestList()
        {
            //Remove data on refresh.
            if (_allotmentDetails != null)
            {
                ClearAllotmentDetailsList();
                _allotmentDetails.Cleanup();
                _allotmentDetails = null;

                //Clear select pay center list.
                if (_selectedPayCenterList != null && _selectedPayCenterList.Any())
                {
                    _selectedPayCenterList.Clear();
                }
            }
           
            //Get the selected fund request status.
            _selectedFundRequestStatusId = FundingStatusList == null || !FundingStatusList.Any(status => status.IsSelected) ? null : FundingStatusList.FirstOrDefault(status => status.IsSelected).FrsId;

            //Get new data
            if (_fetchHeaderRequest == null)
            {
                // With no allotment request nothing is loaded, but command states are still
                // refreshed because the list was just emptied.
                RaiseCommandChanges();
                return;
            }
            _allotmentDetails = new AllotmentDetailsForPayCenterCollection(NavigationContext, _fetchHeaderRequest.ClientId, _selectedFundRequestStatusId);
            // The completion handler is attached before Refresh so that a completion raised during
            // Refresh itself is not missed.
            _allotmentDetails.OnRefreshComplete += GetAllotmentData;
            _allotmentDetails.Refresh();

            //Raise command changes.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to add the pay center to the selection.
        /// </summary>
        /// <param name="centerName"></param>
        private void SelectionChanged(string centerName)
        {
            // A name already present is not added twice. Every change re-evaluates the
            // request-fund and delete commands.
            if (!_selectedPayCenterList.Any(x => x == centerName))
            {
                _selectedPayCenterList.Add(centerName);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to remove the pay center from the selection.
        /// </summary>
        /// <param name="centerName"></param>
        private void UnSelectionChanged(string centerName)
        {
            // Removing a name that is not present is a no-op apart from refreshing command states.
            if (_selectedPayCenterList.Any(x => x == centerName))
            {
                _selectedPayCenterList.Remove(centerName);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to cleanup the instance.
        /// </summary>
        public override void Cleanup()
        {
            // Releases the commands, collections, grouping and grid provider, detaches every
            // handler and unregisters the constructor's listeners. After this the instance
            // receives no more refresh messages or queue notifications. base.Cleanup runs last.
            _refreshCommand = null;
            _requestFundCommand = null;
            _deleteCommand = null;


            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AllotmentDetailsList.Clear();
                AllotmentDetailsList.Cleanup();
                AllotmentDetailsList = null;
            }

            if (_allotmentDetails != null)
            {
                _allotmentDetails.OnRefreshComplete -= GetAllotmentData;
                _allotmentDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                _allotmentDetails.Cleanup();
                _allotmentDetails.Clear();
                _allotmentDetails = null;
            }

            if (FundingStatusList != null)
            {
                // Status handlers are detached before the list is cleared so that released
                // statuses no longer trigger reloads.
                FundingStatusList.ForEach(status => status.PropertyChanged -= StatusPropertyChanged);
                FundingStatusList.Clear();
                FundingStatusList = null;
            }

            if (_groupByPayCenterTemplate != null)
            {
                _groupByPayCenterTemplate = null;
            }

            if (_groupByPayPeriodTemplate != null)
            {
                _groupByPayPeriodTemplate = null;
            }

            if (VGridView != null)
            {
                VGridView.Cleanup();
                VGridView = null;
            }

            if (_ptaIdList != null)
            {
                _ptaIdList.Clear();
                _ptaIdList = null;
            }

            _selectionChangeCommand = null;
            _unSelectionChangeCommand = null;

            //Remove notification.
            _pushAllotmentCommand = null;
            _fundResponse = null;
            // Unregistration uses the same tokens as the constructor, so NavigationContext.ID must
            // still hold the value it had at registration.
            Messenger.Default.Unregister<List<string>>(this, "RefreshOnCreateFundRequestToken", RefreshOnCreateFundRequest);
            Messenger.Default.Unregister<string>(this, NavigationContext.ID, RefreshFundList);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            base.Cleanup();
        }



        /// <summary>
        /// Method to show raise command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Null-conditional because a command may not have been created yet by a binding. An
            // uncreated command has no CanExecute state to refresh.
            _requestFundCommand?.RaiseCanExecuteChanged();
            _deleteCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Method to clear the data and related events.
        /// </summary>
        private void ClearAllotmentDetailsList()
        {
            // Detaching before clearing lets GetAllotmentData attach the handler again exactly
            // once on the next load.
            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AllotmentDetailsList.Clear();
            }
        }

        /// <summary>
        /// Get funding status.
        /// </summary>
        private async Task GetFundingStatuses()
        {
            if (FundingStatusList != null)
            {
                FundingStatusList.Clear();
                FundingStatusList = null;
            }

            List<FundRequestStatus> fundingRequestStatus = null;
            try
            {
                // The busy indicator added here is removed in finally, even when the call is
                // cancelled.
                AddIsBusy();
                fundingRequestStatus = await VMService.DataService.GrossPayrollServiceCoreAPI.GetFundRequestStatuses(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The list is always non-null afterwards and is empty when the call was cancelled or
            // returned nothing.
            FundingStatusList = new List<FundRequestStatusViewModel>();
            if (fundingRequestStatus != null && fundingRequestStatus.Any())
            {
                FundingStatusList = fundingRequestStatus.Select(status => new FundRequestStatusViewModel(status, NavigationContext)).ToList();
                // Handlers are attached before IsSelected is assigned, so any PropertyChanged
                // raised by these assignments already reaches StatusPropertyChanged. The pending
                // status starts out selected.
                FundingStatusList.ForEach(status => status.PropertyChanged += StatusPropertyChanged);
                FundingStatusList.ForEach(status => status.IsSelected = Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending)));
            }
        }

        /// <summary>
        /// Method to get new data when ever selection changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatusPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Runs on any property change of any status. IsPendingStatusSelected takes IsSelected
            // of the pending entry and is false when no such entry exists.
            IsPendingStatusSelected = FundingStatusList != null && FundingStatusList.Any(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending))) ?
                                      FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending))).IsSelected : false;

            // Visible when either the batched or the pushed entry is selected. It is false when
            // the list has neither.
            IsAPSColumnVisible = FundingStatusList != null && FundingStatusList.Any(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Batched)) ||
                                 Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pushed))) ?
                                 FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Batched))).IsSelected ||
                                 FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pushed))).IsSelected : false;
            // Every status change triggers a full reload with the newly selected status.
            RefreshFundRequestList();
        }

        /// <summary>
        /// Filter fund request based on the dashboard tracker selected pending = 1; Batched = 2; Pushed = 3
        /// </summary>
        /// <param name="allotmentStatusTracker"></param>
        private void SetAllotmentFilter(DashboardAllotmentStatusTracker? allotmentStatusTracker)
        {
            // A null tracker or an unlisted value falls through to the pending status. Nothing
            // happens while the status list is empty.
            if (FundingStatusList != null && FundingStatusList.Any())
            {
                switch (allotmentStatusTracker)
                {
                    case DashboardAllotmentStatusTracker.PendingAllotments:
                        FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending))).IsSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.InProgressBatchedAllotments:
                        FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Batched))).IsSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.ApsPushedAllotments:
                        FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pushed))).IsSelected = true;
                        break;
                    default:
                        FundingStatusList.FirstOrDefault(status => Equals(status.FrsId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending))).IsSelected = true;
                        break;
                }
            }

        }

        /// <summary>
        /// Method to push allotment.
        /// </summary>
        private void PushAllotment()
        {
            // Opens the pending push-to-APS dialog for the current client. Nothing happens before
            // Refresh has supplied a request.
            if (_fetchHeaderRequest != null)
            {
                VMService.ModuleNavigationService.GrossPayroll.NavigateToPendingPushToAPSAllotmentsDialog(NavigationContext, _fetchHeaderRequest.ClientId);
            }
        }
        /// <summary>
        /// Method to check whether user is able to request fund.
        /// </summary>
        /// <returns></returns>
        private bool CanRequestFund()
        {
            // Requires a header, at least one ticked pay center and every loaded row still
            // pending. All is true for an empty list. Loaded rows with statuses pending, pending
            // and batched make it false.
            return _header != null && _selectedPayCenterList != null && _selectedPayCenterList.Any() && AllotmentDetailsList != null &&
                    AllotmentDetailsList.All(status => Equals(status.FundRequestStatusId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending)));
        }

        private bool CanDeleteAllotment()
        {
            // False unless the pending status is selected. It is then true if rows are selected
            // while every loaded row is pending, or if at least one pay center is ticked.
            return _isPendingStatusSelected ? (AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Any()
                   && AllotmentDetailsList.All(status => Equals(status.FundRequestStatusId, EnumsHelper.GetKeyValue(FundRequestStatuses.Pending))))
                   || (_selectedPayCenterList != null && _selectedPayCenterList.Any()) : false;


        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// Initialize the metothods here
        /// </summary>
        public override void Initialise()
        {
            // The descriptors must exist before a load completes, because SetFundRequestGrouping
            // adds them to the grid.
            _groupByPayCenterTemplate = new GroupDescriptor { Member = "GroupByPayCenterTemplateKey" };
            _groupByPayPeriodTemplate = new GroupDescriptor { Member = "GroupByPayPeriodTemplateKey" };
        }

        /// <summary>
        /// Method to get refreshed
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Expects a dictionary with "CrewDetail" and "AllotmentHeader". Both are read with the
            // indexer, so a missing key throws KeyNotFoundException. Any other parameter only
            // empties the bound list.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                _header = inputParameter["CrewDetail"] as CrewAllotmentDetailsResponse;
                _fetchHeaderRequest = inputParameter["AllotmentHeader"] as AllotmentSummaryRequest;
                // Optional dashboard filter. When the key is absent the value is null, which
                // SetAllotmentFilter maps to pending.
                var allotmentStatusTracker = !inputParameter.ContainsKey("DashboardAllotmentStatus") ? null : (DashboardAllotmentStatusTracker?)inputParameter["DashboardAllotmentStatus"];

                if (_header != null && _fetchHeaderRequest != null && !string.IsNullOrWhiteSpace(_fetchHeaderRequest.ClientId))
                {
                    HeaderCurrency = _header.ClientCurr;
                    // Awaited so that the status list exists before SetAllotmentFilter selects an
                    // entry in it.
                    await GetFundingStatuses();
                    SetAllotmentFilter(allotmentStatusTracker);

                }
                else
                {
                    ClearAllotmentDetailsList();
                }
            }
            else
            {
                ClearAllotmentDetailsList();
            }
        }

        #endregion
    }
}
