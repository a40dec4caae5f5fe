using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// View model for the direct payment allotment tab.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel" />
    public class DirectPaymentAllotmentViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// The allotment detail list
        /// </summary>
        private List<CrewAllotmentBankDetails> _allotmentDetailList;

        /// <summary>
        /// The header
        /// </summary>
        private CrewAllotmentDetailsResponse _header;

        /// <summary>
        /// The fetch header request
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;

        /// <summary>
        /// The pay identifier
        /// </summary>
        private string _payId;

        /// <summary>
        /// The allotment details
        /// </summary>
        private AllotmentDetailsForPostCollection _allotmentDetails;

        /// <summary>
        /// The allotment details list
        /// </summary>
        private AllotmentDetailsForPostCollection _allotmentDetailsList;

        /// <summary>
        /// The create request identifier
        /// </summary>
        private string _createRequestId;

        /// <summary>
        /// The add edit allotment dialog
        /// </summary>
        private AddEditCrewAllotmentDialogViewModel _addEditAllotmentDialog;

        /// <summary>
        /// The header currency
        /// </summary>
        private string _headerCurrency;

        /// <summary>
        /// The context menu actions
        /// </summary>
        private List<MenuItem> _contextMenuActions;

        /// <summary>
        /// The all crew list selected
        /// </summary>
        private bool _allCrewListSelected;

        /// <summary>
        /// The is pending stage selected
        /// </summary>
        private bool _isPendingStageSelected;

        /// <summary>
        /// The is created stage selected
        /// </summary>
        private bool _isCreatedStageSelected;

        /// <summary>
        /// The is paid stage selected
        /// </summary>
        private bool _isPaidStageSelected;

        /// <summary>
        /// The refresh command
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// The delete command
        /// </summary>
        private RelayCommand _deleteCommand;

        /// <summary>
        /// The create invoice command
        /// </summary>
        private RelayCommand _createInvoiceCommand;

        /// <summary>
        /// The edit allotment command
        /// </summary>
        private RelayCommand _editAllotmentCommand;

        #endregion Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the allotment details list.
        /// </summary>
        /// <value>
        /// The allotment details list.
        /// </value>
        public AllotmentDetailsForPostCollection AllotmentDetailsList
        {
            get
            {
                return _allotmentDetailsList;
            }
            set
            {
                Set(() => AllotmentDetailsList, ref _allotmentDetailsList, value);
            }
        }

        /// <summary>
        /// Gets or sets the add edit allotment dialog.
        /// </summary>
        /// <value>
        /// The add edit allotment dialog.
        /// </value>
        public AddEditCrewAllotmentDialogViewModel AddEditAllotmentDialog
        {
            get
            {
                return _addEditAllotmentDialog;
            }
            set
            {
                Set(() => AddEditAllotmentDialog, ref _addEditAllotmentDialog, value);
            }
        }

        /// <summary>
        /// Gets or sets the header currency.
        /// </summary>
        /// <value>
        /// The header currency.
        /// </value>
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

        /// <summary>
        /// Gets the context menu actions.
        /// </summary>
        /// <value>
        /// The context menu actions.
        /// </value>
        public List<MenuItem> ContextMenuActions
        {
            get
            {
                // Builds a new menu list on every read. RaiseCommandChanges raises a change
                // notification for this property, so the bound menu is rebuilt and picks up fresh
                // CanExecute state.
                return _contextMenuActions = GetContextMenuActions();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [all crew list selected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [all crew list selected]; otherwise, <c>false</c>.
        /// </value>
        public bool AllCrewListSelected
        {
            get
            {
                return _allCrewListSelected;
            }
            set
            {
                // The filter runs only when Set reports a real change and the new value is true.
                // Clearing a radio-style flag does not reload the list, and setting it to its
                // current value does nothing.
                if (Set(() => AllCrewListSelected, ref _allCrewListSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(DirectPaymentStageFilter.AllCrew);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pending stage selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pending stage selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsPendingStageSelected
        {
            get
            {
                return _isPendingStageSelected;
            }
            set
            {
                if (Set(() => IsPendingStageSelected, ref _isPendingStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(DirectPaymentStageFilter.InvoicePending);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is created stage selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is created stage selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCreatedStageSelected
        {
            get
            {
                return _isCreatedStageSelected;
            }
            set
            {
                if (Set(() => IsCreatedStageSelected, ref _isCreatedStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(DirectPaymentStageFilter.InvoiceCreated);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is paid stage selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is paid stage selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsPaidStageSelected
        {
            get
            {
                return _isPaidStageSelected;
            }
            set
            {
                if (Set(() => IsPaidStageSelected, ref _isPaidStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(DirectPaymentStageFilter.InvoicePaid);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>
        /// The refresh command.
        /// </value>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDirectPayment));
            }
        }

        /// <summary>
        /// Gets the delete command.
        /// </summary>
        /// <value>
        /// The delete command.
        /// </value>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteAllotment, CanDeleteAllotment));
            }
        }

        /// <summary>
        /// Gets the create invoice command.
        /// </summary>
        /// <value>
        /// The create invoice command.
        /// </value>
        public RelayCommand CreateInvoiceCommand
        {
            get
            {
                return _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(CreateInvoice, CanCreateInvoice));
            }
        }

        /// <summary>
        /// Gets the edit allotment command.
        /// </summary>
        /// <value>
        /// The edit allotment command.
        /// </value>
        public RelayCommand EditAllotmentCommand
        {
            get
            {
                return _editAllotmentCommand ?? (_editAllotmentCommand = new RelayCommand(EditAllotment, CanEditAllotment));
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectPaymentAllotmentViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public DirectPaymentAllotmentViewModel(INavigationContext navigationContext) : base(navigationContext, EnumsHelper.GetEnumNameFromKeyValue(typeof(AllotmentTab), EnumsHelper.GetKeyValue(AllotmentTab.DirectPayment).ToString()), true, true)
        {
            if (IsInDesignMode)
            {
            }
            // Listens on the token channel for a request id. Delete also sends on this channel,
            // but it sends the token string itself as the message, so
            // RefreshOnDirectInvoiceCreation stores that string as _createRequestId.
            Messenger.Default.Register<string>(this, "RefreshOnDirectInvoiceCreationToken", RefreshOnDirectInvoiceCreation);
            var notificationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INotificationService>();
            // This handler is attached to a service resolved from the container, and Cleanup
            // detaches it again.
            notificationService.OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }
        #endregion Constructors

        #region Implemented Methods

        /// <summary>
        /// Refreshes the direct payment.
        /// </summary>
        private void RefreshDirectPayment()
        {
            RefreshAllotmentList();
        }

        /// <summary>
        /// Deletes the allotment.
        /// </summary>
        private void DeleteAllotment()
        {
            if (CanDeleteAllotment())
            {
                var dialogParameters = new DialogParameters
                {
                    Content = "Would you like to delete selected payment transactions?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>((value) =>
                    {
                        if (Equals(value, true))
                        {
                            DeleteAllotmentAsync();
                        }
                    })
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// Deletes the allotment asynchronous.
        /// </summary>
        private async void DeleteAllotmentAsync()
        {
            if (AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Any())
            {
                // Selections are sorted by PtaId. Ids are then passed to GetAllotment in ascending
                // order, and the created dates are built in the same order.
                List<CrewPostAllotmentDetailsViewModel> allotmentList = AllotmentDetailsList.SelectedItems.OrderBy(x => x.PtaId).ToList();
                // Loads the full bank-detail records into _allotmentDetailList. If the call is
                // cancelled, the list is left null.
                await GetAllotment(allotmentList.Select(x => x.PtaId).OrderBy(x => x).ToList());
                var allotmentCreatedDate = new List<DateTime>();
                // A row with no created date uses today's date. This keeps one date per selected
                // row. For example, three selections, one without a date, give three dates, the
                // last of which is today.
                allotmentCreatedDate = allotmentList.Select(allotmentDetail => allotmentDetail.AllotmentCreatedDate.HasValue ? allotmentDetail.AllotmentCreatedDate.Value : DateTime.Now.Date).ToList();

                var isSavedSuccess = false;
                // If no details came back, the method ends without a message and without saving.
                if (_allotmentDetailList != null && _allotmentDetailList.Any() && allotmentCreatedDate != null && allotmentCreatedDate.Any())
                {
                    foreach (var allotmentDetail in _allotmentDetailList)
                    {
                        // Deletion is done by saving the records with both cancel flags set, not
                        // by removing them.
                        allotmentDetail.PtaCancelled = true;
                        allotmentDetail.PpoCancelled = true;
                    }
                    AddIsBusy();
                    try
                    {
                        // If the save is cancelled, isSavedSuccess stays false, and the user sees
                        // the failure alert.
                        isSavedSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAllotmentDetail(new CrewAllotmentDetailRequest()
                        {
                            AllotmentList = _allotmentDetailList,
                            TransactionDateList = allotmentCreatedDate
                        }, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (isSavedSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Payment transaction(s) deleted successfully");
                        // Sending on the token channel makes every registered tab, this one
                        // included, reload its list. The token string is the payload.
                        Messenger.Default.Send("RefreshOnDirectInvoiceCreationToken", "RefreshOnDirectInvoiceCreationToken");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to delete payment transaction(s).");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the allotment.
        /// </summary>
        /// <param name="allotmentIds">The allotment ids.</param>
        private async System.Threading.Tasks.Task GetAllotment(List<string> allotmentIds)
        {
            if (allotmentIds != null && allotmentIds.Any())
            {
                _allotmentDetailList = null;
                AddIsBusy();
                try
                {
                    _allotmentDetailList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetailList(allotmentIds, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Refreshes the after queuing process completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="response">The response.</param>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            // Only the queue response whose id matches the last stored request id, and which
            // succeeded, triggers a reload. Other responses are ignored.
            if (response != null && string.Equals(response.ResponseId, _createRequestId) && response.IsSuccess)
            {
                RefreshAllotmentList();
            }
        }

        /// <summary>
        /// Gets the filtered list.
        /// </summary>
        /// <param name="stage">The stage.</param>
        private void GetFilteredList(DirectPaymentStageFilter stage)
        {
            if (AllotmentDetailsList != null && AllotmentDetailsList.Any())
            {
                AllotmentDetailsList.Clear();
            }
            if (stage == DirectPaymentStageFilter.AllCrew)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    // The displayed list is rebuilt from the full cached set in _allotmentDetails
                    // on each filter change, so filtering never needs a server call. If the cache
                    // is null or empty, the list stays cleared.
                    AllotmentDetailsList.AddRange(_allotmentDetails);
                }
            }
            else if (stage == DirectPaymentStageFilter.InvoicePending)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    // Pending means no invoice yet. Whether the allotment is paid is not checked
                    // here.
                    AllotmentDetailsList.AddRange(_allotmentDetails.Where(x => !x.IsInvoiceCreated));
                }
            }
            else if (stage == DirectPaymentStageFilter.InvoiceCreated)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    // Created excludes paid rows. A row that is both created and paid appears only
                    // under the paid filter.
                    AllotmentDetailsList.AddRange(_allotmentDetails.Where(x => x.IsInvoiceCreated && !x.IsPaid));
                }
            }
            else if (stage == DirectPaymentStageFilter.InvoicePaid)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    // Paid rows are selected on IsPaid alone, whatever the value of
                    // IsInvoiceCreated.
                    AllotmentDetailsList.AddRange(_allotmentDetails.Where(x => x.IsPaid));
                }
            }
        }

        /// <summary>
        /// Creates the invoice.
        /// </summary>
        private void CreateInvoice()
        {
            // Invoice creation and editing are blocked while the navigation context holds unsaved
            // changes. In that case the user is told to save or cancel.
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                // When the context is clean but nothing is selected, nothing happens and no
                // message is shown.
                if (AllotmentDetailsList != null && AllotmentDetailsList.Any() && AllotmentDetailsList.SelectedItems.Any())
                {
                    Dictionary<string, object> param = new Dictionary<string, object> {
                        { "AllotmentHeader", _fetchHeaderRequest },
                        { "CrewPostAllotmentList", AllotmentDetailsList.SelectedItems.ToList() },
                        { "HeaderDate",  _fetchHeaderRequest.FromDate }
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCreateDirectPaymentInvoiceNavigationView(NavigationContext, param);
                }
            }
            else
            {
                ShowSaveOrCancelMessage();
            }
        }

        /// <summary>
        /// Determines whether this instance [can create invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can create invoice] the specified record identifier; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCreateInvoice()
        {
            // An invoice can be created only when an accounting company is known and every
            // selected row is both uninvoiced and free of errors.
            return _header != null && !string.IsNullOrWhiteSpace(_header.AccountingCompanyId) && AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Any() && !AllotmentDetailsList.SelectedItems.Any(x => x.IsInvoiceCreated) && !AllotmentDetailsList.SelectedItems.Any(x => x.IsError);
        }

        /// <summary>
        /// Determines whether this instance [can edit allotment].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can edit allotment] the specified record identifier; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditAllotment()
        {
            // Editing needs exactly one selected row whose InvoiceStatus is at or below the
            // AllowModification key value.
            return AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Count == 1 && AllotmentDetailsList.SelectedItems.FirstOrDefault().InvoiceStatus <= Convert.ToInt32(EnumsHelper.GetKeyValue(InvoiceStatus.AllowModification));
        }

        /// <summary>
        /// Determines whether this instance can delete the allotment.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can delete the allotment; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDeleteAllotment()
        {
            // Delete is offered only while the pending filter is active, so only uninvoiced rows
            // can be chosen for deletion.
            return IsPendingStageSelected && AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Any();
        }

        /// <summary>
        /// Edits the allotment.
        /// </summary>
        private void EditAllotment()
        {
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                // CanEditAllotment guarantees exactly one selection, which is why FirstOrDefault
                // is used without a null check.
                AddEditAllotmentDialog = new AddEditCrewAllotmentDialogViewModel(AllotmentDetailsList.SelectedItems.FirstOrDefault().PtaId, AllotmentDetailsList.SelectedItems.FirstOrDefault().AllotmentCreatedDate, NavigationContext);
                AddEditAllotmentDialog.IsExpanded = true;
            }
            else
            {
                ShowSaveOrCancelMessage();
            }
        }

        /// <summary>
        /// Shows the save or cancel message.
        /// </summary>
        private void ShowSaveOrCancelMessage()
        {
            VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has un-saved changes! Please Save or Cancel to proceed.");
        }

        /// <summary>
        /// Gets the allotment data.
        /// </summary>
        private void GetAllotmentData()
        {
            if (_allotmentDetails != null && _allotmentDetails.Any())
            {
                foreach (var item in _allotmentDetails)
                {
                    // Masking keeps the last four characters. For example, "1234567890" becomes
                    // "******7890". Values of four characters or fewer are left as they are.
                    // Masking changes the cached items themselves, so a reload that reuses the
                    // same items would not re-mask them.
                    if (!string.IsNullOrWhiteSpace(item.BeneficiaryAccountNumber) && item.BeneficiaryAccountNumber.Length > 4)
                    {
                        string last4Digits = item.BeneficiaryAccountNumber.Substring(item.BeneficiaryAccountNumber.Length - 4, 4);
                        item.BeneficiaryAccountNumber = new string('*', item.BeneficiaryAccountNumber.Length - last4Digits.Length) + last4Digits;
                    }
                }

                // This unhooks the handler before the refill, and it is re-attached afterwards.
                // Without the unhook, each reload would attach the handler again and it would fire
                // several times.
                ClearAllotmentDetailsList();
                if (AllotmentDetailsList == null)
                {
                    AllotmentDetailsList = new AllotmentDetailsForPostCollection(NavigationContext);
                }
                AllotmentDetailsList.AddRange(_allotmentDetails);
                AllotmentDetailsList.OnSelectedItemsChanged += RaiseCommandChanges;
                // Writing the backing field and raising the change by hand avoids the setter. Set
                // would report no change when the flag is already true, so the filter would not
                // run. The first filter that is true wins.
                if (AllCrewListSelected)
                {
                    _allCrewListSelected = true;
                    RaisePropertyChanged(() => AllCrewListSelected);
                    GetFilteredList(DirectPaymentStageFilter.AllCrew);
                }
                else if (IsPendingStageSelected)
                {
                    _isPendingStageSelected = true;
                    RaisePropertyChanged(() => IsPendingStageSelected);
                    GetFilteredList(DirectPaymentStageFilter.InvoicePending);
                }
                else if (IsCreatedStageSelected)
                {
                    _isCreatedStageSelected = true;
                    RaisePropertyChanged(() => IsCreatedStageSelected);
                    GetFilteredList(DirectPaymentStageFilter.InvoiceCreated);
                }
                else if(IsPaidStageSelected)
                {
                    _isPaidStageSelected = true;
                    RaisePropertyChanged(() => IsPaidStageSelected);
                    GetFilteredList(DirectPaymentStageFilter.InvoicePaid);
                }
            }
            else
            {
                // When the reload returns no rows, the cache is dropped. The next
                // RefreshAllotmentList then builds a new collection from _payId.
                if (_allotmentDetails != null)
                {
                    _allotmentDetails.Cleanup();
                    _allotmentDetails.Clear();
                    _allotmentDetails = null;
                }
            }
            // This balances the AddIsBusy in Refresh. It runs whether or not rows came back.
            ClearIsBusy();
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                // The caller must provide both the "CrewDetail" and "AllotmentHeader" keys. A
                // missing key throws. DashboardAllotmentStatus is optional.
                _header = param["CrewDetail"] as CrewAllotmentDetailsResponse;
                _fetchHeaderRequest = param["AllotmentHeader"] as AllotmentSummaryRequest;
                DashboardAllotmentStatusTracker? allotmentStatus = param.ContainsKey("DashboardAllotmentStatus") ? (DashboardAllotmentStatusTracker?) param["DashboardAllotmentStatus"] : null;
                // The filter flags are written to their fields before loading so that
                // GetAllotmentData can apply them once the data arrives.
                SetAllotmentFilter(allotmentStatus);
                if (_header != null)
                {
                    HeaderCurrency = _header.ClientCurr;
                    _payId = _header.PayId;
                    if(!string.IsNullOrWhiteSpace(_payId))
                    {
                        AddIsBusy();
                        if (_allotmentDetails != null)
                        {
                            // The old collection is unhooked before it is replaced, so a late
                            // refresh from it cannot overwrite the new data.
                            _allotmentDetails.OnRefreshComplete -= GetAllotmentData;
                            _allotmentDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                            _allotmentDetails.Cleanup();
                            _allotmentDetails = null;
                        }
                        ClearAllotmentDetailsList();
                        _allotmentDetails = new AllotmentDetailsForPostCollection(NavigationContext, _payId);
                        _allotmentDetails.OnRefreshComplete += GetAllotmentData;
                        _allotmentDetails.Refresh();
                    }
                    else
                    {
                        ClearAllotmentDetailsList();
                    }
                }
            }
            else
            {
                ClearAllotmentDetailsList();
            }
        }

        /// <summary>
        /// Sets the allotment filter.
        /// </summary>
        /// <param name="allotmentStatusTracker">The allotment status tracker.</param>
        private void SetAllotmentFilter(DashboardAllotmentStatusTracker? allotmentStatusTracker)
        {
            // All flags are cleared first, and each case then sets only its own flag.
            _allCrewListSelected = false;
            _isPendingStageSelected = false;
            _isCreatedStageSelected = false;
            _isPaidStageSelected = false;
            if (allotmentStatusTracker != null)
            {
                switch (allotmentStatusTracker)
                {
                    case DashboardAllotmentStatusTracker.All:
                        _allCrewListSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.Pending:
                        _isPendingStageSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.Created:
                        _isCreatedStageSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.Paid:
                        _isPaidStageSelected = true;
                        break;
                }
            }
            else
            {
                // With no dashboard status given, the tab opens on all crew.
                _allCrewListSelected = true;
            }
        }

        /// <summary>
        /// Refreshes the on direct invoice creation.
        /// </summary>
        /// <param name="responseId">The response identifier.</param>
        private void RefreshOnDirectInvoiceCreation(string responseId)
        {
            if (!string.IsNullOrEmpty(responseId))
            {
                // The stored id is later compared with queue responses in
                // RefreshAfterQueuingProcessCompleted. An empty id is ignored.
                _createRequestId = responseId;
                RefreshAllotmentList();
            }
        }

        /// <summary>
        /// Refreshes the allotment list.
        /// </summary>
        private void RefreshAllotmentList()
        {
            if (_allotmentDetails != null)
            {
                ClearAllotmentDetailsList();
                _allotmentDetails.Refresh();
            }
            else
            {
                // With no cache yet, a collection is built from the current _payId. It may be null
                // if Refresh has not run.
                _allotmentDetails = new AllotmentDetailsForPostCollection(NavigationContext, _payId);
                _allotmentDetails.OnRefreshComplete += GetAllotmentData;
                _allotmentDetails.Refresh();
            }
        }

        /// <summary>
        /// Clears the allotment details list.
        /// </summary>
        private void ClearAllotmentDetailsList()
        {
            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AllotmentDetailsList.Clear();
            }
        }

        /// <summary>
        /// Gets the context menu actions.
        /// </summary>
        /// <returns></returns>
        private List<MenuItem> GetContextMenuActions()
        {
            if (_contextMenuActions != null)
            {
                // The previous menu list is emptied before a new one is returned, so the view
                // never keeps stale items.
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }
            var menuCollection = new List<MenuItem>() {
                new MenuItem(){ Command = CreateInvoiceCommand, Label = "Create Invoice", Icon = "PlusGeometry" },
                new MenuItem(){ Command = EditAllotmentCommand, Label = "Edit Allotment", Icon = "EditGeometry" },
                new MenuItem(){ Command = DeleteCommand, Label = "Delete", Icon = "DeleteGeometry" }
            };
            return menuCollection;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_createInvoiceCommand != null)
            {
                _createInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_editAllotmentCommand != null)
            {
                _editAllotmentCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }
            RaisePropertyChanged(() => ContextMenuActions);
        }

        #endregion Implemented Methods

        #region Implemented Methods

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            _refreshCommand = null;
            _createInvoiceCommand = null;
            _editAllotmentCommand = null;
            _deleteCommand = null;


            if (_allotmentDetailList != null)
            {
                _allotmentDetailList.Clear();
                _allotmentDetailList = null;
            }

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
                _allotmentDetails = null;
            }

            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            _createInvoiceCommand = null;
            _editAllotmentCommand = null;
            // The messenger registration and the notification service handler attached in the
            // constructor are removed here.
            Messenger.Default.Unregister<string>(this, "RefreshOnDirectInvoiceCreationToken", RefreshOnDirectInvoiceCreation);
            CommonServiceLocator.ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            base.Cleanup();
        }

        #endregion Implemented Methods
    }
}
