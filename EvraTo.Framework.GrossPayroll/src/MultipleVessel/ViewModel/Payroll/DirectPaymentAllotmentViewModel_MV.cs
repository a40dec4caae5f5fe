/*
 * Shows the direct-payment allotments of one pay period as a tab, lets the user filter them by
 * invoice stage, and starts invoice creation or an allotment edit for selected rows. Refresh reads
 * the crew header and header request from its parameter, sets the stage flags silently and starts
 * an asynchronous load into a source collection keyed by the pay id. When that load completes,
 * GetAllotmentData masks account numbers, copies the rows into the bound list and applies the
 * chosen stage. Toggling a stage property on refilters from the same source without reloading.
 * Selection changes re-evaluate the two commands, and a messenger token plus the notification
 * service's queue event trigger reloads after an invoice is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Contracts;
using System.Dynamic;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using Unity;
using Telerik.Windows.Controls;
using System.Data;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class DirectPaymentAllotmentViewModel_MV : TabItemViewModel
    {
        #region Variables
        /// <summary>
        /// Crew detail from the Refresh parameter. It supplies the currency and the pay id, and
        /// CanCreateInvoice requires its accounting company.
        /// </summary>
        private CrewAllotmentDetailsResponse _header;
        /// <summary>
        /// Header request from the Refresh parameter, passed on unchanged to invoice creation under
        /// the "AllotmentHeader" key.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        /// <summary>
        /// Pay id that keys both the load started in Refresh and any later source created in
        /// RefreshAllotmentList.
        /// </summary>
        private string _payId;
        /// <summary>
        /// Full unfiltered rows for the pay id. It owns the load and raises OnRefreshComplete, and
        /// every stage filter reads from it rather than from the bound list.
        /// </summary>
        private AllotmentDetailsForPostCollection _allotmentDetails;
        /// <summary>
        /// Response id received through the messenger. Only a successful queued response carrying
        /// this id triggers a reload.
        /// </summary>
        private string _createRequestId;
        /// <summary>
        /// Backing field for the list the view binds to, which holds the stage-filtered subset of
        /// _allotmentDetails.
        /// </summary>
        private AllotmentDetailsForPostCollection _allotmentDetailsList;
        private AddEditCrewAllotmentDialogViewModel_MV _addEditAllotmentDialog;
        private string _headerCurrency;
        /// <summary>
        /// Last list built by GetContextMenuActions, kept so that the next build and Cleanup can
        /// clear it.
        /// </summary>
        private List<MenuItem> _contextMenuActions;
        /// <summary>
        /// The four stage flags act as one choice. SetAllotmentFilter leaves at most one of them
        /// true, and the setters only filter when a flag turns true.
        /// </summary>
        private bool _allCrewListSelected;
        private bool _isPendingStageSelected;
        private bool _isCreatedStageSelected;
        private bool _isPaidStageSelected;

        private RelayCommand _refreshCommand;
        private RelayCommand _createInvoiceCommand;
        private RelayCommand _editAllotmentCommand;
        #endregion

        #region Properties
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

        public AddEditCrewAllotmentDialogViewModel_MV AddEditAllotmentDialog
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
        /// Each read builds new MenuItem objects around the same cached commands, so raising this
        /// property makes the view fetch a fresh menu.
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
            get { return _contextMenuActions = GetContextMenuActions(); }
        }

        public bool AllCrewListSelected
        {
            get { return _allCrewListSelected; }
            set
            {
                // Set returns false when the value is unchanged, so assigning true again does not
                // refilter, and turning a flag off never filters by itself.
                if (Set(() => AllCrewListSelected, ref _allCrewListSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(Enumerations.DirectPaymentStageFilter.AllCrew);
                    }
                }
            }
        }

        public bool IsPendingStageSelected
        {
            get { return _isPendingStageSelected; }
            set
            {
                // Same pattern as AllCrewListSelected; the other stage setters differ only in the
                // filter they pass.
                if (Set(() => IsPendingStageSelected, ref _isPendingStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(Enumerations.DirectPaymentStageFilter.InvoicePending);
                    }
                }
            }
        }

        public bool IsCreatedStageSelected
        {
            get { return _isCreatedStageSelected; }
            set
            {
                if (Set(() => IsCreatedStageSelected, ref _isCreatedStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(Enumerations.DirectPaymentStageFilter.InvoiceCreated);
                    }
                }
            }
        }

        public bool IsPaidStageSelected
        {
            get { return _isPaidStageSelected; }
            set
            {
                if (Set(() => IsPaidStageSelected, ref _isPaidStageSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(Enumerations.DirectPaymentStageFilter.InvoicePaid);
                    }
                }
            }
        }

        public RelayCommand RefreshCommand
        {
            // Commands are created lazily on first read and cached until Cleanup nulls them.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDirectPayment)); }
        }

        public RelayCommand CreateInvoiceCommand
        {
            get { return _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(CreateInvoice, CanCreateInvoice)); }
        }

        public RelayCommand EditAllotmentCommand
        {
            get { return _editAllotmentCommand ?? (_editAllotmentCommand = new RelayCommand(EditAllotment, CanEditAllotment)); }
        }

        #endregion

        #region Constructor
        public DirectPaymentAllotmentViewModel_MV(INavigationContext navigationContext)
            : base(navigationContext, EnumsHelper.GetEnumNameFromKeyValue(typeof(Enumerations.AllotmentTab), EnumsHelper.GetKeyValue<Enumerations.AllotmentTab>(Enumerations.AllotmentTab.DirectPayment).ToString()), true, true)
        {
            // The token message carries the response id of a queued invoice creation, which
            // RefreshOnDirectInvoiceCreation stores.
            Messenger.Default.Register<String>(this, "RefreshOnDirectInvoiceCreationToken", RefreshOnDirectInvoiceCreation);

            //Bind the handler, so that when any queued response is received we can do the refresh explicitly.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }

        private void RefreshDirectPayment()
        {
            RefreshAllotmentList();
        }

        /// <summary>
        /// Invoice creation produces two reloads: one when the messenger id arrives and one here,
        /// once the queued job reports success for that same id. Failed responses and responses for
        /// other requests are ignored.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && string.Equals(response.ResponseId, _createRequestId) && response.IsSuccess)
            {
                 RefreshAllotmentList();
            }
        }

        /// <summary>
        /// Rebuilds the bound list from the full source without reloading. Pending uses
        /// !IsInvoiceCreated, Created uses IsInvoiceCreated &amp;&amp; !IsPaid, and Paid uses
        /// IsPaid alone. For example, a row with IsInvoiceCreated true and IsPaid false appears
        /// under All and Created only.
        /// </summary>
        private void GetFilteredList(Enumerations.DirectPaymentStageFilter stage)
        {
            if (AllotmentDetailsList != null && AllotmentDetailsList.Any())
            {
                // The list is cleared on every call, so an empty source or a stage with no
                // matching rows leaves it empty instead of still showing the previous stage.
                AllotmentDetailsList.Clear();
            }

            if (stage == Enumerations.DirectPaymentStageFilter.AllCrew)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    AllotmentDetailsList.AddRange(_allotmentDetails);
                }
            }
            else if (stage == Enumerations.DirectPaymentStageFilter.InvoicePending)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    AllotmentDetailsList.AddRange(_allotmentDetails.Where(x => !x.IsInvoiceCreated));
                }
            }
            else if (stage == Enumerations.DirectPaymentStageFilter.InvoiceCreated)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    AllotmentDetailsList.AddRange(_allotmentDetails.Where(x => x.IsInvoiceCreated && !x.IsPaid));
                }
            }
            else if (stage == Enumerations.DirectPaymentStageFilter.InvoicePaid)
            {
                if (_allotmentDetails != null && _allotmentDetails.Any())
                {
                    AllotmentDetailsList.AddRange(_allotmentDetails.Where(x => x.IsPaid));
                }
            }
        }

        private void CreateInvoice()
        {
            // Runs only when a navigation context exists and has no unsaved changes. A null
            // context also falls through to the message branch.
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                if (AllotmentDetailsList != null && AllotmentDetailsList.Any() && AllotmentDetailsList.SelectedItems.Any())
                {
                    // SelectedItems is copied with ToList, so the next view gets a fixed list even
                    // if the selection changes afterwards.
                    Dictionary<string, object> parameter = new Dictionary<string, object>
                    {
                        { "AllotmentHeader", _fetchHeaderRequest },
                        { "CrewPostAllotmentList", AllotmentDetailsList.SelectedItems.ToList() }
                    };

                    VMService.ModuleNavigationService.GrossPayroll.NavigateCreateDirectPaymentInvoiceNavigationView_MV(NavigationContext, parameter);
                }
            }
            else
            {
                ShowSaveOrCancelMessage();
            }
        }

        /// <summary>
        /// Needs a header with an accounting company, at least one selected row, and no selected
        /// row that already has an invoice or is flagged as an error. A single such row in the
        /// selection disables the whole command.
        /// </summary>
        private bool CanCreateInvoice()
        {
            return _header != null && !string.IsNullOrWhiteSpace(_header.AccountingCompanyId) && AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Any() &&
                !AllotmentDetailsList.SelectedItems.Any(x => x.IsInvoiceCreated) &&
                !AllotmentDetailsList.SelectedItems.Any(x => x.IsError);
        }

        /// <summary>
        /// Allowed only for exactly one selected row whose InvoiceStatus is at or below the integer
        /// key of PartiallyCompleted. Any status above that key disables editing.
        /// </summary>
        private bool CanEditAllotment()
        {
            return AllotmentDetailsList != null && AllotmentDetailsList.SelectedItems != null && AllotmentDetailsList.SelectedItems.Count == 1 &&
                (AllotmentDetailsList.SelectedItems.FirstOrDefault().InvoiceStatus <= Convert.ToInt32(EnumsHelper.GetKeyValue<InvoiceStatus>(InvoiceStatus.PartiallyCompleted)));
        }

        private void EditAllotment()
        {
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                // The dialog is built from the PtaId and AllotmentCreatedDate of the single
                // selected row that CanEditAllotment requires. IsExpanded is then set on the new
                // dialog.
                AddEditAllotmentDialog = new AddEditCrewAllotmentDialogViewModel_MV(AllotmentDetailsList.SelectedItems.FirstOrDefault().PtaId,
                    AllotmentDetailsList.SelectedItems.FirstOrDefault().AllotmentCreatedDate, NavigationContext);
                AddEditAllotmentDialog.IsExpanded = true;
            }
            else
            {
                ShowSaveOrCancelMessage();
            }
        }

        private void ShowSaveOrCancelMessage()
        {
            VMService.DialogService.AlertOnUI(MessageType.Info, "The current record has un-saved changes! Please Save or Cancel to proceed.");
        }

        /// <summary>
        /// Completion handler for the source load. It masks account numbers in place, repopulates
        /// the bound list, reattaches the selection handler and reapplies the current stage. When
        /// the load returns no rows, the source is cleaned up and set to null, so the next
        /// RefreshAllotmentList builds a new one.
        /// </summary>
        private void GetAllotmentData()
        {
            if (_allotmentDetails != null && _allotmentDetails.Any())
            {
                foreach (var item in _allotmentDetails)
                {
                    // Keeps the last four characters and replaces the rest with stars of the same
                    // length, so "123456789" becomes "*****6789". Values of four characters or
                    // fewer stay as they are, and masking an already masked value returns the same
                    // string.
                    if (!string.IsNullOrWhiteSpace(item.BeneficiaryAccountNumber) && item.BeneficiaryAccountNumber.Length > 4)
                    {
                        string lastFour = item.BeneficiaryAccountNumber.Substring(item.BeneficiaryAccountNumber.Length - 4, 4);
                        item.BeneficiaryAccountNumber = new string('*', item.BeneficiaryAccountNumber.Length - lastFour.Length)
                            + lastFour;
                    }
                }

                // Detaching here, before the += below, keeps RaiseCommandChanges attached only
                // once even though this handler runs on every reload.
                ClearAllotmentDetailsList();

                if (AllotmentDetailsList == null)
                {
                    AllotmentDetailsList = new AllotmentDetailsForPostCollection(NavigationContext);
                }

                // The full set is added first, and GetFilteredList below replaces it when a stage
                // flag is set. If no flag is true, the full set stays.
                AllotmentDetailsList.AddRange(_allotmentDetails);

                AllotmentDetailsList.OnSelectedItemsChanged += RaiseCommandChanges;

                // SetAllotmentFilter set the flags on the backing fields without notification, so
                // the change is raised here now that rows exist. Flags are checked in this order,
                // and the first true one wins.
                if (AllCrewListSelected)
                {
                    _allCrewListSelected = true; RaisePropertyChanged(() => AllCrewListSelected);
                    GetFilteredList(Enumerations.DirectPaymentStageFilter.AllCrew);
                }
                else if (IsPendingStageSelected)
                {
                    _isPendingStageSelected = true; RaisePropertyChanged(() => IsPendingStageSelected);
                    GetFilteredList(Enumerations.DirectPaymentStageFilter.InvoicePending);
                }
                else if (IsCreatedStageSelected)
                {
                    _isCreatedStageSelected = true; RaisePropertyChanged(() => IsCreatedStageSelected);
                    GetFilteredList(Enumerations.DirectPaymentStageFilter.InvoiceCreated);
                }
                else if (IsPaidStageSelected)
                {
                    _isPaidStageSelected = true; RaisePropertyChanged(() => IsPaidStageSelected);
                    GetFilteredList(Enumerations.DirectPaymentStageFilter.InvoicePaid);
                }
            }
            else
            {
                if (_allotmentDetails != null)
                {
                    _allotmentDetails.Cleanup();
                    _allotmentDetails.Clear();
                    _allotmentDetails = null;
                }
            }
            // Runs in both branches and balances the AddIsBusy call in Refresh.
            ClearIsBusy();
        }

        /// <summary>
        /// The dictionary indexer requires the "CrewDetail" and "AllotmentHeader" keys.
        /// "DashboardAllotmentStatus" is optional, and when it is missing SetAllotmentFilter falls
        /// back to all crew.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> fetchDetail = parameter as Dictionary<string, object>;

                // The as-casts yield null for a value of the wrong type. A null header skips
                // loading and leaves the current lists unchanged.
                _header = fetchDetail["CrewDetail"] as CrewAllotmentDetailsResponse;
                _fetchHeaderRequest = fetchDetail["AllotmentHeader"] as AllotmentSummaryRequest;
                SetAllotmentFilter(fetchDetail.ContainsKey("DashboardAllotmentStatus") ? (DashboardAllotmentStatusTracker?)fetchDetail["DashboardAllotmentStatus"] : null);


                if (_header != null)
                {
                    HeaderCurrency = _header.ClientCurr;

                    _payId = _header.PayId;
                    // An empty pay id clears the bound list and starts no load.
                    if (!string.IsNullOrWhiteSpace(_payId))
                    {
                        AddIsBusy();

                        // The old source's handlers are removed before it is cleaned up, so a load
                        // that finishes late cannot call GetAllotmentData for a replaced pay id.
                        if (_allotmentDetails != null)
                        {
                            _allotmentDetails.OnRefreshComplete -= GetAllotmentData;
                            _allotmentDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                            _allotmentDetails.Cleanup();
                            _allotmentDetails = null;
                        }

                        ClearAllotmentDetailsList();

                       

                        _allotmentDetails = new AllotmentDetailsForPostCollection(NavigationContext, _payId);
                        // The handler is attached before Refresh is called, so even a completion
                        // raised during Refresh reaches GetAllotmentData.
                        _allotmentDetails.OnRefreshComplete += GetAllotmentData; _allotmentDetails.Refresh();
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
        /// This sets only the backing fields, without notification and without filtering. The data
        /// is not loaded yet at this point, and GetAllotmentData applies the filter and raises the
        /// change once rows arrive. Flags set by an earlier Refresh are cleared first.
        /// </summary>
        private void SetAllotmentFilter(DashboardAllotmentStatusTracker? allotmentStatusTracker)
        {
            _allCrewListSelected = false;
            _isPendingStageSelected = false;
            _isCreatedStageSelected = false;
            _isPaidStageSelected = false;
            if (allotmentStatusTracker != null)
            {
                switch (allotmentStatusTracker)
                {
                    case DashboardAllotmentStatusTracker.AllCount:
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
                _allCrewListSelected = true;
            }
        }

        /// <summary>
        /// Stores the id for RefreshAfterQueuingProcessCompleted and reloads right away. Null or
        /// empty ids are ignored.
        /// </summary>
        private void RefreshOnDirectInvoiceCreation(string responseId)
        {
            if (!string.IsNullOrEmpty(responseId))
            {
                _createRequestId = responseId;
                RefreshAllotmentList();
            }
        }

        /// <summary>
        /// Reuses the existing source when there is one, clearing the bound list first. Otherwise
        /// it creates a source for the stored _payId with GetAllotmentData attached, as happens
        /// after an empty load.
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

                _allotmentDetails = new AllotmentDetailsForPostCollection(NavigationContext, _payId);
                _allotmentDetails.OnRefreshComplete += GetAllotmentData;  _allotmentDetails.Refresh();
            }


        }

        /// <summary>
        /// Only the bound list is cleared and detached; the source keeps its rows.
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
        /// Discards the previous list before building a new one. Both items share the cached
        /// commands, so their enabled state follows CanCreateInvoice and CanEditAllotment.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }
            var actions = new List<MenuItem>();

            // Add Data Grid Context menu actions

            actions.Add
                (new MenuItem()
                {
                    Command = CreateInvoiceCommand,
                    Label = "Create Invoice",
                    Icon = "PlusGeometry",
                });

            actions.Add
                (new MenuItem()
                {
                    Command = EditAllotmentCommand,
                    Label = "Edit Allotment",
                    Icon = "EditGeometry"
                });

            return actions;
        }

        /// <summary>
        /// The null checks avoid creating commands just to notify them. Raising ContextMenuActions
        /// makes the view read the getter again, which rebuilds the menu.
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

            RaisePropertyChanged(() => ContextMenuActions);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Commands are dropped first, then the bound list is detached, cleared and cleaned up,
        /// followed by the source and the menu.
        /// </summary>
        public override void Cleanup()
        {
            _refreshCommand = null;
            _createInvoiceCommand = null;
            _editAllotmentCommand = null;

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

            // Commands are nulled again here. After this, reading a command property would create
            // a new instance.
            _createInvoiceCommand = null;
            _editAllotmentCommand = null;

           
            // The messenger registration is removed here. The OnQueueResponseReceived handler
            // attached in the constructor is detached as well.
            Messenger.Default.Unregister<string>(this, "RefreshOnDirectInvoiceCreationToken", RefreshOnDirectInvoiceCreation);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            base.Cleanup();
        }
        #endregion
    }
}
