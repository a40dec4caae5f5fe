/*
 * Backs the summary tab of an entity sales order or quote. It loads the order's details, tracker
 * history, counts, shipments, invoices and linked purchase orders, and exposes workflow actions
 * that depend on the order's status. Refresh drives everything: it sets stage-based flags, runs
 * the loaders in parallel under one cancellation token, then derives the required authorisation
 * level and button visibility. Workflow commands either change the status through MoveToStage or
 * open dialogs with named values and RefreshSideList as callback. A "RefreshList" broadcast
 * re-runs Refresh, and Cleanup removes that listener and releases child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Module.ViewModelBase.SalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ControlFactory;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using PurchAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchAttributeLookupCode;
using ReportLight = EvraTo.Contracts.DtoClasses.ReportLight;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Provides Entity Sales Orders Summary tab level view model
    /// </summary>
    public class EntitySalesOrdersSummaryTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
    {
        /// <summary>
        /// Holds the id from the most recent InitiateReportRequest call; PrintQuoteAsync picks its
        /// success or failure alert from whether this value is blank.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Result of the server check in IsOrderLineAvilable. SubmitForApproval resets it to false
        /// before each check, so a true value from an earlier check cannot open the confirmation.
        /// </summary>
        private bool _isOrderlineAvailable;
        private SalesOrderGeneralDetailViewModel _generalDetailViewModel;
        private SalesOrderCustomerDetailViewModel _customerDetailViewModel;
        private SalesOrderDeliveryDetailViewModel _deliveryDetailViewModel;
        /// <summary>
        /// Status id copied from Parameter.StatusId at the start of each matching Refresh, then
        /// handed to UpdateVisibilityByStatus and used in the cancel-order check.
        /// </summary>
        private string _currentStatusId;
        private bool _isSubmitForApprovalVisible;
        private bool _isApprovedVisible;
        private bool _isWonVisible;
        private bool _isClosedVisible;
        private bool _isRejectedVisible;
        private bool _isEditVisible;
        private bool _isConvertToOrderVisible;
        private bool _isSendQuoteEmailVisible;
        /// <summary>
        /// Lookup entries for code PAT_SALES_SAVCLREASON. They are used to resolve the close reason
        /// text into Parameter.CloseReason, and they are also the reason list passed to the close
        /// dialog.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _orderTypeList;
        /// <summary>
        /// Close reason code taken from the general detail response; GetOrderTypesAsync compares it
        /// with each lookup entry's PatId.
        /// </summary>
        private string _patId;
        private bool _isSendOrderEmailVisible;
        /// <summary>
        /// Supplied by the constructor and released only in Cleanup; nothing in this class replaces
        /// it.
        /// </summary>
        private SalesOrderStartItemTabSelection _tabSelection;
        private string _projectDesc;
        /// <summary>
        /// Tracker rows for the order. The same instance is reset and refilled on each load rather
        /// than replaced, once it exists.
        /// </summary>
        private SpecialisedObservableCollection<SalesOrderTrackerDetailsResponseViewModel> _salesOrderTrackerDetails;
        private bool _isCopyVisible;
        /// <summary>
        /// Null until SetRequiredAuthLevel finds a matching limit band. While it is null, the
        /// comparison in CanApproveQuote is false, so approval stays disabled.
        /// </summary>
        private int? _requiredAuthLevel;
        /// <summary>
        /// Highest authorisation level the current user holds for the SALESINV workflow, fetched
        /// during Refresh. It stays 0 until a fetch succeeds, which keeps approval disabled for any
        /// positive required level.
        /// </summary>
        private int _usersMaxLimitForAuthInvoice;
        /// <summary>
        /// Target currency for the cost conversion: the global group currency, or USD when the
        /// global settings or that value are blank.
        /// </summary>
        private string _defaultApplicationCurrency;
        /// <summary>
        /// Order total converted into _defaultApplicationCurrency. SetRequiredAuthLevel compares
        /// its absolute value with the entity's invoice limits. It keeps its previous value when a
        /// conversion is skipped or cancelled.
        /// </summary>
        private decimal _toCurrencyAmount;
        private bool _isCustomerPoNumberVisible;
        private SalesOrderSummaryCounts _summaryCount;
        private string _orderNotes;
        private bool _isAmendVisible;
        private string _email;
        private string _userContact;
        private bool _isCancelOrderVisible;
        /// <summary>
        /// Shipments and invoices are loaded only when IsOrderStageSectionsVisible is true, while
        /// linked purchase orders are loaded at every stage.
        /// </summary>
        private SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel> _shipments;
        private SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse> _invoiceList;
        private SpecialisedObservableCollection<SalesLinkedPODetailsViewModel> _linkedOrdersList;
        /// <summary>
        /// True only when the order's stage is O. It gates the shipment and invoice loads, so
        /// Refresh must set it before those loaders start.
        /// </summary>
        private bool _isOrderStageSectionsVisible;
        private bool _isEditPOVisible;
        /// <summary>
        /// Each command field is created lazily by its property getter on first access and set back
        /// to null in Cleanup.
        /// </summary>
        private RelayCommand _submitForApprovalCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _rejectCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _wonCommand;
        private RelayCommand _editCommand;
        private RelayCommand _printCommand;
        private RelayCommand _previewCommand;
        private RelayCommand _sendQuoteEmailCommand;
        private RelayCommand _sendOrderEmailCommand;
        private RelayCommand _copyCommand;
        private RelayCommand _convertToOrderCommand;
        private RelayCommand _amendCommand;
        private RelayCommand _cancelOrderCommand;
        private RelayCommand<SalesOrderInvoiceDetailsResponse> _showinvoiceSummaryCommand;
        private RelayCommand _editPOCommand;

        /// <summary>
        /// Provides underlying field general details object
        /// </summary>
        public SalesOrderGeneralDetailViewModel GeneralDetailViewModel
        {
            get => _generalDetailViewModel;
            set => Set(() => GeneralDetailViewModel, ref _generalDetailViewModel, value);
        }

        /// <summary>
        /// Provides underlying field customer details object
        /// </summary>
        public SalesOrderCustomerDetailViewModel CustomerDetailViewModel
        {
            get => _customerDetailViewModel;
            set => Set(() => CustomerDetailViewModel, ref _customerDetailViewModel, value);
        }

        /// <summary>
        /// Provides underlying field delivery details object
        /// </summary>
        public SalesOrderDeliveryDetailViewModel DeliveryDetailViewModel
        {
            get => _deliveryDetailViewModel;
            set => Set(() => DeliveryDetailViewModel, ref _deliveryDetailViewModel, value);
        }

        /// <summary>
        /// Provides underlying field Submit For Approval visibility
        /// </summary>
        public bool IsSubmitForApprovalVisible
        {
            // Set by UpdateVisibilityByStatus only for statuses D and J, and then only when the
            // submit-for-approval key grants permission.
            get => _isSubmitForApprovalVisible;
            set => Set(() => IsSubmitForApprovalVisible, ref _isSubmitForApprovalVisible, value);
        }

        /// <summary>
        /// Provides underlying field Approve visibility
        /// </summary>
        public bool IsApprovedVisible
        {
            // Shown for status O without a permission check. CanApproveQuote also requires a
            // sufficient authorisation level and the approve key, so the button can be visible yet
            // disabled.
            get => _isApprovedVisible;
            set => Set(() => IsApprovedVisible, ref _isApprovedVisible, value);
        }

        /// <summary>
        /// Provides underlying field Won visibility
        /// </summary>
        public bool IsWonVisible
        {
            get => _isWonVisible;
            set => Set(() => IsWonVisible, ref _isWonVisible, value);
        }

        /// <summary>
        /// Provides underlying field Close visibility
        /// </summary>
        public bool IsClosedVisible
        {
            get => _isClosedVisible;
            set => Set(() => IsClosedVisible, ref _isClosedVisible, value);
        }

        /// <summary>
        /// Provides underlying field Reject visibility
        /// </summary>
        public bool IsRejectedVisible
        {
            get => _isRejectedVisible;
            set => Set(() => IsRejectedVisible, ref _isRejectedVisible, value);
        }

        /// <summary>
        /// Provides underlying field Edit visibility
        /// </summary>
        public bool IsEditVisible
        {
            // After UpdateVisibilityByStatus this is true only for statuses D and J. Refresh then
            // also requires the shared edit and email security key.
            get => _isEditVisible;
            set => Set(() => IsEditVisible, ref _isEditVisible, value);
        }

        /// <summary>
        /// Provides underlying field Convert To Order visibility
        /// </summary>
        public bool IsConvertToOrderVisible
        {
            get => _isConvertToOrderVisible;
            set => Set(() => IsConvertToOrderVisible, ref _isConvertToOrderVisible, value);
        }

        /// <summary>
        /// Provides underlying field Send Quote Email visibility
        /// </summary>
        public bool IsSendQuoteEmailVisible
        {
            // Refresh computes this first. UpdateVisibilityByStatus then resets it and recomputes
            // it only for status S, through CanSendQuoteEmail, which checks the stage and not the
            // status.
            get => _isSendQuoteEmailVisible;
            set => Set(() => IsSendQuoteEmailVisible, ref _isSendQuoteEmailVisible, value);
        }

        /// <summary>
        /// Provides underlying field Order Types object
        /// </summary>
        public List<PurchasingAttributeLookupCodeDetail> OrderTypeList
        {
            get => _orderTypeList;
            set => Set(() => OrderTypeList, ref _orderTypeList, value);
        }

        /// <summary>
        /// Provides underlying field Send Order Email visibility
        /// </summary>
        public bool IsSendOrderEmailVisible
        {
            // Set in Refresh and again by InitializeCommandVisibility with the same rule: stage O
            // and any status except X. The status-based reset does not touch it.
            get => _isSendOrderEmailVisible;
            set => Set(() => IsSendOrderEmailVisible, ref _isSendOrderEmailVisible, value);
        }

        /// <summary>
        /// Provides underlying field PAT Id object
        /// </summary>
        public string PatId
        {
            // Raises property change only when the value differs; GetGeneralDetails sets it before
            // GetOrderTypesAsync matches it.
            get => _patId;
            set => Set(() => PatId, ref _patId, value);
        }

        /// <summary>
        /// Provides underlying SUMMARY item tab selection object
        /// </summary>
        public SalesOrderStartItemTabSelection TabSelection => _tabSelection;

        /// <summary>
        /// Provides underlying field project description
        /// </summary>
        public string ProjectDesc
        {
            get => _projectDesc;
            set => Set(() => ProjectDesc, ref _projectDesc, value);
        }

        /// <summary>
        /// Provides underlying field Sales Order Tracker Details object
        /// </summary>
        public SpecialisedObservableCollection<SalesOrderTrackerDetailsResponseViewModel> SalesOrderTrackerDetails
        {
            get => _salesOrderTrackerDetails;
            set => Set(() => SalesOrderTrackerDetails, ref _salesOrderTrackerDetails, value);
        }

        /// <summary>
        /// Provides underlying Copy option visibility object
        /// </summary>
        public bool IsCopyVisible
        {
            // Depends only on the shared security key and is set on each matching Refresh.
            // CanCopyQuote separately requires a company id and an order number.
            get => _isCopyVisible;
            set => Set(() => IsCopyVisible, ref _isCopyVisible, value);
        }

        /// <summary>
        /// Required Auth. Level to be displayed
        /// </summary>
        public int? RequiredAuthLevel
        {
            // Level from 1 to 5, derived from the converted order total and the entity's five
            // sales invoice limits.
            get => _requiredAuthLevel;
            set => Set(() => RequiredAuthLevel, ref _requiredAuthLevel, value);
        }

        /// <summary>
        /// Customer number visibility object
        /// </summary>
        public bool IsCustomerPoNumberVisible
        {
            // Set in GetCustomerDetails. It is true only when the customer company id and the
            // customer order number are both blank.
            get => _isCustomerPoNumberVisible;
            set => Set(() => IsCustomerPoNumberVisible, ref _isCustomerPoNumberVisible, value);
        }

        /// <summary>
        /// Provides underlying summary counds
        /// </summary>
        public SalesOrderSummaryCounts SummaryCount
        {
            // Cleared before each load, so a failed or cancelled call leaves it null rather than
            // showing another order's counts.
            get => _summaryCount;
            set => Set(() => SummaryCount, ref _summaryCount, value);
        }


        /// <summary>
        /// Provides underlying field order notes
        /// </summary>
        public string OrderNotes
        {
            // Note text from the general detail. The approval wizard receives it, but printing
            // reads the note from the server again instead of using this value.
            get => _orderNotes;
            set => Set(() => OrderNotes, ref _orderNotes, value);
        }

        /// <summary>
        /// Provides underlying field Amend visibility
        /// </summary>
        public bool IsAmendVisible
        {
            get => _isAmendVisible;
            set => Set(() => IsAmendVisible, ref _isAmendVisible, value);
        }

        /// <summary>
        /// Provides underlying Email object
        /// </summary>
        public string Email
        {
            // Holds either the linked user's email or the company email, depending on whether the
            // contact response carries a user id.
            get => _email;
            set => Set(() => Email, ref _email, value);
        }

        /// <summary>
        /// Provides underlying user name object
        /// </summary>
        public string UserContact
        {
            get => _userContact;
            set => Set(() => UserContact, ref _userContact, value);
        }

        /// <summary>
        /// Provides underlying visibleState object
        /// </summary>
        public bool IsCancelOrderVisible
        {
            // True only for status L in stage O, and cleared at the start of every Refresh.
            get => _isCancelOrderVisible;
            set => Set(() => IsCancelOrderVisible, ref _isCancelOrderVisible, value);
        }

        /// <summary>
        /// Provides underlying Shipments object
        /// </summary>
        public SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel> Shipments
        {
            // Created on first non-empty load; emptied at the start of each load so stale rows
            // never survive a refresh.
            get => _shipments;
            set => Set(() => Shipments, ref _shipments, value);
        }

        /// <summary>
        /// Provides underlying Invoices object
        /// </summary>
        public SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse> InvoiceList
        {
            // Replaced with a new collection on each order-stage load, even when no invoices are
            // returned.
            get => _invoiceList;
            set => Set(() => InvoiceList, ref _invoiceList, value);
        }

        /// <summary>
        /// Provides underlying linked orders object
        /// </summary>
        public SpecialisedObservableCollection<SalesLinkedPODetailsViewModel> LinkedOrdersList
        {
            // Created on first non-empty load and emptied at the start of every load.
            get => _linkedOrdersList;
            set => Set(() => LinkedOrdersList, ref _linkedOrdersList, value);
        }

        /// <summary>
        /// Provides underlying field order stage wise sections are visible or not
        /// </summary>
        public bool IsOrderStageSectionsVisible
        {
            get => _isOrderStageSectionsVisible;
            set => Set(() => IsOrderStageSectionsVisible, ref _isOrderStageSectionsVisible, value);
        }

        /// <summary>
        /// Provides underlying field Edit PO visible state or not
        /// </summary>
        public bool IsEditPOVisible
        {
            // Cleared for every status and set true for statuses O, S and V by
            // UpdateVisibilityByStatus. Refresh then ANDs it with its own security key.
            get => _isEditPOVisible;
            set => Set(() => IsEditPOVisible, ref _isEditPOVisible, value);
        }

        /// <summary>
        /// Provides underlying field Submit For Approval commands object
        /// </summary>
        public RelayCommand SubmitForApprovalCommand => _submitForApprovalCommand ??
            (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));

        /// <summary>
        /// Provides underlying field Approve Quote commands object
        /// </summary>
        public RelayCommand ApproveCommand => _approveCommand ??
            (_approveCommand = new RelayCommand(ApproveQuote, CanApproveQuote));

        /// <summary>
        /// Provides underlying field Reject Quote commands object
        /// </summary>
        public RelayCommand RejectCommand => _rejectCommand ??
            (_rejectCommand = new RelayCommand(RejectQuote, CanRejectQuote));

        /// <summary>
        /// Provides underlying field Close Quote commands object
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand ??
            (_closeCommand = new RelayCommand(CloseQuote, CanCloseQuote));

        /// <summary>
        /// Provides underlying field Won Quote commands object
        /// </summary>
        public RelayCommand WonCommand => _wonCommand ??
            (_wonCommand = new RelayCommand(WonQuote, CanWonQuote));

        /// <summary>
        /// Provides underlying field Edit Quote commands object
        /// </summary>
        public RelayCommand EditCommand => _editCommand ??
            (_editCommand = new RelayCommand(EditQuote, CanEditQuote));

        /// <summary>
        /// Provides underlying field Print command for quote document 
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ??
            (_printCommand = new RelayCommand(PrintQuote));

        /// <summary>
        /// Provides underlying field Preview command for quote document
        /// </summary>
        public RelayCommand PreviewCommand => _previewCommand ??
            (_previewCommand = new RelayCommand(PreviewQuoteDocument));

        /// <summary>
        /// Provides underlying SendEmail command for sending email with Quotation documents
        /// </summary>
        public RelayCommand SendQuoteEmailCommand => _sendQuoteEmailCommand ??
                   (_sendQuoteEmailCommand = new RelayCommand(SendQuoteEmail, CanSendQuoteEmail));

        /// <summary>
        /// Provides underlying field SendOrderEmail commands object
        /// </summary>
        public RelayCommand SendOrderEmailCommand => _sendOrderEmailCommand ??
                   (_sendOrderEmailCommand = new RelayCommand(SendOrderEmail, CanSendOrderEmail));

        /// <summary>
        /// Provides underlying field Copy Quote commands object
        /// </summary>
        public RelayCommand CopyCommand => _copyCommand ??
                       (_copyCommand = new RelayCommand(CopyQuote, CanCopyQuote));

        /// <summary>
        /// Provides underlying Convert To Order commands object
        /// </summary>
        public RelayCommand ConvertToOrderCommand => _convertToOrderCommand ??
                       (_convertToOrderCommand = new RelayCommand(ConvertToOrder));

        //Amend commands function

        /// <summary>
        /// Provides underlying field Amend Quote commands object
        /// </summary>
        public RelayCommand AmendCommand => _amendCommand ??
                       (_amendCommand = new RelayCommand(AmendQuote, CanAmendQuote));

        /// <summary>
        /// Provides underlying field Cancel confirmation commands object
        /// </summary>
        public RelayCommand CancelOrderCommand => _cancelOrderCommand ??
            (_cancelOrderCommand = new RelayCommand(CancelOrder));

        /// <summary>
        /// Provides underlying command for display selected invoice summary
        /// </summary>
        public RelayCommand<SalesOrderInvoiceDetailsResponse> ShowInvoiceSummaryCommand => _showinvoiceSummaryCommand ??
            (_showinvoiceSummaryCommand =
            new RelayCommand<SalesOrderInvoiceDetailsResponse>(ShowInvoiceSummary));

        /// <summary>
        /// Provides underlying field Edit Po commands object
        /// </summary>
        public RelayCommand EditPOCommand => _editPOCommand ??
                   (_editPOCommand = new RelayCommand(EditPo, CanEditPo));

        /// <summary>
        /// Constructs EntitySalesOrdersSummaryTabViewModel with specified navigation context
        /// </summary>
        /// <param name="context"></param>
        public EntitySalesOrdersSummaryTabViewModel(INavigationContext context, SalesOrderStartItemTabSelection tabSelection)
            : base(context, "SUMMARY", true)
        {
            // The base receives "SUMMARY" and true; the tab selection is stored so that Cleanup
            // can release it.
            _tabSelection = tabSelection;
            // Any bool message sent with the "RefreshList" token reaches RefreshSummaryTab;
            // Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<bool>(this, "RefreshList", RefreshSummaryTab);
        }

        /// <summary>
        /// Refreshes this instance with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async void Refresh(EntitySalesOrdersPreviewViewModel parameter)
        {
            // Cleared before the guard, so an incoming parameter that does not match leaves both
            // the email-order and cancel actions hidden.
            IsSendOrderEmailVisible = false;
            IsCancelOrderVisible = false;

            //get current cancellation token
            ReleaseCurrentCancelationToken();
            // Every loader in this refresh gets this one token. Each loader catches
            // OperationCanceledException, so a cancelled load leaves its data unset instead of
            // failing the refresh.
            var token = CreateCurrentCancelationToken();

            // Loading happens only when the incoming parameter's Entity names the same non-blank
            // company and order number as the current Parameter. Otherwise the method only
            // refreshes command state and hands the parameter to the base. Example: a current
            // C1/SO10 with an incoming entity C1/SO11 skips every load.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber)
                && parameter != null && !string.IsNullOrWhiteSpace(parameter.Entity.OrderNumber) && !string.IsNullOrWhiteSpace(parameter.AccountingCompanyId)
                && parameter.Entity.AccountingCompanyId == Parameter.AccountingCompanyId && parameter.Entity.OrderNumber == Parameter.OrderNumber)
            {
                //Fetch Order details
                _currentStatusId = Parameter.StatusId;
                // Quote email needs the shared key, status S and stage D together;
                // UpdateVisibilityByStatus overwrites this value later.
                IsSendQuoteEmailVisible = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission
                    && _currentStatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.S)
                    && Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.D);

                // Order email needs the same key, stage O, and any status except X.
                IsSendOrderEmailVisible = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission
                    && Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.O)
                    && Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.X);

                // Cancel needs status L and stage O, and no security key is checked.
                IsCancelOrderVisible = _currentStatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.L)
                     && Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.O);


                // Set before the parallel loads because GetShipments and GetSalesOrderInvoices
                // read it to decide whether to call the server at all.
                IsOrderStageSectionsVisible = Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.O);

                // Falls back to USD when GlobalSettings is null or GroupCurrency is blank, so the
                // cost conversion always has a target currency.
                _defaultApplicationCurrency = VMService.ModuleService.GlobalSettings != null
                    && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD";

                // The authorisation task is assigned inside the argument list so its Result can be
                // read after WhenAll. By then the task has completed, so reading Result does not
                // block.
                Task<AcccompanyextraInfoResponse> authLimitsTask;
                // All loaders run concurrently and share Parameter. GetGeneralDetails writes
                // Parameter.SloId and PatId and computes _toCurrencyAmount, so any step that
                // depends on those values must come after this await.
                await Task.WhenAll(GetSalesOrderTrackerDetails(token),
                                   GetGeneralDetails(token),
                                   GetCustomerDetails(token),
                                   GetDeliveryDetails(token),
                                   GetOrderTypesAsync(token),
                                   GetSalesOrderSummaryCounts(token),
                                   authLimitsTask = GetEntityAuthorisationDetails(token),
                                   GetUsersMaxAuthLimitForInvoice(token),
                                   GetShipments(token),
                                   GetSalesOrderInvoices(token),
                                   GetLinkedPoDetails(token));

                //Set Required Authority Level
                SetRequiredAuthLevel(authLimitsTask.Result);

                //Update visibility by status
                UpdateVisibilityByStatus(_currentStatusId);

                // Runs a second time because PatId may not have been set by GetGeneralDetails
                // during the parallel pass. This run matches Parameter.CloseReason against the
                // loaded PatId.
                await GetOrderTypesAsync(token);

                //Get customer contact
                await GetCustomerContactDetails(token);

                // Determine Copy visibility based on permission
                IsCopyVisible = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission;

                // Determine Edit visibility based on permission
                IsEditVisible = IsEditVisible && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission;

                // ANDs the status-derived Edit PO flag with its own security key, following the
                // same pattern as Edit above.
                IsEditPOVisible = IsEditPOVisible && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "D7EDF797-0135-451F-906F-E9894B067E83").Permission;
            }

            // Runs for matching and non-matching parameters alike, so CanExecute is re-evaluated
            // against the latest levels and flags.
            RaiseCommandChanges();

            // The guard above compared the incoming value with Parameter as it stood before this
            // call.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Checks only the submit-for-approval security key; status is enforced through
        /// IsSubmitForApprovalVisible, not here.
        /// </summary>
        private bool CanSubmitForApproval()
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "D4398B11-5CF9-431A-9E6D-9F8D6E2C64E9").Permission;
        }

        /// <summary>
        /// Asks the server whether the order has lines and shows the confirmation only if it does.
        /// With no lines, nothing visible happens.
        /// </summary>
        private async void SubmitForApproval()
        {
            // Reset so that a true value from an earlier submit cannot carry over when the check
            // below is skipped or cancelled.
            _isOrderlineAvailable = false;

            await IsOrderLineAvilable();

            if (_isOrderlineAvailable)
            {
                VMService.DialogService.Confirm("Do you want to submit this Sales Quote for approval?", async (obj) =>
                    {
                        if (obj.HasValue && obj.Value)
                        {
                            // On confirmation, moves the order to status O, the status for which
                            // UpdateVisibilityByStatus shows Approve and Reject.
                            await MoveToStage(EntitySalesOrderStatus.O);
                        }
                    });
            }
        }

        /// <summary>
        /// Sets _isOrderlineAvailable from the server. It leaves the flag untouched when the
        /// company or order number is blank or the call is cancelled.
        /// </summary>
        private async Task IsOrderLineAvilable()
        {
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber))
            {
                //get current cancellation token
                ReleaseCurrentCancelationToken();
                // Uses a default token that is never cancelled, so this check is not tied to the
                // token created by Refresh.
                var token = new System.Threading.CancellationToken();

                var loc = new SalesOrderRequest()
                {
                    AccountingCompanyId = Parameter.AccountingCompanyId,
                    OrderNumber = Parameter.OrderNumber,
                };
                try
                {
                    AddIsBusy();
                    // The request carries only the company and order number; a null Parameter
                    // never reaches this point because of the guard above.
                    _isOrderlineAvailable = await VMService.DataService.SalesOrderServiceCoreAPI.IsSalesOrderLineAvailable(loc, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    //Remove busy indicator
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Returns false when Parameter is null. Otherwise it requires the shared key and stage D;
        /// unlike Refresh, it does not look at the status.
        /// </summary>
        private bool CanSendQuoteEmail()
        {
            return Parameter != null
                ? VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission
                && Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.D)
                : false;
        }

        /// <summary>
        /// Opens the quote email view with the order identity, the customer company id and
        /// RefreshSideList as the "RefreshList" callback. CustomerDetailViewModel must already be
        /// loaded to read CustCmpId.
        /// </summary>
        private async void SendQuoteEmail()
        {
            Action refresh = new Action(RefreshSideList);

            // The key names form the contract with the email view: "SioId" carries
            // Parameter.SloId, and "IsSalesQuoteEmail" selects quote mode.
            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "AccountingCompanyName", Parameter.AccountingCompanyName },
                { "CustomerId", CustomerDetailViewModel.CustCmpId},
                { "Sales Quotes Order Number", Parameter.OrderNumber},
                { "IsSalesQuoteEmail", true },
                { "SioId", Parameter.SloId },
                { "RefreshList", refresh },
            };

            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteEmailView(NavigationContext, parameterList);
        }

        /// <summary>
        /// Uses the same rule as Refresh for order email: the shared key, stage O, and any status
        /// except X.
        /// </summary>
        private bool CanSendOrderEmail()
        {
            return Parameter != null
                ? VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission
                && Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.O) && Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.X)
                : false;
        }

        /// <summary>
        /// Uses the same view and keys as SendQuoteEmail, but sets "IsSalesOrderEmail" and passes
        /// the status id under "StatusDescription". The order number still travels under the "Sales
        /// Quotes Order Number" key.
        /// </summary>
        private async void SendOrderEmail()
        {
            Action refresh = new Action(RefreshSideList);

            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "AccountingCompanyName", Parameter.AccountingCompanyName },
                { "CustomerId", CustomerDetailViewModel.CustCmpId},
                { "Sales Quotes Order Number", Parameter.OrderNumber},
                { "IsSalesOrderEmail", true },
                { "SioId", Parameter.SloId },
                { "RefreshList", refresh },
                { "StatusDescription", Parameter.StatusId },
            };

            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteEmailView(NavigationContext, parameterList);
        }

        /// <summary>
        /// Returns the entity's sales invoice limit bands, or null when cancelled;
        /// SetRequiredAuthLevel leaves the level unchanged when given null.
        /// </summary>
        private async Task<AcccompanyextraInfoResponse> GetEntityAuthorisationDetails(System.Threading.CancellationToken token)
        {
            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(Parameter.AccountingCompanyId, token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }

        }

        /// <summary>
        /// Converts the order total from the order currency into _defaultApplicationCurrency and
        /// stores the first result in _toCurrencyAmount. It is skipped when the general detail, its
        /// currency, its total or the target currency is missing.
        /// </summary>
        public async Task GetConvertedCost(System.Threading.CancellationToken token)
        {
            if (GeneralDetailViewModel != null && !string.IsNullOrWhiteSpace(GeneralDetailViewModel.CurId) && GeneralDetailViewModel.TotalAmount.HasValue && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency))
            {
                // Uses the current date as the conversion date, so the converted amount, and with
                // it the required level, can differ between refreshes.
                var conversionDetail = new AmountConversionDetail()
                {
                    FromCurrency = GeneralDetailViewModel.CurId,
                    ToCurrency = _defaultApplicationCurrency,
                    ConversionDate = DateTime.Now,
                    FromCurrencyAmount = GeneralDetailViewModel.TotalAmount.Value
                };

                try
                {
                    AddIsBusy();
                    // A single conversion is requested, rounded to 2 decimals; for example, a
                    // total of 1250.456 comes back as one amount with two decimals.
                    var request = new RoundedCurrencyExchangeAmountsRequest
                    {
                        CurrencyDetails = new List<AmountConversionDetail> { conversionDetail },
                        DecimalPoint = 2
                    };
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, token);
                    // Reads only the first entry, which matches the single conversion requested;
                    // an empty or null result keeps the previous amount.
                    if (result != null && result.Any() && result[0] != null)
                    {
                        _toCurrencyAmount = result[0].ToCurrencyAmount;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    //Remove busy indicator
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Picks the highest limit band that the absolute converted total falls into, using five
        /// entity limits where a null or 0 limit means unset. Checks run from level 5 downward and
        /// the first match wins. A band also matches when the amount exceeds its upper limit and
        /// the next limit is unset. With no match, or when authLimits is null, RequiredAuthLevel
        /// keeps its previous value.
        /// </summary>
        public void SetRequiredAuthLevel(AcccompanyextraInfoResponse authLimits)
        {
            if (authLimits != null)
            {
                // Level 5 needs limits 4 and 5 set and an absolute amount above limit 4; limit 5
                // itself is never used as a ceiling.
                if (authLimits.AceSalesInvoiceLimit5.HasValue && authLimits.AceSalesInvoiceLimit5.Value != 0
                   && authLimits.AceSalesInvoiceLimit4.HasValue && authLimits.AceSalesInvoiceLimit4.Value != 0
                   && Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit4.Value)
                {
                    RequiredAuthLevel = 5;
                }
                else if (authLimits.AceSalesInvoiceLimit4.HasValue && authLimits.AceSalesInvoiceLimit4.Value != 0
                         && authLimits.AceSalesInvoiceLimit3.HasValue && authLimits.AceSalesInvoiceLimit3.Value != 0
                         && ((Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit3.Value
                                   && Math.Abs(_toCurrencyAmount) <= authLimits.AceSalesInvoiceLimit4.Value) || (Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit4.Value
                                        && ((!authLimits.AceSalesInvoiceLimit5.HasValue) || (authLimits.AceSalesInvoiceLimit5.HasValue && authLimits.AceSalesInvoiceLimit5.Value == 0)))))
                {
                    // Matches either inside the band above limit 3 and up to limit 4, or above
                    // limit 4 when limit 5 is unset.
                    RequiredAuthLevel = 4;
                }
                else if (authLimits.AceSalesInvoiceLimit3.HasValue && authLimits.AceSalesInvoiceLimit3.Value != 0
                         && authLimits.AceSalesInvoiceLimit2.HasValue && authLimits.AceSalesInvoiceLimit2.Value != 0
                         && ((Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit2.Value
                                   && Math.Abs(_toCurrencyAmount) <= authLimits.AceSalesInvoiceLimit3.Value) || (Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit3.Value
                                        && ((!authLimits.AceSalesInvoiceLimit4.HasValue) || (authLimits.AceSalesInvoiceLimit4.HasValue && authLimits.AceSalesInvoiceLimit4.Value == 0)))))
                {
                    // Example: limits 1000, 5000 and 10000, with limits 4 and 5 unset, and an
                    // amount of 12000. Levels 5 and 4 fail because limit 4 is unset. Level 3
                    // matches because 12000 exceeds limit 3 and limit 4 is unset.
                    RequiredAuthLevel = 3;
                }
                else if (authLimits.AceSalesInvoiceLimit2.HasValue && authLimits.AceSalesInvoiceLimit2.Value != 0
                         && authLimits.AceSalesInvoiceLimit1.HasValue && authLimits.AceSalesInvoiceLimit1.Value != 0
                         && ((Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit1.Value
                                   && Math.Abs(_toCurrencyAmount) <= authLimits.AceSalesInvoiceLimit2.Value) || (Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit2.Value
                                        && ((!authLimits.AceSalesInvoiceLimit3.HasValue) || (authLimits.AceSalesInvoiceLimit3.HasValue && authLimits.AceSalesInvoiceLimit3.Value == 0)))))
                {
                    // Example with the same limits and an amount of -3000: the absolute value 3000
                    // is above limit 1 and not above limit 2, which gives level 2.
                    RequiredAuthLevel = 2;
                }
                else if (authLimits.AceSalesInvoiceLimit1.HasValue && authLimits.AceSalesInvoiceLimit1.Value != 0
                     && (Math.Abs(_toCurrencyAmount) <= authLimits.AceSalesInvoiceLimit1.Value || (Math.Abs(_toCurrencyAmount) > authLimits.AceSalesInvoiceLimit1.Value
                                        && ((!authLimits.AceSalesInvoiceLimit2.HasValue) || (authLimits.AceSalesInvoiceLimit2.HasValue && authLimits.AceSalesInvoiceLimit2.Value == 0)))))
                {
                    // Level 1 also covers any amount up to limit 1, including 0, such as 500
                    // against a limit of 1000. When limit 1 is unset, nothing is assigned.
                    RequiredAuthLevel = 1;
                }
            }
        }

        /// <summary>
        /// Fetches the user's maximum authorisation level for the Sales module's SALESINV workflow;
        /// a cancellation keeps the previous value.
        /// </summary>
        private async Task GetUsersMaxAuthLimitForInvoice(CancellationToken token)
        {
            var request = new GetMaxAuthLevelOfUserByWorkRequest
            {
                Module = ModuleEnum.Sales,
                Functionality = WorkFlowFunctionalityEnum.SALESINV
            };
            try
            {
                _usersMaxLimitForAuthInvoice = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(request, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Provides to get customer user details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task GetCustomerContactDetails(CancellationToken token)
        {
            // Cleared first, so a customer without contact data, or a cancelled call, does not
            // keep showing the previous order's contact.
            Email = null; UserContact = null;
            // Needs CustomerDetailViewModel, which is why Refresh calls this only after the
            // parallel loads have finished.
            if (CustomerDetailViewModel != null && !string.IsNullOrWhiteSpace(CustomerDetailViewModel.CmpId))
            {
                var request = new CustomerContactRequest
                {
                    CoyId = CustomerDetailViewModel.CustCoyId,
                    CompanyId = CustomerDetailViewModel.CmpId
                };

                CustomerContactResponse response = null;
                try
                {
                    AddIsBusy();
                    response = await VMService.DataService.VesselServiceCoreAPI.GetCustomerContactDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    //Remove busy indicator
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // A linked user wins, and both its email and name are shown. Otherwise only
                    // the company email is shown and UserContact stays null.
                    if (!string.IsNullOrEmpty(response.UserId))
                    {
                        Email = response.UserEmail;
                        UserContact = response.UserName;
                    }
                    else
                    {
                        Email = response.CompEmail;
                    }
                }
            }
        }

        /// <summary>
        /// Provides to check user previous level is over required level or not
        /// </summary>
        /// <returns></returns>
        private bool CanApproveQuote()
        {
            // RequiredAuthLevel is int?, so the >= comparison is false when it is null. Example:
            // user level 3 against required 4 gives false; required 3 gives true if the visibility
            // flag and the approve key also hold.
            return IsApprovedVisible && _usersMaxLimitForAuthInvoice >= RequiredAuthLevel
                   && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7A1F739A-625D-4B46-8C52-2844ED0EFA4E").Permission;
        }

        /// <summary>
        /// Opens the approval wizard with the loaded detail view models and notes, so it relies on
        /// Refresh having completed. "IsApprove" set to true distinguishes it from ConvertToOrder.
        /// </summary>
        private async void ApproveQuote()
        {
            Action refresh = new Action(RefreshSideList);

            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "BaseCurrency", Parameter.CurrencyId },
                { "SelectedItem", Parameter.SloId },
                { "RefreshList", refresh },
                { "IsApprove", true },
                { "OrderNumber", Parameter.OrderNumber },
                { "ProjectDesc", ProjectDesc },
                { "GeneralDetail", GeneralDetailViewModel },
                { "CustomerDetail", CustomerDetailViewModel },
                { "DeliveryDetail", DeliveryDetailViewModel },
                { "OrderNotes", OrderNotes }
            };

            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteApproveWizardDialogView(NavigationContext, parameterList);
        }

        /// <summary>
        /// Uses the same wizard as ApproveQuote, but with "IsApprove" set to false and the extra
        /// "IsUploadQuoteDocToCloud" flag set to true.
        /// </summary>
        private async void ConvertToOrder()
        {
            Action refresh = new Action(RefreshSideList);

            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "BaseCurrency", Parameter.CurrencyId },
                { "SelectedItem", Parameter.SloId },
                { "RefreshList", refresh },
                { "IsApprove", false },
                { "OrderNumber", Parameter.OrderNumber },
                { "ProjectDesc", ProjectDesc },
                { "GeneralDetail", GeneralDetailViewModel },
                { "CustomerDetail", CustomerDetailViewModel },
                { "DeliveryDetail", DeliveryDetailViewModel },
                { "OrderNotes", OrderNotes },
                { "IsUploadQuoteDocToCloud", true }
            };

            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteApproveWizardDialogView(NavigationContext, parameterList);
        }

        /// <summary>
        /// Asks for confirmation, then moves the order to status X, the status that hides Send
        /// Order Email.
        /// </summary>
        private async void CancelOrder()
        {
            VMService.DialogService.Confirm("Do you want to cancel the order ?", async (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    await MoveToStage(EntitySalesOrderStatus.X);
                }
            });
        }

        /// <summary>
        /// Provides to check permission for reject sales quote
        /// </summary>
        /// <returns></returns>
        private bool CanRejectQuote()
        {
            // Checks the reject key only; UpdateVisibilityByStatus uses this for statuses O and S.
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "0F74D319-B694-4548-90CD-3BBE1F5FDF4F").Permission;
        }

        /// <summary>
        /// Makes no status change here. The reject reason dialog receives the company, SloId and
        /// the refresh callback.
        /// </summary>
        private async void RejectQuote()
        {
            Action refresh = new Action(RefreshSideList);
            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "SelectedItem", Parameter.SloId },
                { "RefreshList", refresh}
            };
            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteRejectReasonDialogView(NavigationContext, parameterList);
        }

        /// <summary>
        /// Provides to check permission for close sales quote
        /// </summary>
        /// <returns></returns>
        private bool CanCloseQuote()
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "4E12BB9A-6A1C-44E6-98F7-4BDD5D1A8AED").Permission;
        }

        /// <summary>
        /// Works like RejectQuote, but also passes OrderTypeList as "CloseQuoteReasons", so that
        /// list must have been loaded by Refresh.
        /// </summary>
        private async void CloseQuote()
        {
            Action refresh = new Action(RefreshSideList);
            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "SelectedItem", Parameter.SloId },
                { "RefreshList", refresh},
                { "CloseQuoteReasons", OrderTypeList}
            };
            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteCloseReasonDialogView(NavigationContext, parameterList);
        }

        private bool CanWonQuote()
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "8A7C49D9-26F6-49EC-9448-E9B1CD1A89C7").Permission;
        }


        /// <summary>
        /// Opens the won dialog with the company, SloId and RefreshSideList; the status itself is
        /// not changed here.
        /// </summary>
        private async void WonQuote()
        {
            Action refresh = new Action(RefreshSideList);
            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "SelectedItem", Parameter.SloId },
                { "RefreshList", refresh}
            };
            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesQuoteWonDialogView(NavigationContext, parameterList);
        }

        // Amendable sales quote commands
        /// <summary>
        /// Provides to check permission for amend button
        /// </summary>
        /// <returns></returns>
        private bool CanAmendQuote()
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "CB8DA663-CE2E-4F8E-91B4-77D0C31C06E3").Permission;
        }
        /// <summary>
        /// Provides to confirm amendment of sales quote
        /// </summary>
        /// <returns></returns>
        private async void AmendQuote()
        {
            // Confirms, then moves the order back to status D, where UpdateVisibilityByStatus
            // shows Submit for Approval and Edit again.
            VMService.DialogService.Confirm("Amend the Sales Quote and return to Draft stage? Approval will be required for amended quotes.", async (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    await MoveToStage(EntitySalesOrderStatus.D);
                }
            });
        }

        /// <summary>
        /// Sends one status update for Parameter.SloId using a freshly created current token. On a
        /// true result it alerts and calls RefreshSideList. A false or null result, or a
        /// cancellation, ends without any message.
        /// </summary>
        private async Task MoveToStage(EntitySalesOrderStatus statusType)
        {
            UpdateResponse<bool> result = null;

            try
            {
                //Add busy indicator
                AddIsBusy();
                var request = new UpdateSalesOrderStatusRequest
                {
                    SalesOrderId = Parameter.SloId,
                    Status = EnumsHelper.GetKeyValue(statusType)
                };

                // Parameter.SloId comes from the last successful GetGeneralDetails, so this
                // depends on that load having run.
                result = await VMService.DataService.SalesOrderServiceCoreAPI.UpdateSalesOrderStatus(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                //Remove busy indicator
                RemoveIsBusy();
            }

            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Sales order status updated successfully.");
                RefreshSideList();
            }
        }

        /// <summary>
        /// Re-runs Refresh with the current Parameter as the incoming value, then tells the
        /// activity log tab to refresh and clears the dirty flag.
        /// </summary>
        private void RefreshList()
        {
            Refresh(Parameter);
            //Refreshes activity log Tab
            Messenger.Default.Send(true, "RefreshLogsTab");
            ClearIsDirty();
        }

        //Update Visibility By_Status
        private void UpdateVisibilityByStatus(string currentStatus)
        {
            // InitializeCommandVisibility runs first, but the lines below clear most of the flags
            // it sets; only IsSendOrderEmailVisible keeps its value.
            InitializeCommandVisibility();

            // Starts with every action hidden. Each status branch below switches on only its own
            // actions, and a status not listed leaves them all hidden.
            IsSubmitForApprovalVisible = false;
            IsApprovedVisible = false;
            IsRejectedVisible = false;
            IsWonVisible = false;
            IsClosedVisible = false;
            IsConvertToOrderVisible = false;
            IsEditVisible = false;
            IsAmendVisible = false;
            IsSendQuoteEmailVisible = false;
            IsEditPOVisible = false;

            // The status D and status J branches are identical: submit (if permitted), close (if
            // permitted), and edit.
            if (currentStatus == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.D))
            {
                IsSubmitForApprovalVisible = CanSubmitForApproval();
                IsClosedVisible = CanCloseQuote();
                IsEditVisible = true;
            }
            else if (currentStatus == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.O))
            {
                // Approve is shown without a permission check; CanApproveQuote decides whether it
                // is enabled.
                IsApprovedVisible = true;
                IsRejectedVisible = CanRejectQuote();
                IsClosedVisible = CanCloseQuote();
                IsEditPOVisible = true;
            }
            else if (currentStatus == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.S))
            {
                // Status S is the only branch that recomputes quote email visibility.
                IsRejectedVisible = CanRejectQuote();
                IsClosedVisible = CanCloseQuote();
                IsAmendVisible = CanAmendQuote();
                IsSendQuoteEmailVisible = CanSendQuoteEmail();
                IsEditPOVisible = true;
            }
            else if (currentStatus == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.V))
            {
                // Status V allows Won and Amend, each behind its own key, plus Close and Edit PO.
                IsWonVisible = CanWonQuote();
                IsClosedVisible = CanCloseQuote();
                IsAmendVisible = CanAmendQuote();
                IsEditPOVisible = true;
            }
            else if (currentStatus == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.W))
            {
                IsClosedVisible = CanCloseQuote();
                // Convert to Order is shown without a permission check, and its command has no
                // CanExecute delegate.
                IsConvertToOrderVisible = true;
            }
            else if (currentStatus == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.J))
            {
                IsSubmitForApprovalVisible = CanSubmitForApproval();
                IsClosedVisible = CanCloseQuote();
                IsEditVisible = true;
            }
        }

        /// <summary>
        /// Loads the counts by company and order number; the busy indicator is always removed, even
        /// on cancellation.
        /// </summary>
        private async Task GetSalesOrderSummaryCounts(CancellationToken token)
        {
            SummaryCount = null;
            try
            {
                //Add busy indicator
                AddIsBusy();
                SummaryCount = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderSummaryCounts(Parameter.AccountingCompanyId, Parameter.OrderNumber, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                //Remove busy indicator
                RemoveIsBusy();
            }
        }

        private void InitializeCommandVisibility()
        {
            // Sets flags from permission checks alone, without regard to status.
            IsSubmitForApprovalVisible = CanSubmitForApproval();
            IsRejectedVisible = CanRejectQuote();
            IsClosedVisible = CanCloseQuote();
            IsWonVisible = CanWonQuote();
            IsAmendVisible = CanAmendQuote();
            // Uses the same stage O and not-X rule as Refresh; this is the value that survives the
            // status-based reset.
            IsSendOrderEmailVisible = CanSendOrderEmail();
            IsSendQuoteEmailVisible = CanSendQuoteEmail();
        }

        /// <summary>
        /// Provides to raise the commands
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Each property getter creates its command on first access, so these null checks
            // always pass and the first call here also builds the commands. Print, preview,
            // convert, cancel and invoice summary have no CanExecute delegate and are not raised.
            if (SubmitForApprovalCommand != null)
            {
                SubmitForApprovalCommand.RaiseCanExecuteChanged();
            }
            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
            if (WonCommand != null)
            {
                WonCommand.RaiseCanExecuteChanged();
            }
            if (RejectCommand != null)
            {
                RejectCommand.RaiseCanExecuteChanged();
            }
            if (CloseCommand != null)
            {
                CloseCommand.RaiseCanExecuteChanged();
            }
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }
            if (AmendCommand != null)
            {
                AmendCommand.RaiseCanExecuteChanged();
            }
            if (SendQuoteEmailCommand != null)
            {
                SendQuoteEmailCommand.RaiseCanExecuteChanged();
            }

            if (SendOrderEmailCommand != null)
            {
                SendOrderEmailCommand.RaiseCanExecuteChanged();
            }

            if (EditPOCommand != null)
            {
                EditPOCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// To get general details of an order
        /// </summary>
        /// <param name="token"></param>
        public async Task GetGeneralDetails(CancellationToken token)
        {
            // Stays null when the call is cancelled, which skips every assignment below.
            SalesOrderGeneralDetail response = null;
            try
            {
                AddIsBusy();
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(Parameter.AccountingCompanyId, Parameter.OrderNumber, token);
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
                // Loads the project description before the other assignments; ProjectDesc is
                // emptied first inside that call.
                await GetEntProjectDetails(response.ProjectId, token);
                PatId = response.CloseReason;
                // Writes CloseReasonDesc and SloId back into the shared Parameter. MoveToStage and
                // the dialog commands read Parameter.SloId, so they depend on this load having
                // succeeded.
                Parameter.CloseReasonDesc = response.CloseReasonDesc;
                Parameter.SloId = response.SloId;
                OrderNotes = response.Note;

                if (GeneralDetailViewModel != null)
                {
                    // The previous view model is cleaned up before it is replaced, so its
                    // resources do not outlive the refresh.
                    GeneralDetailViewModel.Cleanup();
                    GeneralDetailViewModel = null;
                }
                GeneralDetailViewModel = new SalesOrderGeneralDetailViewModel(response, NavigationContext);

                // Must follow the assignment above, because GetConvertedCost reads the new
                // GeneralDetailViewModel's currency and total.
                await GetConvertedCost(token);
            }
        }

        /// <summary>
        /// To get customer details of an order
        /// </summary>
        /// <param name="token"></param>
        public async Task GetCustomerDetails(CancellationToken token)
        {
            SalesOrderCustomerDetail response = null;

            try
            {
                AddIsBusy();
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderCustomerDetail(Parameter.AccountingCompanyId, Parameter.OrderNumber, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or cancelled response keeps the previous customer view model and the previous
            // PO number flag.
            if (response != null)
            {
                if (CustomerDetailViewModel != null)
                {
                    CustomerDetailViewModel.Cleanup();
                    CustomerDetailViewModel = null;
                }

                // The PO number flag below reads this new view model, so it must be assigned
                // first.
                CustomerDetailViewModel = new SalesOrderCustomerDetailViewModel(response, NavigationContext);

                //Determine CustomerPONumber directory is visble or not
                IsCustomerPoNumberVisible = string.IsNullOrWhiteSpace(CustomerDetailViewModel.CustCoyId) && string.IsNullOrWhiteSpace(CustomerDetailViewModel.CustOrderNumber);
            }
        }

        /// <summary>
        /// To get delivery details of an order
        /// </summary>
        /// <param name="token"></param>
        public async Task GetDeliveryDetails(CancellationToken token)
        {
            SalesOrderDeliveryDetail response = null;

            try
            {
                AddIsBusy();
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderDeliveryDetail(Parameter.AccountingCompanyId, Parameter.OrderNumber, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or cancelled response keeps the previous delivery view model in place.
            if (response != null)
            {
                if (DeliveryDetailViewModel != null)
                {
                    DeliveryDetailViewModel.Cleanup();
                    DeliveryDetailViewModel = null;
                }

                DeliveryDetailViewModel = new SalesOrderDeliveryDetailViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Provides to check permission for edit button
        /// </summary>
        /// <returns></returns>
        private bool CanEditQuote()
        {
            // Requires the shared key plus a non-null Parameter with a company and an order
            // number.
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission
                && Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber);
        }

        private void EditQuote()
        {
            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "SloId", Parameter.SloId },
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "AccountingCompanyName", Parameter.AccountingCompanyName },
                { "OrderNumber", Parameter.OrderNumber },
                { "IsEditMode", true }
            };
            // RefreshList is passed as the completion callback. The third argument is the company
            // id concatenated with the order number; for example, "C1" and "SO10" give "C1SO10".
            VMService.ModuleNavigationService.SalesInvoicing.OpenCreateEntityQuotation(parameterList, RefreshList, Parameter.AccountingCompanyId + Parameter.OrderNumber);


        }


        private async void PrintQuote()
        {
            // Printing always goes through OpenPrintQuoteDialog, which decides whether to ask
            // about notes.
            await OpenPrintQuoteDialog();
        }

        /// <summary>
        /// Declared async void so it can be handed to the print dialog as a callback that takes the
        /// show-notes flag.
        /// </summary>
        private async void PrintQuoteAsync(bool showOrderNotes = false)
        {
            //get current cancellation token
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ReportLight reportRequest = null;
            try
            {
                AddIsBusy();
                // Looks up the report definition by the file name key for ReportMaster.SQSR.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.SQSR), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                //Remove busy indicator
                RemoveIsBusy();
            }


            if (reportRequest != null)
            {
                //Assignning Report Format
                reportRequest.ReportFormat = ReportExportTypes.Excel;

                //Assigning ReportParameters
                foreach (var param in reportRequest.ReportParameters)
                {
                    // Parameters are matched by substring, and the else-if order means a name
                    // containing "@CoyId" never gets another value. Names that match none of these
                    // keep what the server returned.
                    if (param.ParameterName.Contains("@CoyId"))
                    {
                        param.ValueToSet = new List<object>() { Parameter.AccountingCompanyId };
                    }
                    else if (param.ParameterName.Contains("@OrderNo"))
                    {
                        param.ValueToSet = new List<object>() { Parameter.OrderNumber };
                    }
                    else if (param.ParameterName.Contains("showNotes"))
                    {
                        param.ValueToSet = new List<object>() { showOrderNotes };
                    }
                }

                try
                {
                    AddIsBusy();
                    // The request id is queued through the messenger straight away so the download
                    // can be tracked.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    SendRequestMessenger(_reportRequestId);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    //Remove busy indicator
                    RemoveIsBusy();

                    // Runs in finally, so a cancelled request still gets an alert, chosen by
                    // whether _reportRequestId is blank.
                    if (string.IsNullOrWhiteSpace(_reportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to generate report.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Report print request has been queued for processing.");
                    }
                }
            }
            else
            {
                // Shown when the report definition lookup returns null or is cancelled.
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Report details not found");
            }
        }

        /// <summary>
        /// Publishes a queue request so the report download can be followed, carrying the company
        /// and order as extra information.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var message = new EvraTo.Framework.Common.Model.CustomQueueRequest();
            message.RequestId = reportRequestId;
            message.AdditionalInformation = new Dictionary<string, object>() {
                 { "AccountingCompanyId", Parameter.AccountingCompanyId },
                 { "OrderNumber", Parameter.OrderNumber }
            };
            message.ShowFileDownloadedMessage = true;
            // Example: order SO100, company C1 and stage description "Quote" give "The sales quote
            // report for OrderNo: SO100,CoyId: C1 has been downloaded successfully." A blank stage
            // description leaves a double space.
            message.SuccessMessage = string.Format("The sales {2} report for OrderNo: {0},CoyId: {1} has been downloaded successfully.", Parameter.OrderNumber, Parameter.AccountingCompanyId, !string.IsNullOrEmpty(Parameter.StageDescription) ? Parameter.StageDescription.ToLower() : "");
            message.FailureMessage = string.Format("The sales {2} report for OrderNo: {0},CoyId: {1} has failed.", Parameter.OrderNumber, Parameter.AccountingCompanyId, !string.IsNullOrEmpty(Parameter.StageDescription) ? Parameter.StageDescription.ToLower() : "");
            // Published as a CreateNew change of CustomQueueRequest, tagged with this tab's
            // NavigationContext.ID.
            Messenger.Default.Send(new EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest>(message, ChangeTypes.CreateNew, NavigationContext.ID));
        }

        private async Task OpenPrintQuoteDialog()
        {
            SalesOrderGeneralDetail response = null;

            try
            {
                //Add busy indicator
                AddIsBusy();
                // Re-reads the general detail to get the current note text instead of using
                // OrderNotes, and uses the current token rather than creating a new one.
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(Parameter.AccountingCompanyId, Parameter.OrderNumber, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                //Remove busy indicator
                RemoveIsBusy();
            }

            if (response == null)
            {
                // A failed or cancelled load ends the print silently.
                return;
            }

            if (!string.IsNullOrWhiteSpace(response.Note))
            {
                // When a note exists, the dialog receives the note and PrintQuoteAsync as the
                // callback that decides whether notes are printed.
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToEntityPrintQuoteDialogView(NavigationContext, response.Note, PrintQuoteAsync);
            }
            else
            {
                // This branch runs only for a blank note, so the argument always evaluates to
                // false.
                PrintQuoteAsync(!string.IsNullOrWhiteSpace(response.Note));
            }
        }

        private void PreviewQuoteDocument()
        {
            // Opens the preview by company id and order number only.
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToEntityPreviewQuoteDocumentView(NavigationContext, Parameter.AccountingCompanyId, Parameter.OrderNumber);
        }

        /// <summary>
        /// Provides visibility to copy task 
        /// </summary>
        /// <returns></returns>
        private bool CanCopyQuote()
        {
            // Needs only a non-null Parameter with a company and an order number; the visibility
            // of Copy is decided separately in Refresh.
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber);

        }
        /// <summary>
        /// To copy quote
        /// </summary>
        private void CopyQuote()
        {
            Dictionary<string, object> parameterList = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", Parameter.AccountingCompanyId },
                { "AccountingCompanyName", Parameter.AccountingCompanyName },
                { "OrderNumber", Parameter.OrderNumber },
                { "CurrencyId", Parameter.CurrencyId }
            };

            // Passes the company, its name, the order number and the currency to the copy
            // navigation.
            VMService.ModuleNavigationService.SalesInvoicing.SalesOrderNavigateCopyOrder(parameterList);
        }


        /// <summary>
        /// Provides to get all order types
        /// </summary>
        /// <returns></returns>
        private async Task GetOrderTypesAsync(CancellationToken token)
        {
            try
            {
                AddIsBusy();
                // Requests a single lookup code, PAT_SALES_SAVCLREASON, whose entries serve as
                // close reasons.
                var request = new GetPurchAttributeByLookupCodeRequest
                {
                    LookupCodeList = new List<PurchAttributeLookupCode>{
                PurchAttributeLookupCode.PAT_SALES_SAVCLREASON
            }
                };

                // Replaces the whole list on each call; a cancellation keeps the previous list.
                OrderTypeList = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                //Remove busy indicator
                RemoveIsBusy();
            }



            if (OrderTypeList != null)
            {
                foreach (var item in OrderTypeList)
                {
                    // Every entry is checked, and if several share the same PatId the last one
                    // wins. Example: PatName "Lost" with PatDescription "Price" gives "Lost
                    // (Price)".
                    if (PatId == item.PatId)
                    {
                        Parameter.CloseReason = string.Format("{0} ({1})", item.PatName, item.PatDescription);

                    }
                }

            }
        }

        private async Task GetEntProjectDetails(string projectId, CancellationToken token)
        {
            // Cleared first, so an order without a project, or a failed lookup, shows an empty
            // description.
            ProjectDesc = string.Empty;
            if (!string.IsNullOrWhiteSpace(projectId))
            {
                // Starts as an empty detail object; it becomes null only if the service returns
                // null.
                var response = new EntProjectDetail();
                try
                {
                    AddIsBusy();
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectDetailsById(projectId, token);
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
                    ProjectDesc = response.ProjectDesc;
                }
            }
        }

        public async Task GetSalesOrderTrackerDetails(CancellationToken token)
        {
            // Reuses the existing collection through Reset when there is one, keeping the bound
            // instance; only the first call creates it.
            if (SalesOrderTrackerDetails != null)
            {
                SalesOrderTrackerDetails.Reset();
            }
            else
            {
                SalesOrderTrackerDetails = new SpecialisedObservableCollection<SalesOrderTrackerDetailsResponseViewModel>();
            }


            List<SalesOrderTrackerDetailsResponse> response = null;
            var request = new SalesOrderRequest
            {
                AccountingCompanyId = Parameter.AccountingCompanyId,
                OrderNumber = Parameter.OrderNumber
            };

            try
            {
                AddIsBusy();
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderTrackerDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each item also gets a separate copy of the next entry as NextData, and the last
                // item gets null. Example: entries A, B and C give A a copy of B, B a copy of C,
                // and C null.
                SalesOrderTrackerDetails.AddRange(response.Select((x, i) => new SalesOrderTrackerDetailsResponseViewModel(x, NavigationContext, false)
                {
                    NextData = response.Count() > i + 1 ? new SalesOrderTrackerDetailsResponseViewModel(response[i + 1], NavigationContext, false) : null,
                    StatusDesc = x.StatusDesc
                }));
            }
        }

        /// <summary>
        /// Refreshes the summary tab when requested
        /// </summary>
        /// <param name="isRefresh"></param>
        private void RefreshSummaryTab(bool isRefresh)
        {
            // A false message is ignored; only true triggers a full reload.
            if (isRefresh)
            {
                RefreshList();
            }
        }

        /// <summary>
        /// Provides to refreshside list
        /// </summary>
        private void RefreshSideList()
        {
            // Sends Parameter.Entity without a token, so every recipient registered for that type
            // is notified. The dialogs and MoveToStage use this as their refresh callback.
            if (Parameter != null)
            {
                Messenger.Default.Send(Parameter.Entity);
            }
        }

        private async Task GetShipments(CancellationToken token)
        {
            // Emptied at the start, so a non-order stage or an empty result shows no shipments
            // from the previous order.
            if (Shipments != null && Shipments.Any())
            {
                Shipments.CleanupItems();
                Shipments.Clear();
            }

            // Requires the stage flag set by Refresh before the parallel loads began.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber) && IsOrderStageSectionsVisible)
            {
                List<SalesShipmentHeaderDetail> shipments = null;

                try
                {
                    AddIsBusy();
                    shipments = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesShipmentHeaderDetails(Parameter.AccountingCompanyId, Parameter.OrderNumber, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (shipments != null && shipments.Any())
                {
                    // Checks the field rather than the property, so the collection is created only
                    // on first use.
                    if (_shipments == null)
                    {
                        Shipments = new SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel>(NavigationContext);
                    }

                    if (Shipments != null && Shipments.Any())
                    {
                        Shipments.CleanupItems();
                        Shipments.Clear();
                    }

                    Shipments.AddRange(shipments.Select(x => new SalesShipmentHeaderDetailViewModel(x, NavigationContext)));
                }
            }
        }

        private async Task GetSalesOrderInvoices(CancellationToken token)
        {
            if (InvoiceList != null && InvoiceList.Any())
            {
                InvoiceList.CleanupItems();
                InvoiceList.Clear();
            }

            // Skipped for stages other than O; in that case InvoiceList stays as emptied above, or
            // null.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber) && IsOrderStageSectionsVisible)
            {
                var salesOrderInvoices = new List<SalesOrderInvoiceDetailsResponse>();
                var loc = new SalesOrderInvoiceDetailsRequest
                {
                    CoyId = Parameter.AccountingCompanyId,
                    SalesOrderNo = Parameter.OrderNumber
                };

                try
                {
                    AddIsBusy();
                    salesOrderInvoices = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesOrderInvoicesList(loc, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The collection instance is replaced on every order-stage load, even with an
                // empty list, so bindings see a new object.
                if (salesOrderInvoices != null && salesOrderInvoices.Any())
                {
                    InvoiceList = new SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse>(salesOrderInvoices);
                }
                else
                {
                    InvoiceList = new SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse>();
                }

                // Clears the new collection and adds the same invoices again, so it ends up
                // holding the fetched invoices exactly once.
                if (salesOrderInvoices != null && salesOrderInvoices.Any())
                {
                    if (InvoiceList == null)
                    {
                        InvoiceList = new SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse>(NavigationContext);
                    }

                    if (InvoiceList != null && InvoiceList.Any())
                    {
                        InvoiceList.CleanupItems();
                        InvoiceList.Clear();
                    }

                    InvoiceList.AddRange(salesOrderInvoices);
                }
            }
        }

        private async Task GetLinkedPoDetails(CancellationToken token)
        {
            if (LinkedOrdersList != null && LinkedOrdersList.Any())
            {
                LinkedOrdersList.CleanupItems();
                LinkedOrdersList.Clear();
            }

            // Unlike shipments and invoices, linked purchase orders load at every stage.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber))
            {
                List<SalesLinkedPODetails> result = null;

                try
                {
                    AddIsBusy();
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetSalesLinkedPODetails(Parameter.AccountingCompanyId, Parameter.OrderNumber, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    if (_linkedOrdersList == null)
                    {
                        // Created with NavigationContext the first time results arrive; afterwards
                        // the same instance is reused.
                        LinkedOrdersList = new SpecialisedObservableCollection<SalesLinkedPODetailsViewModel>(NavigationContext);
                    }

                    if (LinkedOrdersList != null && LinkedOrdersList.Any())
                    {
                        LinkedOrdersList.CleanupItems();
                        LinkedOrdersList.Clear();
                    }

                    LinkedOrdersList.AddRange(result.Select(x => new SalesLinkedPODetailsViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Provides to display the selected invoice summary
        /// </summary>
        /// <returns></returns>
        private void ShowInvoiceSummary(SalesOrderInvoiceDetailsResponse selectedItem)
        {
            if (selectedItem != null && Parameter != null)
            {
                // A null InhStatus opens the sales invoice details dialog by invoice id. Any other
                // value opens the AR invoice dialog, which also needs the voucher number.
                if (selectedItem.InhStatus == null)
                {
                    VMService.ModuleNavigationService.SalesInvoicing.EntitySalesInvoiceDetailsDialog(NavigationContext, selectedItem.InvoiceId, Parameter.AccountingCompanyId, true);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, Parameter.AccountingCompanyId, selectedItem.VoucherNumber, selectedItem.InvoiceId);

                }
            }


        }

        private bool CanEditPo()
        {
            // Needs only a non-null Parameter with a company and an order number; the Edit PO key
            // is checked in Refresh for visibility.
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber);
        }

        private void EditPo()
        {
            var parameters = new Dictionary<string, object>
                    {
                        { "AccountingCompanyId", Parameter.AccountingCompanyId },
                        { "OrderNumber", Parameter.OrderNumber }
                    };

            // Passes only the company and order number to the Edit PO dialog.
            VMService.ModuleNavigationService.SalesInvoicing.NavigateEntityEditPoDialogView(NavigationContext, parameters);
        }

        /// <summary>
        /// Provides to cleanup this instance
        /// </summary>
        public override void Cleanup()
        {
            // Unregistered first, with the same token and handler as in the constructor, so later
            // "RefreshList" broadcasts no longer reach this instance.
            Messenger.Default.Unregister<bool>(this, "RefreshList", RefreshSummaryTab);

            // Child view models and collections are cleaned up and their fields nulled directly,
            // so no property change notifications are raised during teardown.
            if (_generalDetailViewModel != null)
            {
                _generalDetailViewModel.Cleanup();
                _generalDetailViewModel = null;
            }
            if (_customerDetailViewModel != null)
            {
                _customerDetailViewModel.Cleanup();
                _customerDetailViewModel = null;
            }
            if (_deliveryDetailViewModel != null)
            {
                _deliveryDetailViewModel.Cleanup();
                _deliveryDetailViewModel = null;
            }
            if (_tabSelection != null)
            {
                _tabSelection.Cleanup();
                _tabSelection = null;
            }
            if (_salesOrderTrackerDetails != null)
            {
                _salesOrderTrackerDetails.Cleanup();
                _salesOrderTrackerDetails = null;
            }

            // OrderTypeList is a plain List, so it is only cleared, not cleaned up.
            if (_orderTypeList != null)
            {
                _orderTypeList.Clear();
                _orderTypeList = null;
            }

            if (_summaryCount != null)
            {
                // The counts object needs no cleanup; only the reference is dropped.
                _summaryCount = null;
            }

            if (_shipments != null)
            {
                _shipments.Cleanup();
                _shipments = null;
            }

            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (_linkedOrdersList != null)
            {
                _linkedOrdersList.Cleanup();
                _linkedOrdersList = null;
            }

            // Command fields are dropped; a getter called after this point would build a new
            // command.
            _submitForApprovalCommand = null;
            _approveCommand = null;
            _rejectCommand = null;
            _closeCommand = null;
            _wonCommand = null;
            _editCommand = null;
            _printCommand = null;
            _previewCommand = null;
            _sendQuoteEmailCommand = null;
            _sendOrderEmailCommand = null;
            _copyCommand = null;
            _amendCommand = null;
            _cancelOrderCommand = null;
            _showinvoiceSummaryCommand = null;
            _editCommand = null;

            // Base cleanup runs last, after every resource owned by this tab has been released.
            base.Cleanup();
        }
    }
}
