/*
 * Holds the bindable state of the vessel sales invoicing start screen as one part of a partial
 * detail view model. Data properties and menu visibility flags store values in backing fields and
 * raise change notifications through MvvmLight's Set. Commands are created lazily on first read,
 * each pairing an action with an optional can-execute predicate, and are cached for every later
 * binding. The current search request is the shared state behind SideDetailShowHideMenu and
 * ShowReasonColumn, while IsDetailVisible pushes its value into the side details view. Because
 * those two properties are computed on each read, their results follow the request's status at the
 * moment of reading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        private List<CloudDocumentSearchResponse> _documentList;
        private UpdateResponse<List<string>> _deletedInvoices;
        private string _reportRequestId;
        private string _searchedStatus;
        private bool _isMasterSearch;
        private string _coy_Id;


        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        /// <summary>
        /// Set compares the new value with the stored one and raises PropertyChanged only when they
        /// differ, so assigning the same company detail again does not notify bindings.
        /// </summary>
        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get
            {
                return _accountingCompanyDetail;
            }
            set
            {
                Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
            }
        }

        private AccountingCompanyPreviewWrapperViewModel _parameterValue;
        
        private RelayCommand _batchProcessingCommand;
        /// <summary>
        /// The command is built on first read and kept in its field, so every binding gets the same
        /// instance; it has no can-execute predicate and is therefore always enabled.
        /// </summary>
        public RelayCommand BatchProcessingCommand
        {
            get
            {
                return _batchProcessingCommand ?? (_batchProcessingCommand = new RelayCommand(OnBatchProcessing));
            }
        }

        private MenuItemGroup _periodFilter;
        /// <summary>
        /// Holds the group of period menu items; replacing the whole group notifies bindings, while
        /// changes inside the group rely on the group's own notifications.
        /// </summary>
        public MenuItemGroup PeriodFilter
        {
            get
            {
                return _periodFilter;
            }
            set
            {
                Set(() => PeriodFilter, ref _periodFilter, value);
            }
        }

        /// <summary>
        /// Starts as true, so searches filter on invoice date until this flag is switched off.
        /// </summary>
        private bool _isSearchByInvoiceDate = true;
        public bool IsSearchByInvoiceDate
        {
            get 
            { 
                return _isSearchByInvoiceDate; 
            }
            set
            {
                Set(() => IsSearchByInvoiceDate, ref _isSearchByInvoiceDate, value);
            }
        }


        private MenuItemGroup _invoicingActions;
        /// <summary>
        /// Bound group of invoicing action menu items; like the other group properties it only
        /// notifies when a different group instance is assigned.
        /// </summary>
        public MenuItemGroup InvoicingActions
        {
            get
            {
                return _invoicingActions;
            }
            set
            {
                Set(() => InvoicingActions, ref _invoicingActions, value);
            }
        }



        
        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        /// <summary>
        /// Context menu entries for the invoice list, replaced as a whole through Set.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }
            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        private SpecialisedObservableCollection<MenuItem> _actions;
        /// <summary>
        /// Built once from GetAllActions on first read and then reused; with no setter, no change
        /// notification is ever raised for it, so later changes only show if items are added to or
        /// removed from this same collection.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetAllActions()));
            }
        }

        /// <summary>
        /// Computed on every read. It returns null when there is no side details view, and a
        /// visible copy of its menu only while a search request exists whose status is neither
        /// Deleted nor DeletePending. Otherwise it disables the side menu and hides the side view.
        /// For example, a request with status Deleted yields null and a hidden side panel, and a
        /// null request takes the same branch.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> SideDetailShowHideMenu
        {
            get
            {
                if (SideDetailsView != null)
                {
                    if (_salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.Deleted && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.DeletePending)
                    {
                        // A new collection is created on each read, so bindings receive a fresh
                        // instance every time this property is evaluated.
                        SpecialisedObservableCollection<MenuItem> _sideDetailsMenu = new SpecialisedObservableCollection<MenuItem>();
                        _sideDetailsMenu.AddRange(SideDetailsView.ShowDetailsMenu);
                        // ToList gives a List so that ForEach can be used to mark each entry added
                        // above as visible.
                        _sideDetailsMenu.ToList().ForEach(x => x.IsVisible = true);
                        return _sideDetailsMenu;
                    }
                    else
                    {
                        // The side view is hidden only when its menu exists; if ShowDetailsMenu is
                        // null, nothing is disabled or hidden and null is still returned.
                        if (SideDetailsView.ShowDetailsMenu != null)
                        {
                            SideDetailsView.ShowDetailsMenu.ToList().ForEach(x => x.IsEnabled = false);
                            SideDetailsView.IsVisible = false;
                            // The expression resolves to the member name IsVisible, and the
                            // notification is raised by this view model, not by the side details
                            // view.
                            RaisePropertyChanged(() => SideDetailsView.IsVisible);
                        }
                        // Returning null leaves the bound show/hide menu without entries for
                        // deleted, delete-pending or missing searches.
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Defaults to the shared Vessels constant text until a specific vessel name is assigned.
        /// </summary>
        private string _vesselName = EvraTo.Framework.Common.Module.CommonModuleConstants.Vessels;
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        private VesselInvoiceCollectionViewModel _salesInvoiceList;
        /// <summary>
        /// Collection view model behind the invoice list; assigning a new instance notifies
        /// bindings.
        /// </summary>
        public VesselInvoiceCollectionViewModel SalesInvoiceList
        {
            get
            {
                return _salesInvoiceList;
            }
            set
            {
                Set(() => SalesInvoiceList, ref _salesInvoiceList, value);
            }
        }

        private bool _isDetailVisible;
        /// <summary>
        /// The setter stores the value and then copies it to the side details view each time it
        /// runs, even if Set saw no change.
        /// </summary>
        public bool IsDetailVisible
        {
            get
            {
                return _isDetailVisible;
            }

            set
            {
                Set(() => IsDetailVisible, ref _isDetailVisible, value);
                // When no side view exists yet, the value is only stored; assigning
                // SideDetailsView later does not apply it, so the order of these assignments
                // matters.
                if (_sideDetailsView != null)
                {
                    _sideDetailsView.IsVisible = IsDetailVisible;
                }
            }
        }

        private DateTime? _financialYearEndDate;
        /// <summary>
        /// Financial year end boundary, nullable so an unknown year end stays null rather than a
        /// default date.
        /// </summary>
        public DateTime? FinancialYearEndDate
        {
            get
            {
                return _financialYearEndDate;
            }
            set
            {
                Set(() => FinancialYearEndDate, ref _financialYearEndDate, value);
            }
        }

        private DateTime? _financialYearStartDate;
        /// <summary>
        /// Financial year start boundary, stored in _financialYearStartDate and notified under this
        /// property's own name.
        /// </summary>
        public DateTime? FinanicialYearStartDate
        {
            get
            {
                return _financialYearStartDate;
            }
            set
            {
                Set(() => FinanicialYearStartDate, ref _financialYearStartDate, value);
            }
        }

        private VesselInvoiceSideDetailsViewModel _sideDetailsView;
        /// <summary>
        /// Side panel view model; SideDetailShowHideMenu and the IsDetailVisible setter both read
        /// it and do nothing with it while it is null.
        /// </summary>
        public VesselInvoiceSideDetailsViewModel SideDetailsView
        {
            get
            {
                return _sideDetailsView;
            }
            set
            {
                Set(() => SideDetailsView, ref _sideDetailsView, value);
            }
        }

        private SalesInvoiceSearchRequestMainViewModel _salesInvoiceSearchRequest;
        /// <summary>
        /// The status on this request decides what SideDetailShowHideMenu and ShowReasonColumn
        /// return, but this setter notifies only SalesInvoiceSearchRequest itself, so bindings to
        /// those computed properties are not told to re-read by this assignment.
        /// </summary>
        public SalesInvoiceSearchRequestMainViewModel SalesInvoiceSearchRequest
        {
            get { return _salesInvoiceSearchRequest; }
            set
            {
                Set(() => SalesInvoiceSearchRequest, ref _salesInvoiceSearchRequest, value);
            }
        }

        /// <summary>
        /// True only when a request exists and its status is Rejected; a null request or a status
        /// such as Deleted gives false.
        /// </summary>
        public bool ShowReasonColumn
        {
            get
            {
                return _salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status == SalesInvoiceStatus.Rejected;
            }
        }

        private SalesInvoiceStatus _selectedInvoiceType;

        private List<TableAttribute> _attributeDefinitionsForInvoiceHeader;

        private SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        /// <summary>
        /// Wrappers for the optional extra list columns; AdditionalColumnCheckUnchecked runs
        /// SetSelectedColumnsNumber when one of them is toggled.
        /// </summary>
        public SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }
        private string ReportRequestId { get; set; }

        private string _coyIdShortName;

        private string _previousSelectedItemInvoiceId;


        private VesselQuickLinksViewModel _quickLinks;
        /// <summary>
        /// Quick link panel for the vessel, replaced as a whole through Set.
        /// </summary>
        public VesselQuickLinksViewModel QuickLinks
        {
            get { return _quickLinks; }
            set
            {
                Set(() => QuickLinks, ref _quickLinks, value);
            }
        }
        #region Commands
        private RelayCommand _searchCommand;
        /// <summary>
        /// Search runs only while CanSearch returns true; the command object is created once and
        /// cached like the others in this region.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _showAttachmentsCommand;
        /// <summary>
        /// ShowAttachments is gated by CanShowAttachments; the ShowAttachmentsVisible flag is a
        /// separate property and does not affect whether the command can run.
        /// </summary>
        public RelayCommand ShowAttachmentsCommand
        {
            get
            {
                return _showAttachmentsCommand ?? (_showAttachmentsCommand = new RelayCommand(ShowAttachments, CanShowAttachments));
            }
        }

        private RelayCommand<string> _setSearchCommand;
        /// <summary>
        /// The string given by the binding's command parameter is passed straight to SetSearch;
        /// there is no can-execute predicate.
        /// </summary>
        public RelayCommand<string> SetSearchCommand
        {
            get
            { return _setSearchCommand ?? (_setSearchCommand = new RelayCommand<string>(SetSearch)); }
        }

        private RelayCommand _editInvoiceCommand;
        /// <summary>
        /// Edit, delete, approval, issue and copy commands each pair an action with a matching
        /// can-execute predicate, which is what enables or disables the bound buttons.
        /// </summary>
        public RelayCommand EditInvoiceCommand
        {
            get
            {
                return _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(EditSelectedSalesInvoice, CanEditselectedSalesInvoice));
            }
        }

        private RelayCommand _deleteInvoiceCommand;
        /// <summary>
        /// DeleteInvoice can run only while CanDeleteInvoice allows it; DeleteInvoiceMenuVisible is
        /// a separate flag and only controls whether the entry is shown.
        /// </summary>
        public RelayCommand DeleteInvoiceCommand
        {
            get
            {
                return _deleteInvoiceCommand ?? (_deleteInvoiceCommand = new RelayCommand(DeleteInvoice, CanDeleteInvoice));
            }
        }

        private RelayCommand _requestApprovalCommand;
        /// <summary>
        /// RequestApproval runs through the same lazy creation and caching as the other invoice
        /// commands.
        /// </summary>
        public RelayCommand RequestApprovalCommand
        {
            get
            {
                return _requestApprovalCommand ?? (_requestApprovalCommand =
                new RelayCommand(RequestApproval, CanRequestApproval));
            }
        }

        private RelayCommand _approveCommand;
        /// <summary>
        /// Approve is gated by CanApprove; its visibility is held separately in ApproveMenuVisible.
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand =
                new RelayCommand(Approve, CanApprove));
            }
        }

        private RelayCommand _issueCommand;
        /// <summary>
        /// IssueInvoices is gated by CanIssue; its visibility is held separately in
        /// IssueMenuVisible.
        /// </summary>
        public RelayCommand IssueCommand
        {
            get
            {
                return _issueCommand ?? (_issueCommand = new RelayCommand(IssueInvoices, CanIssue));
            }
        }


        private RelayCommand _copyInvoiceCommand;
        /// <summary>
        /// CopySelectedSalesInvoice is gated by CanCopyselectedSalesInvoice.
        /// </summary>
        public RelayCommand CopyInvoiceCommand
        {
            get
            {
                return _copyInvoiceCommand ?? (_copyInvoiceCommand =
                new RelayCommand(CopySelectedSalesInvoice, CanCopyselectedSalesInvoice));
            }
        }

        private RelayCommand _disapproveInvoiceCommand;
        /// <summary>
        /// DisapproveInvoice is gated by CanDisapproveInvoice.
        /// </summary>
        public RelayCommand DisapproveInvoiceCommand
        {
            get
            {
                return _disapproveInvoiceCommand ?? (_disapproveInvoiceCommand = new RelayCommand(DisapproveInvoice, CanDisapproveInvoice));
            }
        }
        private RelayCommand _attachedToEmailCommand;
        /// <summary>
        /// The backing field is named _attachedToEmailCommand while the property is
        /// AttachToEmailCommand; both refer to the same cached command.
        /// </summary>
        public RelayCommand AttachToEmailCommand
        {
            get
            {
                return _attachedToEmailCommand ?? (_attachedToEmailCommand =
                new RelayCommand(AttachToEmail, CanAttachToEmail));
            }
        }

        private RelayCommand _previewInvoiceCommand;
        /// <summary>
        /// PreviewInvoiceDocument is gated by CanPreviewInvoiceDocument.
        /// </summary>
        public RelayCommand PreviewInvoiceCommand
        {
            get
            {
                return _previewInvoiceCommand ?? (_previewInvoiceCommand = new RelayCommand(PreviewInvoiceDocument,
                    CanPreviewInvoiceDocument));
            }
        }

        private RelayCommand _editDateCommand;
        /// <summary>
        /// EditDateAction is gated by CanEditDate.
        /// </summary>
        public RelayCommand EditDateCommand
        {
            get
            {
                return _editDateCommand ?? (_editDateCommand = new RelayCommand(EditDateAction,
                    CanEditDate));
            }
        }

        private RelayCommand _invoiceSummaryCommand;
        /// <summary>
        /// ShowInvoiceSummary is gated by CanShowInvoiceSummary.
        /// </summary>
        public RelayCommand InvoiceSummaryCommand
        {
            get
            {
                return _invoiceSummaryCommand ?? (_invoiceSummaryCommand = new RelayCommand(ShowInvoiceSummary,
                    CanShowInvoiceSummary));
            }
        }

        private RelayCommand _createMemoCommand;
        /// <summary>
        /// CreateMemo is gated by CanCreateMemo, separately from the permission check inside
        /// CreateMemoVisible.
        /// </summary>
        public RelayCommand CreateMemoCommand
        {
            get
            {
                return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo,
                    CanCreateMemo));
            }
        }

        private RelayCommand _enableCreateAPInvoiceCommand;
        /// <summary>
        /// EnableCreateAPInvoice is gated by CanEnableCreateAPInvoice.
        /// </summary>
        public RelayCommand EnableCreateAPInvoiceCommand
        {
            get
            {
                return _enableCreateAPInvoiceCommand ?? (_enableCreateAPInvoiceCommand = new RelayCommand(EnableCreateAPInvoice, CanEnableCreateAPInvoice));
            }
        }

        private RelayCommand<SalesInvoiceSearchDetailViewModel> _showDocumentListCommand;
        /// <summary>
        /// Takes the row view model passed as command parameter and hands it to ShowDocumentList;
        /// with no predicate the command is always enabled.
        /// </summary>
        public RelayCommand<SalesInvoiceSearchDetailViewModel> ShowDocumentListCommand
        {
            get
            {
                return _showDocumentListCommand ?? (_showDocumentListCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>(ShowDocumentList));
            }
        }

        private RelayCommand<SalesInvoiceSearchDetailViewModel> _showIssuedDocumentCommand;
        /// <summary>
        /// Like ShowDocumentListCommand, the row passed by the binding goes to ShowIssuedDocument,
        /// and there is no can-execute check.
        /// </summary>
        public RelayCommand<SalesInvoiceSearchDetailViewModel> ShowIssuedDocumentCommand
        {
            get
            {
                return _showIssuedDocumentCommand ?? (_showIssuedDocumentCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>(ShowIssuedDocument));
            }
        }

        private AccountingCompanyPreview baseParamater;
        /// <summary>
        /// Holds the accounting company preview and notifies bindings when a different preview is
        /// assigned.
        /// </summary>
        public AccountingCompanyPreview BaseParamater
        {
            get
            {
                return baseParamater;
            }
            set
            {
                Set(() => BaseParamater, ref baseParamater, value);
            }
        }
        #endregion

        
        private RelayCommand _additionalColumnCheckUnchecked;
        /// <summary>
        /// Runs SetSelectedColumnsNumber whenever an additional column is checked or unchecked; it
        /// has no predicate.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _onInvoiceDateSearchCommand;
        /// <summary>
        /// Runs OnInvoiceTypeSelection when invoice-date searching is chosen; always enabled.
        /// </summary>
        public RelayCommand OnInvoiceDateSearchCommand
        {
            get
            {
                return _onInvoiceDateSearchCommand ?? (_onInvoiceDateSearchCommand = new RelayCommand(OnInvoiceTypeSelection));
            }
        }

        private RelayCommand _onDueDateSearchCommand;
        /// <summary>
        /// Runs OnDueDateTypeSelection when due-date searching is chosen; always enabled.
        /// </summary>
        public RelayCommand OnDueDateSearchCommand
        {
            get
            {
                return _onDueDateSearchCommand ?? (_onDueDateSearchCommand = new RelayCommand(OnDueDateTypeSelection));
            }
        }

        private RelayCommand _createInvoiceCommand;
        /// <summary>
        /// The normal, credit and master create commands all share CanCreateInvoice, so they are
        /// enabled and disabled together.
        /// </summary>
        public RelayCommand CreateInvoiceCommand
        {
            get
            {
                return _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(this.CreateSalesInvoice,
                    CanCreateInvoice));
            }
        }

        private RelayCommand _createCreditInvoiceCommand;
        /// <summary>
        /// Credit invoice creation goes to CreateSalesCreditInvoice under the shared
        /// CanCreateInvoice predicate.
        /// </summary>
        public RelayCommand CreateCreditInvoiceCommand
        {
            get
            {
                return _createCreditInvoiceCommand ?? (_createCreditInvoiceCommand = new RelayCommand(CreateSalesCreditInvoice,
                    CanCreateInvoice));
            }
        }

        private RelayCommand _createMasterInvoiceCommand;
        /// <summary>
        /// Master invoice creation goes to CreateMasterSalesInvoice under the same shared
        /// predicate.
        /// </summary>
        public RelayCommand CreateMasterInvoiceCommand
        {
            get
            {
                return _createMasterInvoiceCommand ?? (_createMasterInvoiceCommand = new RelayCommand(CreateMasterSalesInvoice,
                    CanCreateInvoice));
            }
        }

        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// NavigateVessel has no can-execute predicate, so this command is always enabled.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }
        
        private RelayCommand _downloadDocumentsCommand;
        /// <summary>
        /// DownloadDocuments is gated by CanDownloadDocuments.
        /// </summary>
        public RelayCommand DownloadDocumentsCommand
        {
            get
            {
                return _downloadDocumentsCommand ?? (_downloadDocumentsCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments));
            }
        }

        private RelayCommand _reverseInvoiceCommand;
        /// <summary>
        /// The reverse-invoice command runs CreditReversal when CanCreditReversal allows;
        /// IsReverseInvoiceVisible separately controls whether it is shown.
        /// </summary>
        public RelayCommand ReverseInvoiceCommand
        {
            get
            {
                return _reverseInvoiceCommand ?? (_reverseInvoiceCommand = new RelayCommand(CreditReversal, CanCreditReversal));
            }
        }
        private RelayCommand<VGridView> _exportCommand;
        /// <summary>
        /// The grid control passed as command parameter is given to both
        /// ExportVesselSalesInvoiceList and CanExport.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportVesselSalesInvoiceList, CanExport));
            }
        }

        private CultureInfo _cultureToRestore = null;
        /// <summary>
        /// The menu visibility flags below all start false, whether set explicitly or by the bool
        /// default, and each setter notifies bindings through Set.
        /// </summary>
        private bool _editInvoiceMenuVisible = false;
        public bool EditInvoiceMenuVisible
        {
            get { return _editInvoiceMenuVisible; }
            set
            {
                Set(() => EditInvoiceMenuVisible, ref _editInvoiceMenuVisible, value);
            }
        }
        private bool _deleteInvoiceMenuVisible = false;
        /// <summary>
        /// Shows or hides the delete entry.
        /// </summary>
        public bool DeleteInvoiceMenuVisible
        {
            get { return _deleteInvoiceMenuVisible; }
            set
            {
                Set(() => DeleteInvoiceMenuVisible, ref _deleteInvoiceMenuVisible, value);
            }
        }
        private bool _requestApprovalMenuVisible = false;
        /// <summary>
        /// Shows or hides the request-approval entry.
        /// </summary>
        public bool RequestApprovalMenuVisible
        {
            get { return _requestApprovalMenuVisible; }
            set
            {
                Set(() => RequestApprovalMenuVisible, ref _requestApprovalMenuVisible, value);
            }
        }
        private bool _approveMenuVisible = false;
        /// <summary>
        /// Shows or hides the approve entry.
        /// </summary>
        public bool ApproveMenuVisible
        {
            get { return _approveMenuVisible; }
            set
            {
                Set(() => ApproveMenuVisible, ref _approveMenuVisible, value);
            }
        }
        private bool _issueMenuVisible = false;
        /// <summary>
        /// Shows or hides the issue entry.
        /// </summary>
        public bool IssueMenuVisible
        {
            get { return _issueMenuVisible; }
            set
            {
                Set(() => IssueMenuVisible, ref _issueMenuVisible, value);
            }
        }
        private bool _disapproveMenuVisible = false;
        /// <summary>
        /// Shows or hides the disapprove entry.
        /// </summary>
        public bool DisapproveMenuVisible
        {
            get { return _disapproveMenuVisible; }
            set { Set(() => DisapproveMenuVisible, ref _disapproveMenuVisible, value); }
        }
        private bool _copyInvoiceMenuVisible;
        /// <summary>
        /// Shows or hides the copy entry.
        /// </summary>
        public bool CopyInvoiceMenuVisible
        {
            get { return _copyInvoiceMenuVisible; }
            set
            {
                Set(() => CopyInvoiceMenuVisible, ref _copyInvoiceMenuVisible, value);
            }
        }
        private bool _attachToEmailMenuVisible = false;
        /// <summary>
        /// Shows or hides the attach-to-email entry.
        /// </summary>
        public bool AttachToEmailMenuVisible
        {
            get { return _attachToEmailMenuVisible; }
            set
            {
                Set(() => AttachToEmailMenuVisible, ref _attachToEmailMenuVisible, value);
            }
        }
        private bool _printInvoiceMenuVisible;
        /// <summary>
        /// Shows or hides the print entry.
        /// </summary>
        public bool PrintInvoiceMenuVisible
        {
            get { return _printInvoiceMenuVisible; }
            set
            {
                Set(() => PrintInvoiceMenuVisible, ref _printInvoiceMenuVisible, value);
            }
        }
        private bool _editDateMenuVisible;
        /// <summary>
        /// Shows or hides the edit-date entry.
        /// </summary>
        public bool EditDateMenuVisible
        {
            get { return _editDateMenuVisible; }
            set
            {
                Set(() => EditDateMenuVisible, ref _editDateMenuVisible, value);
            }
        }
        
        private bool _enableCreateAPInvoicesMenuVisible;
        /// <summary>
        /// Shows or hides the enable-AP-invoice entry.
        /// </summary>
        public bool EnableCreateAPInvoicesMenuVisible
        {
            get { return _enableCreateAPInvoicesMenuVisible; }
            set
            {
                Set(() => EnableCreateAPInvoicesMenuVisible, ref _enableCreateAPInvoicesMenuVisible, value);
            }
        }

        private bool _viewMenuVisible;        
        /// <summary>
        /// Shows or hides the view entry.
        /// </summary>
        public bool ViewMenuVisible
        {
            get { return _viewMenuVisible; }
            set
            {
                Set(() => ViewMenuVisible, ref _viewMenuVisible, value);
            }
        }

        private bool _showAttachmentsVisible;
        /// <summary>
        /// Shows or hides the attachments entry.
        /// </summary>
        public bool ShowAttachmentsVisible
        {
            get { return _showAttachmentsVisible; }
            set
            {
                Set(() => ShowAttachmentsVisible, ref _showAttachmentsVisible, value);
            }
        }

        private bool _createMemoVisible = false;
        /// <summary>
        /// Visible only when the stored flag is true and the module service reports permission for
        /// this module's security key. The service is queried on every read, and with the flag
        /// false the &amp;&amp; skips that call. A change in permission alone raises no
        /// notification; only setting the flag does.
        /// </summary>
        public bool CreateMemoVisible
        {
            get { return _createMemoVisible && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "2168CAC1-CFF8-44A1-A4FD-010E7A32530D").Permission; }
            set
            {
                Set(() => CreateMemoVisible, ref _createMemoVisible, value);
            }
        }

        private bool _isReverseInvoiceVisible = false;
        /// <summary>
        /// Visibility of the reverse-invoice entry, starting hidden until set to true.
        /// </summary>
        public bool IsReverseInvoiceVisible
        {
            get { return _isReverseInvoiceVisible; }
            set
            {
                Set(() => IsReverseInvoiceVisible, ref _isReverseInvoiceVisible, value);
            }
        }


    }
}
