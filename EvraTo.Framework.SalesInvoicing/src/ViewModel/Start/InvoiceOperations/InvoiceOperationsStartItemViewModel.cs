/*
 * Holds the state and user actions of an invoice list screen. The state is the invoice list, the
 * search request, a side details panel and several menu collections, each exposed as a property
 * that raises change notifications. Actions are RelayCommand properties created on first read, and
 * each one wires a handler method of this partial class to an optional can-execute method. Some
 * getters are computed from the search request's Status, and SideDetailShowHideMenu also changes
 * the side panel whenever it is read. Static attached-property accessors store a VGridView in a
 * static field shared by every instance, and a set of boolean flags controls which context menu
 * entries are visible.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Services;
using EvraTo.Framework.Resource.Services.Dialog;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        #region Private Members

        private bool _isMasterSelected = false;

        private MenuItemGroup _periodFilter;
        private MenuItemGroup _invoicingActions;
        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        private bool _showAttachmentsVisible = false;
        private SalesInvoiceCollectionViewModel _salesInvoiceList;
        private InvoiceSideDetailsViewModel _sideDetailsView;
        /// <summary>
        /// SideDetailShowHideMenu and ShowReasonColumn read _salesInvoiceSearchRequest directly
        /// instead of going through the SalesInvoiceSearchRequest property.
        /// </summary>
        private EntitySalesInvoiceSearchRequestMainViewModel _salesInvoiceSearchRequest;
        private SalesInvoiceStatus _selectedInvoiceType;
        private List<TableAttribute> _attributeDefinitionsForInvoiceHeader;
        private SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        /// <summary>
        /// _rateSchdeuler and _adminTools stay null until RateSchdeuler or AdminTools is first
        /// read. That read fills them once, and later reads reuse them.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _rateSchdeuler;
        private SpecialisedObservableCollection<MenuItem> _adminTools;
        private string _coyIdShortName;
        private string _invoiceIdToBeSelected;
        private bool _showAttachments = false;
        private int _usersMaxLimitForAuthInvoice;
        private int _usersMaxLimitForAuthCreditNote;
        string _attachToEmailCompanyIds;
        int _awaitingApprovalCount;
        /// <summary>
        /// Each RelayCommand field below backs one command property and stays null until that
        /// property is first read. From then on the same instance is returned, so every binding
        /// works with one command object.
        /// </summary>
        RelayCommand _clearFilterCommand;
        RelayCommand _searchCommand;
        RelayCommand _showAttachmentsCommand;
        RelayCommand _editInvoiceCommand;
        RelayCommand _scheduleInvoiceCommand;
        RelayCommand _deleteInvoiceCommand;
        RelayCommand _requestApprovalCommand;
        RelayCommand _approveCommand;
        RelayCommand _issueCommand;
        RelayCommand _copyInvoiceCommand;
        RelayCommand _disapproveInvoiceCommand;
        RelayCommand _attachedToEmailCommand;
        RelayCommand _downloadInvoiceDocumentCommand;
        /// <summary>
        /// Generic commands receive the binding's CommandParameter. Here it is a string, and in the
        /// SalesInvoiceSearchDetailViewModel commands it is a row view model.
        /// </summary>
        RelayCommand<string> _downloadInvoiceDocumentIconCommand;
        RelayCommand _previewInvoiceCommand;
        RelayCommand _previewDocumentCommand;
        RelayCommand _invoiceSummaryCommand;
        RelayCommand<SalesInvoiceSearchDetailViewModel> _invoiceSummaryByVoucherCommand;
        RelayCommand _createMemoCommand;
        RelayCommand _enableCreateAPInvoiceCommand;

        RelayCommand<SalesInvoiceSearchDetailViewModel> _showDocumentListCommand;
        RelayCommand<SalesInvoiceSearchDetailViewModel> _showIssuedDocumentCommand;
        RelayCommand _exportInvoicesCommand;
        RelayCommand _reverseAndCreditNoteCommand;
        RelayCommand _additionalColumnCheckUnchecked;
        RelayCommand _onInvoiceDateSearchCommand;
        RelayCommand _onDueDateSearchCommand;
        RelayCommand _rateSchdeulerCommand;
        RelayCommand _adminToolsCommand;
        RelayCommand _downloadDocumentsCommand;
        RelayCommand _regenerateDocCommand;
        RelayCommand _batchProcessingCommand;
        RelayCommand _generateBillingItemsCommand;
        RelayCommand _downloadImportTemplateCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// The settable properties use MvvmLight's Set. It stores the value and raises
        /// PropertyChanged only when the new value differs from the stored one, so assigning an
        /// equal value raises nothing.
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

        public bool ShowAttachmentsVisible
        {
            get
            {
                return _showAttachmentsVisible;
            }
            set
            {
                Set(() => ShowAttachmentsVisible, ref _showAttachmentsVisible, value);
            }
        }
        /// <summary>
        /// This value is computed on every read and never stored. If a search request exists and
        /// its Status is neither Accounted nor Disapproved, it returns a new collection built from
        /// SideDetailsView.ShowDetailsMenu with every entry marked visible. Otherwise it disables
        /// each entry, hides the side panel and returns null. A null search request takes the
        /// second path, just as Accounted and Disapproved do. Because the getter changes state,
        /// every binding refresh repeats these side effects.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> SideDetailShowHideMenu
        {
            get
            {
                // With no side panel there is nothing to show or disable, so the result is null
                // and no menu is touched.
                if (SideDetailsView != null)
                {
                    if (_salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.Accounted && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.Disapproved)
                    {
                        // A fresh collection is built on each read, so a re-queried binding
                        // receives a new instance every time.
                        var menuItems = new SpecialisedObservableCollection<MenuItem>(SideDetailsView.ShowDetailsMenu);
                        menuItems.ToList().ForEach(x => x.IsVisible = true);
                        return menuItems;
                    }
                    else
                    {
                        // A null ShowDetailsMenu skips the disabling and hiding steps but still
                        // returns null.
                        if (SideDetailsView.ShowDetailsMenu != null)
                        {
                            // ToList takes a snapshot of the entries so ForEach can run over them.
                            // Entries are disabled, not removed.
                            SideDetailsView.ShowDetailsMenu.ToList().ForEach(x => x.IsEnabled = false);

                            SideDetailsView.IsVisible = false;

                            // The notification name is taken from the expression's last member,
                            // IsVisible, and this view model raises it.
                            RaisePropertyChanged(() => SideDetailsView.IsVisible);
                        }
                        return null;
                    }
                }
                return null;
            }
        }

        public SalesInvoiceCollectionViewModel SalesInvoiceList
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

        public InvoiceSideDetailsViewModel SideDetailsView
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

        /// <summary>
        /// This setter notifies only SalesInvoiceSearchRequest. SideDetailShowHideMenu and
        /// ShowReasonColumn depend on the request's Status, but this setter raises nothing for
        /// them.
        /// </summary>
        public EntitySalesInvoiceSearchRequestMainViewModel SalesInvoiceSearchRequest
        {
            get
            {
                return _salesInvoiceSearchRequest;
            }
            set
            {
                Set(() => SalesInvoiceSearchRequest, ref _salesInvoiceSearchRequest, value);
            }
        }

        /// <summary>
        /// True only when the request is non-null and its Status is Confirmed. For example,
        /// Accounted gives false and a null request gives false. The property has no backing field
        /// and no notification of its own.
        /// </summary>
        public bool ShowReasonColumn
        {
            get
            {
                return _salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status == SalesInvoiceStatus.Confirmed;
            }
        }

        public SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        /// <summary>
        /// Built from GetRateSchdeulerAction on the first read and then cached. There is no setter,
        /// so any later change must edit the returned collection.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> RateSchdeuler
        {
            get
            {
                return _rateSchdeuler ?? (_rateSchdeuler = new SpecialisedObservableCollection<MenuItem>(GetRateSchdeulerAction()));
            }

        }
        /// <summary>
        /// Built once from GetAdminToolsAction on the first read, the same way as RateSchdeuler.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> AdminTools
        {
            get
            {
                return _adminTools ?? (_adminTools = new SpecialisedObservableCollection<MenuItem>(GetAdminToolsAction()));
            }
        }
        /// <summary>
        /// This private auto-property raises no change notification, so a binding to it would never
        /// see updates.
        /// </summary>
        private string ReportRequestId { get; set; }

        /// <summary>
        /// The accessors are expression-bodied but follow the same Set rule, so assigning an
        /// unchanged count raises nothing.
        /// </summary>
        public int AwaitingApprovalCount
        {
            get => _awaitingApprovalCount;
            set => Set(() => AwaitingApprovalCount, ref _awaitingApprovalCount, value);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// SetDataGrid and GetDataGrid form the static Get/Set accessor pair WPF expects for an
        /// attached property, stored under VGridViewProperty. A null element throws when SetValue
        /// or GetValue is called on it.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            // This is a hard cast, so a stored value of any other type throws
            // InvalidCastException.
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Stores obj, the element whose property changed, into the static _dataGrid and ignores
        /// args.NewValue. Because the field is static, the most recent call wins for every
        /// instance. An element that is not a VGridView sets the field to null.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            _dataGrid = obj as VGridView;
        }

        #endregion

        #region Command Handlers

        /// <summary>
        /// Clear Filter Command.
        /// </summary>
        public RelayCommand ClearFilterCommand
        {
            get
            {
                // ClearFilters can run only while CanClearFilters returns true, so a bound control
                // is disabled whenever that method returns false.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand(ClearFilters, CanClearFilters));
            }
        }

        /// <summary>
        /// Search Command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // This command is created without a can-execute method, so RelayCommand always
                // reports it as executable.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        public RelayCommand ShowAttachmentsCommand
        {
            get
            {
                return _showAttachmentsCommand ?? (_showAttachmentsCommand = new RelayCommand(ShowAttachments, CanShowAttachments));
            }
        }

        public RelayCommand EditInvoiceCommand
        {
            get
            {
                return _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(EditselectedSalesInvoice, CanEditselectedSalesInvoice));
            }
        }


        public RelayCommand ScheduleInvoiceCommand
        {
            get
            {
                return _scheduleInvoiceCommand ?? (_scheduleInvoiceCommand = new RelayCommand(ScheduleInvoice, CanScheduleInvoice));
            }
        }



        public RelayCommand DeleteInvoiceCommand
        {
            get
            {
                return _deleteInvoiceCommand ?? (_deleteInvoiceCommand = new RelayCommand(DeleteInvoice, CanDeleteInvoice));
            }
        }

        public RelayCommand RequestApprovalCommand
        {
            get
            {
                return _requestApprovalCommand ?? (_requestApprovalCommand = new RelayCommand(RequestApproval, CanRequestApproval));
            }
        }

        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
            }
        }

        public RelayCommand IssueCommand
        {
            get
            {

                return _issueCommand ?? (_issueCommand = new RelayCommand(Issue, CanIssue));
            }
        }

        public RelayCommand CopyInvoiceCommand
        {
            get
            {
                return _copyInvoiceCommand ?? (_copyInvoiceCommand = new RelayCommand(CopySelectedSalesInvoice, CanCopyselectedSalesInvoice));
            }
        }

        public RelayCommand DisapproveInvoiceCommand
        {
            get
            {
                return _disapproveInvoiceCommand ?? (_disapproveInvoiceCommand = new RelayCommand(DisapproveInvoice, CanDisapproveInvoice));
            }
        }

        public RelayCommand AttachToEmailCommand
        {
            get
            {
                return _attachedToEmailCommand ?? (_attachedToEmailCommand = new RelayCommand(AttachToEmail, CanAttachToEmail));
            }
        }

        public RelayCommand DownloadInvoiceDocumentCommand
        {
            get
            {
                // Here DownloadInvoiceDocument means this class's method, not the aliased contract
                // type, because members are looked up before aliases.
                return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand(DownloadInvoiceDocument, CanDownloadInvoiceDocument));
            }
        }

        public RelayCommand<string> DownloadInvoiceDocumentIconCommand
        {
            get
            {
                // The CommandParameter string is passed to DownloadInvoiceIconDocument. With no
                // can-execute method the command is always enabled, so the handler receives
                // whatever the binding supplies, including null.
                return _downloadInvoiceDocumentIconCommand ?? (_downloadInvoiceDocumentIconCommand = new RelayCommand<string>(DownloadInvoiceIconDocument));
            }
        }

        public RelayCommand PreviewInvoiceCommand
        {
            get
            {
                return _previewInvoiceCommand ?? (_previewInvoiceCommand = new RelayCommand(PreviewInvoiceDocument, CanPreviewInvoiceDocument));
            }
        }
        /// <summary>
        /// Preview Document
        /// </summary>
        public RelayCommand PreviewDocumentCommand
        {
            get
            {
                // This command shares CanPreviewInvoiceDocument with PreviewInvoiceCommand. Both
                // previews are therefore enabled and disabled together, even though they run
                // different handlers.
                return _previewDocumentCommand ?? (_previewDocumentCommand = new RelayCommand(PreviewDocumentDocument, CanPreviewInvoiceDocument));
            }
        }

        public RelayCommand InvoiceSummaryCommand
        {
            get
            {
                return _invoiceSummaryCommand ?? (_invoiceSummaryCommand = new RelayCommand(ShowInvoiceSummary, CanShowInvoiceSummary));
            }
        }

        public RelayCommand<SalesInvoiceSearchDetailViewModel> InvoiceSummaryByVoucherCommand
        {
            get
            {
                // The row view model arrives as the CommandParameter, so
                // ShowInvoiceSummaryByVoucher works on the row that was passed in. There is no
                // can-execute method, so the command is always enabled.
                return _invoiceSummaryByVoucherCommand ?? (_invoiceSummaryByVoucherCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>(ShowInvoiceSummaryByVoucher));
            }
        }
        public RelayCommand CreateMemoCommand
        {
            get
            {
                return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo, CanCreateMemo));
            }
        }

        public RelayCommand EnableCreateAPInvoiceCommand
        {
            get
            {
                return _enableCreateAPInvoiceCommand ?? (_enableCreateAPInvoiceCommand = new RelayCommand(EnableCreateAPInvoice, CanEnableCreateAPInvoice));
            }
        }

            public RelayCommand<SalesInvoiceSearchDetailViewModel> ShowDocumentListCommand
        {
            get
            {
                // ShowDocumentList and ShowIssuedDocument each take the row view model passed by
                // the binding. Neither has a can-execute method, so the handlers must accept
                // whatever parameter they are given.
                return _showDocumentListCommand ?? (_showDocumentListCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>(ShowDocumentList));
            }
        }

        public RelayCommand<SalesInvoiceSearchDetailViewModel> ShowIssuedDocumentCommand
        {
            get
            {
                return _showIssuedDocumentCommand ?? (_showIssuedDocumentCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>(ShowIssuedDocument));
            }
        }

        public RelayCommand ExportInvoicesCommand
        {
            get
            {
                // Export has no can-execute method and is always enabled, whatever the list or
                // selection holds.
                return _exportInvoicesCommand ?? (_exportInvoicesCommand = new RelayCommand(ExportSalesInvoice));
            }
        }

        public RelayCommand ReverseAndCreditNoteCommand
        {
            get
            {
                return _reverseAndCreditNoteCommand ?? (_reverseAndCreditNoteCommand = new RelayCommand(CreateReverseAndCreditNote, CanCreateReverseAndCreditNote));
            }
        }

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Despite its name, this property is a command. It runs SetSelectedColumnsNumber
                // and has no can-execute method.
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }

        }

        public RelayCommand OnInvoiceDateSearchCommand
        {
            get
            {
                // This command runs OnInvoiceTypeSelection, and OnDueDateSearchCommand below runs
                // OnDueDateTypeSelection. Go by these handler names when changing behaviour, not
                // by the command names.
                return _onInvoiceDateSearchCommand ?? (_onInvoiceDateSearchCommand = new RelayCommand(OnInvoiceTypeSelection));
            }
        }

        public RelayCommand OnDueDateSearchCommand
        {
            get
            {
                return _onDueDateSearchCommand ?? (_onDueDateSearchCommand = new RelayCommand(OnDueDateTypeSelection));
            }
        }

        public RelayCommand RateSchdeulerCommand
        {
            get
            {
                // The rate scheduler and admin tools commands have no can-execute method, so they
                // stay enabled in every state.
                return _rateSchdeulerCommand ?? (_rateSchdeulerCommand = new RelayCommand(GoTORateScheduler));
            }
        }

        public RelayCommand AdminToolsCommand
        {
            get
            {
                return _adminToolsCommand ?? (_adminToolsCommand = new RelayCommand(GoToAdminTools));
            }
        }

        public RelayCommand DownloadDocumentsCommand
        {
            get
            {

                // The download and regenerate commands have can-execute methods. Batch processing,
                // billing generation and template download do not, so those three are always
                // enabled.
                return _downloadDocumentsCommand ?? (_downloadDocumentsCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments));
            }
        }

        public RelayCommand RegenerateDocCommand
        {
            get
            {

                return _regenerateDocCommand ?? (_regenerateDocCommand = new RelayCommand(RegenerateDocuments, CanRegenerateDocuments));
            }
        }

        public RelayCommand BatchProcessingCommand
        {
            get
            {

                return _batchProcessingCommand ?? (_batchProcessingCommand = new RelayCommand(OnBatchProcessing));
            }
        }

        public RelayCommand GenerateBillingItemsCommand
        {
            get
            {

                return _generateBillingItemsCommand ?? (_generateBillingItemsCommand = new RelayCommand(OnGenerateBilling));
            }
        }

        public RelayCommand DownloadImportTemplateCommand
        {

            get
            {
                return _downloadImportTemplateCommand ?? (_downloadImportTemplateCommand = new RelayCommand(DownloadImportTemplate));
            }
        }
        #region Contextual Menu

        /// <summary>
        /// Each flag controls the visibility of one context menu entry. Every flag starts false, so
        /// each entry stays hidden until its flag is set.
        /// </summary>
        private bool _editInvoiceMenuVisible;
        private bool _deleteInvoiceMenuVisible;
        private bool _requestApprovalMenuVisible;
        private bool _approveMenuVisible;
        private bool _issueMenuVisible;
        private bool _disapproveMenuVisible;
        private bool _copyInvoiceMenuVisible;
        private bool _scheduleInvoiceMenuVisible;
        private bool _attachToEmailMenuVisible;
        private bool _printInvoiceMenuVisible;
        private bool _enableCreateAPInvoicesMenuVisible;
        private bool _viewMenuVisible;
        private bool _createMemoVisible;
        private bool _reverseAndCreditNoteMenuVisible;
        private bool _regenerateDocVisible;

        /// <summary>
        /// All flag properties below follow the same Set rule: writing the current value raises
        /// nothing, and the view updates only on a real change. A flag only shows or hides its
        /// entry. Whether the matching command can run is still decided by that command's own
        /// can-execute method, where it has one.
        /// </summary>
        public bool EditInvoiceMenuVisible
        {
            get { return _editInvoiceMenuVisible; }
            set
            {
                Set(() => EditInvoiceMenuVisible, ref _editInvoiceMenuVisible, value);
            }
        }


        public bool DeleteInvoiceMenuVisible
        {
            get { return _deleteInvoiceMenuVisible; }
            set
            {
                Set(() => DeleteInvoiceMenuVisible, ref _deleteInvoiceMenuVisible, value);
            }
        }

        public bool RequestApprovalMenuVisible
        {
            get { return _requestApprovalMenuVisible; }
            set
            {
                Set(() => RequestApprovalMenuVisible, ref _requestApprovalMenuVisible, value);
            }
        }

        public bool ApproveMenuVisible
        {
            get { return _approveMenuVisible; }
            set
            {
                Set(() => ApproveMenuVisible, ref _approveMenuVisible, value);
            }
        }

        public bool IssueMenuVisible
        {
            get { return _issueMenuVisible; }
            set
            {
                Set(() => IssueMenuVisible, ref _issueMenuVisible, value);
            }
        }

        public bool DisapproveMenuVisible
        {
            get { return _disapproveMenuVisible; }
            set
            {
                Set(() => DisapproveMenuVisible, ref _disapproveMenuVisible, value);
            }
        }

        public bool CopyInvoiceMenuVisible
        {
            get { return _copyInvoiceMenuVisible; }
            set
            {
                Set(() => CopyInvoiceMenuVisible, ref _copyInvoiceMenuVisible, value);
            }
        }

        public bool ScheduleInvoiceMenuVisible
        {
            get { return _scheduleInvoiceMenuVisible; }
            set
            {
                Set(() => ScheduleInvoiceMenuVisible, ref _scheduleInvoiceMenuVisible, value);
            }
        }

        public bool AttachToEmailMenuVisible
        {
            get { return _attachToEmailMenuVisible; }
            set
            {
                Set(() => AttachToEmailMenuVisible, ref _attachToEmailMenuVisible, value);
            }
        }

        public bool PrintInvoiceMenuVisible
        {
            get { return _printInvoiceMenuVisible; }
            set
            {
                Set(() => PrintInvoiceMenuVisible, ref _printInvoiceMenuVisible, value);
            }
        }

        public bool EnableCreateAPInvoicesMenuVisible
        {
            get { return _enableCreateAPInvoicesMenuVisible; }
            set
            {
                Set(() => EnableCreateAPInvoicesMenuVisible, ref _enableCreateAPInvoicesMenuVisible, value);
            }
        }

        public bool ViewMenuVisible
        {
            get { return _viewMenuVisible; }
            set
            {
                Set(() => ViewMenuVisible, ref _viewMenuVisible, value);
            }
        }

        public bool CreateMemoVisible
        {
            get { return _createMemoVisible; }
            set
            {
                Set(() => CreateMemoVisible, ref _createMemoVisible, value);
            }
        }

        public bool ReverseAndCreditNoteMenuVisible
        {
            get { return _reverseAndCreditNoteMenuVisible; }
            set
            {
                Set(() => ReverseAndCreditNoteMenuVisible, ref _reverseAndCreditNoteMenuVisible, value);
            }
        }

        /// <summary>
        /// RegenerateDocVisible and CreateMemoVisible lack the Menu suffix the other flags carry.
        /// Bindings must use the exact names.
        /// </summary>
        public bool RegenerateDocVisible
        {
            get { return _regenerateDocVisible; }
            set
            {
                Set(() => RegenerateDocVisible, ref _regenerateDocVisible, value);
            }
        }
        #endregion
        #endregion
    }
}
