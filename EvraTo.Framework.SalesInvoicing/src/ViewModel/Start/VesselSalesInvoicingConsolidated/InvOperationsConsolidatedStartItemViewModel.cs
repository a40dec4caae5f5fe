/*
 * Runs the consolidated vessel sales invoice list for one accounting company. It keeps a status
 * filter and a From/To invoice-date window, searches through a collection view model, and offers
 * create, edit, delete, approval, issue, reject, copy, reversal, memo, print, email, download,
 * export and regenerate actions on the selected rows. Refresh takes the company preview, loads
 * attribute definitions and company details, builds a new SalesInvoiceList and calls Search.
 * Search fetches the awaiting-approval count, rebuilds the status toggles, copies the dates onto
 * the request, reloads the list, and then rebuilds the context menu, whose visible items depend on
 * the status and on permission flags. Selection changes feed the side details panel through the
 * messenger and re-query the commands' can-execute rules, while saves, issues and queue
 * notifications arrive through messenger registrations and a notification event that Cleanup
 * removes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated
{
    /// <summary>
    /// The ItemViewModel to manage filter sales invoice and displaying the same in a list
    /// </summary>
    public class InvOperationsConsolidatedStartItemViewModel : DetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region variables
        /// <summary>
        /// The _report request identifier
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// The _previous selected item invoice identifier
        /// </summary>
        private string _previousSelectedItemInvoiceId;

        /// <summary>
        /// List of table attributes for invoice
        /// </summary>
        private List<TableAttribute> _attributeList;
        #endregion

        #region properties

        /// <summary>
        /// The _actions
        /// </summary>
        private List<MenuItem> _actions;

        /// <summary>
        /// Get the ListView actions
        /// </summary>
        public List<MenuItem> Actions => _actions ?? GetAllActions();

        /// <summary>
        /// The _invoicing actions
        /// </summary>
        private MenuItemGroup _invoicingActions;

        /// <summary>
        /// Internal Vessel Invoice Actions
        /// </summary>
        public MenuItemGroup InvoicingActions
        {
            get
            {
                return this._invoicingActions;
            }
            set
            {
                // GetStatusActions assigns a new group here on every search instead of editing the
                // old one in place, so Set raises PropertyChanged and any menu bound to
                // InvoicingActions picks up the rebuilt toggles.
                Set(() => this.InvoicingActions, ref this._invoicingActions, value);
            }
        }

        /// <summary>
        /// The _sales invoice search request
        /// </summary>
        private SalesInvoiceRequestViewModel _salesInvoiceSearchRequest;

        /// <summary>
        /// Current search criteria
        /// </summary>
        public SalesInvoiceRequestViewModel SalesInvoiceSearchRequest
        {
            get { return _salesInvoiceSearchRequest; }
            set { Set(() => SalesInvoiceSearchRequest, ref _salesInvoiceSearchRequest, value); }
        }

        /// <summary>
        /// The _sales invoice list
        /// </summary>
        private ConsolidatedInvoiceCollectionViewModel _salesInvoiceList;

        /// <summary>
        /// Gets or sets list of invoices.
        /// </summary>
        public ConsolidatedInvoiceCollectionViewModel SalesInvoiceList
        {
            get
            {
                return _salesInvoiceList;
            }
            set
            {
                // Refresh assigns a new collection for each company it loads; ResetInvoiceDetails
                // cleans up and nulls the previous one first, so at most one list is wired to this
                // view model's selection and refresh callbacks at a time.
                Set(() => SalesInvoiceList, ref _salesInvoiceList, value);
            }
        }

        /// <summary>
        /// The _from date
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Gets or sets the search criteria From date
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // The setter runs two checks in order: From must not be after To, then the
                // inclusive span must not exceed 365 days. When both pass, the value is stored and
                // a search starts at once, so each accepted change to From reloads the list and
                // the awaiting-approval count.
                if (ValidateFromDateLessThanToDate(value, _toDate, true))
                {
                    // Example: with To fixed, a new From that lies 400 days earlier fails this
                    // check, so the value is not stored here and goes to the confirmation below
                    // instead.
                    if (ValidateDateRangeRestriction(value, _toDate))
                    {
                        Set(() => FromDate, ref _fromDate, value);
                        Search();
                    }
                    else
                    {
                        // The dialog result arrives later in the callback, so until the user
                        // answers, the property still holds its old value and no search has run.
                        VMService.DialogService.Confirm("Invoices can be searched within range of one year. Changing 'From date' will affect 'To date'. Are you sure you want to continue?", (result) =>
                        {
                            if (result != null && result.Value)
                            {
                                // On Yes, To becomes one year after the new From, less one day: a
                                // From on the first of some month gives a To on the last day of
                                // the month before, a year later. The backing field is written
                                // directly so the To setter's checks and its own search do not
                                // run, and PropertyChanged is raised by hand.
                                _toDate = value.Value.AddYears(1).AddDays(-1);
                                this.RaisePropertyChanged(() => ToDate);
                            }
                            else
                            {
                                // On No, value is set back to the stored From; Set then finds no
                                // change and raises nothing, but the search below still runs.
                                value = _fromDate;
                            }
                            Set(() => FromDate, ref _fromDate, value);
                            Search();
                        });
                    }
                }
                else
                {
                    // When From is after To, the check has already shown its error alert; From is
                    // snapped to To so the window becomes a single day, and no search is made for
                    // this change.
                    this._fromDate = _toDate;
                    this.RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// The _to date
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// Gets or sets the search criteria To date
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // Mirrors the FromDate setter with the roles swapped: the same two checks in the
                // same order, a confirmation when the span is too long, and snapping when the
                // order is wrong.
                if (ValidateFromDateLessThanToDate(this._fromDate, value, false))
                {
                    if (ValidateDateRangeRestriction(_fromDate, value))
                    {
                        Set(() => ToDate, ref _toDate, value);
                        Search();
                    }
                    else
                    {
                        VMService.DialogService.Confirm("Invoices can be searched within range of one year. Changing 'To date' will affect 'From date'. Are you sure you want to continue?", (result) =>
                        {
                            if (result != null && result.Value)
                            {
                                // On Yes, From becomes one year before the new To, plus one day,
                                // keeping the inclusive span at a year; a To on the last day of a
                                // month gives a From on the first day of the following month a
                                // year earlier. The field is written directly so the From setter's
                                // checks and search are skipped.
                                _fromDate = value.Value.AddYears(-1).AddDays(1);
                                this.RaisePropertyChanged(() => FromDate);
                            }
                            else
                            {
                                // On No, the stored To is kept; Set sees no change, yet a search
                                // still runs afterwards.
                                value = _toDate;
                            }
                            Set(() => ToDate, ref _toDate, value);
                            Search();
                        });
                    }
                }
                else
                {
                    // A To earlier than From is replaced by From, giving a single-day window; the
                    // error alert was already shown by the check and no search runs.
                    _toDate = _fromDate;
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show reason column].
        /// </summary>
        public bool ShowReasonColumn => this._salesInvoiceSearchRequest != null && this._salesInvoiceSearchRequest.Status == SalesInvoiceStatus.Rejected;

        #region context menu

        /// <summary>
        /// The _context menu
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _contextMenu;

        /// <summary>
        /// Gets or sets the context menu.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        #region sidedetails
        /// <summary>
        /// The _side details view
        /// </summary>
        private InvoiceConsolidatedSideDetailsViewModel _sideDetailsView;
        /// <summary>
        /// Gets or sets the side details view.
        /// </summary>
        public InvoiceConsolidatedSideDetailsViewModel SideDetailsView
        {
            get
            {
                return this._sideDetailsView;
            }
            set
            {
                Set(() => this.SideDetailsView, ref this._sideDetailsView, value);
            }
        }

        #endregion

        #region AdditionalColumns

        /// <summary>
        /// The _additional columns wrapper
        /// </summary>
        private SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper> _additionalColumnsWrapper;

        /// <summary>
        /// Gets or sets the additional columns wrapper.
        /// </summary>
        public SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        #endregion

        /// <summary>
        /// The _deleted invoices
        /// </summary>
        private UpdateResponse<List<string>> _deletedInvoices;

        /// <summary>
        /// The _document list
        /// </summary>
        private List<CloudDocumentSearchResponse> _documentList;

        /// <summary>
        /// The _coy identifier
        /// </summary>
        private string _coy_Id;

        /// <summary>
        /// The _is allow create edit inv
        /// </summary>
        private bool _isAllowCreateEditInv = false;

        /// <summary>
        /// The _is allow delete inv
        /// </summary>
        private bool _isAllowDeleteInv = false;

        /// <summary>
        /// The _is allow reject inv
        /// </summary>
        private bool _isAllowRejectInv = false;

        /// <summary>
        /// The _is allow approve inv
        /// </summary>
        private bool _isAllowApproveInv = false;

        /// <summary>
        /// The _is allow issue inv
        /// </summary>
        private bool _isAllowIssueInv = false;

        /// <summary>
        /// The _is allow create memo
        /// </summary>
        private bool _isAllowCreateMemo = false;

        /// <summary>
        /// The _awaiting approval count
        /// </summary>
        private int _awaitingApprovalCount;

        /// <summary>
        /// Gets or sets the awaiting approval count.
        /// </summary>
        public int AwaitingApprovalCount
        {
            get { return _awaitingApprovalCount; }
            // Filled by getSalesInvoicingStatusCount and read by GetStatusActions as the badge on
            // the Awaiting Approval toggle, so a new value shows only once the toggles are
            // rebuilt.
            set { Set(() => AwaitingApprovalCount, ref _awaitingApprovalCount, value); }
        }

        /// <summary>
        /// The _attribute definitions for invoice header
        /// </summary>
        private List<TableAttribute> _attributeDefinitionsForInvoiceHeader;

        /// <summary>
        /// The _edit invoice menu visible
        /// </summary>
        private bool _editInvoiceMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [edit invoice menu visible].
        /// </summary>
        public bool EditInvoiceMenuVisible
        {
            get { return _editInvoiceMenuVisible; }
            // InitialiseContextMenu sets each of these visibility flags after every search,
            // alongside IsVisible on the matching context menu item; the setters themselves only
            // store the value and notify bindings.
            set { Set(() => EditInvoiceMenuVisible, ref _editInvoiceMenuVisible, value); }
        }

        /// <summary>
        /// The _delete invoice menu visible
        /// </summary>
        private bool _deleteInvoiceMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [delete invoice menu visible].
        /// </summary>
        public bool DeleteInvoiceMenuVisible
        {
            get { return _deleteInvoiceMenuVisible; }
            set { Set(() => DeleteInvoiceMenuVisible, ref _deleteInvoiceMenuVisible, value); }
        }


        /// <summary>
        /// The _request approval menu visible
        /// </summary>
        private bool _requestApprovalMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [request approval menu visible].
        /// </summary>
        public bool RequestApprovalMenuVisible
        {
            get { return _requestApprovalMenuVisible; }
            set { Set(() => RequestApprovalMenuVisible, ref _requestApprovalMenuVisible, value); }
        }

        /// <summary>
        /// The _approve menu visible
        /// </summary>
        private bool _approveMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [approve menu visible].
        /// </summary>
        public bool ApproveMenuVisible
        {
            get { return _approveMenuVisible; }
            set { Set(() => ApproveMenuVisible, ref _approveMenuVisible, value); }
        }

        /// <summary>
        /// The _issue menu visible
        /// </summary>
        private bool _issueMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [issue menu visible].
        /// </summary>
        public bool IssueMenuVisible
        {
            get { return _issueMenuVisible; }
            set { Set(() => IssueMenuVisible, ref _issueMenuVisible, value); }
        }

        /// <summary>
        /// The _disapprove menu visible
        /// </summary>
        private bool _disapproveMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [disapprove menu visible].
        /// </summary>
        public bool DisapproveMenuVisible
        {
            get { return _disapproveMenuVisible; }
            set { Set(() => DisapproveMenuVisible, ref _disapproveMenuVisible, value); }
        }

        /// <summary>
        /// The _copy invoice menu visible
        /// </summary>
        private bool _copyInvoiceMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [copy invoice menu visible].
        /// </summary>
        public bool CopyInvoiceMenuVisible
        {
            get { return _copyInvoiceMenuVisible; }
            set { Set(() => CopyInvoiceMenuVisible, ref _copyInvoiceMenuVisible, value); }
        }

        /// <summary>
        /// The _attach to email menu visible
        /// </summary>
        private bool _attachToEmailMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [attach to email menu visible].
        /// </summary>
        public bool AttachToEmailMenuVisible
        {
            get { return _attachToEmailMenuVisible; }
            set { Set(() => AttachToEmailMenuVisible, ref _attachToEmailMenuVisible, value); }
        }

        /// <summary>
        /// The _print invoice menu visible
        /// </summary>
        private bool _printInvoiceMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [print invoice menu visible].
        /// </summary>
        public bool PrintInvoiceMenuVisible
        {
            get { return _printInvoiceMenuVisible; }
            set { Set(() => PrintInvoiceMenuVisible, ref _printInvoiceMenuVisible, value); }
        }

        /// <summary>
        /// The _view menu visible
        /// </summary>
        private bool _viewMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [view menu visible].
        /// </summary>
        public bool ViewMenuVisible
        {
            get { return _viewMenuVisible; }
            set { Set(() => ViewMenuVisible, ref _viewMenuVisible, value); }
        }

        /// <summary>
        /// The _show attachments visible
        /// </summary>
        private bool _showAttachmentsVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [show attachments visible].
        /// </summary>
        public bool ShowAttachmentsVisible
        {
            get { return _showAttachmentsVisible; }
            set { Set(() => ShowAttachmentsVisible, ref _showAttachmentsVisible, value); }
        }

        /// <summary>
        /// The _create memo visible
        /// </summary>
        private bool _createMemoVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [create memo visible].
        /// </summary>
        public bool CreateMemoVisible
        {
            get { return _createMemoVisible; }
            set { Set(() => CreateMemoVisible, ref _createMemoVisible, value); }
        }

        /// <summary>
        /// The _is reverse invoice visible
        /// </summary>
        private bool _isReverseInvoiceVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reverse invoice visible.
        /// </summary>
        public bool IsReverseInvoiceVisible
        {
            get { return _isReverseInvoiceVisible; }
            set { Set(() => IsReverseInvoiceVisible, ref _isReverseInvoiceVisible, value); }
        }

        /// <summary>
        /// The _is regenerate document visible
        /// </summary>
        private bool _isRegenerateDocVisible;
    
        /// <summary>
        /// Gets or sets a value indicating whether this instance is regenerate document visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is regenerate document visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRegenerateDocVisible
        {
            get { return _isRegenerateDocVisible; }
            set { Set(() => IsRegenerateDocVisible, ref _isRegenerateDocVisible, value); }
        }
        #endregion
        #endregion

        #region Commands
        /// <summary>
        /// Gets the create invoice command.
        /// </summary>
        /// <value>The create invoice command.</value>       
        private RelayCommand _createInvoiceCommand;
        public RelayCommand CreateInvoiceCommand
        {
            // Each command is created on its first read and cached in its field; Cleanup nulls the
            // fields, so a read after Cleanup builds a fresh command. Creation needs a company
            // entity that is loaded and not inactive.
            get { return _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(() => CreateSalesInvoice(), () => CanCreateInvoice())); }
        }

        /// <summary>
        /// Gets the create invoice command.
        /// </summary>
        /// <value>The create credit note command.</value>        
        private RelayCommand _createCreditInvoiceCommand;
        public RelayCommand CreateCreditInvoiceCommand
        {
            // The credit note command shares CanCreateInvoice with the invoice command, so both
            // are enabled and disabled together.
            get { return _createCreditInvoiceCommand ?? (_createCreditInvoiceCommand = new RelayCommand(() => CreateSalesCreditInvoice(), () => CanCreateInvoice())); }
        }

        /// <summary>
        /// Gets the create invoice command.
        /// </summary>
        /// <value>The batch processing command.</value>        
        private RelayCommand _batchProcessingCommand;
        public RelayCommand BatchProcessingCommand
        {
            // No can-execute delegate is given, so the command stays enabled; OnBatchProcessing
            // does its own NavParameter check before opening the dialog.
            get { return _batchProcessingCommand ?? (_batchProcessingCommand = new RelayCommand(() => OnBatchProcessing())); }
        }

        /// <summary>
        /// Gets the edit invoice command.
        /// </summary>
        /// <value>The edit invoice command.</value>
        private RelayCommand _editInvoiceCommand;
        public RelayCommand EditInvoiceCommand
        {
            // Enabled for exactly one selected row on an active company while the status filter is
            // neither Approved nor Issued.
            get { return _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(() => EditSelectedSalesInvoice(), () => CanEditselectedSalesInvoice())); }
        }

        /// <summary>
        /// Gets the delete invoice command.
        /// </summary>
        /// <value>The delete invoice command.</value>
        private RelayCommand _deleteInvoiceCommand;
        public RelayCommand DeleteInvoiceCommand
        {
            // Delete accepts one or more selected rows and also needs a search request to exist.
            get { return _deleteInvoiceCommand ?? (_deleteInvoiceCommand = new RelayCommand(() => DeleteInvoice(), () => CanDeleteInvoice())); }
        }

        /// <summary>
        /// Gets the request approval command.
        /// </summary>
        /// <value>The request approval command.</value>
        private RelayCommand _requestApprovalCommand;
        public RelayCommand RequestApprovalCommand
        {
            // Request approval, approve and issue use identical can-execute rules that allow
            // multi-selection and ignore the status filter; which of them the user sees per status
            // is decided by InitialiseContextMenu instead.
            get { return _requestApprovalCommand ?? (_requestApprovalCommand = new RelayCommand(() => RequestApproval(), () => CanRequestApproval())); }
        }

        /// <summary>
        /// Gets the approve command.
        /// </summary>
        /// <value>The approve command.</value>
        private RelayCommand _approveCommand;
        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(() => Approve(), () => CanApprove())); }
        }

        /// <summary>
        /// Gets the issue command.
        /// </summary>
        /// <value>The issue command.</value>
        private RelayCommand _issueCommand;
        public RelayCommand IssueCommand
        {
            get { return _issueCommand ?? (_issueCommand = new RelayCommand(() => Issue(), () => CanIssue())); }
        }

        /// <summary>
        /// Gets the disapprove invoice command.
        /// </summary>
        /// <value>The disapprove invoice command.</value>
        private RelayCommand _disapproveInvoiceCommand;
        public RelayCommand DisapproveInvoiceCommand
        {
            // Reject needs exactly one row, because DisapproveInvoice opens a memo dialog for a
            // single invoice id.
            get { return _disapproveInvoiceCommand ?? (_disapproveInvoiceCommand = new RelayCommand(() => DisapproveInvoice(), () => CanDisapproveInvoice())); }
        }

        /// <summary>
        /// Gets the copy invoice command.
        /// </summary>
        /// <value>The copy invoice command.</value>
        private RelayCommand _copyInvoiceCommand;
        public RelayCommand CopyInvoiceCommand
        {
            // Copy needs exactly one selected row, since CopySelectedSalesInvoice seeds the new
            // invoice from that row.
            get { return _copyInvoiceCommand ?? (_copyInvoiceCommand = new RelayCommand(() => CopySelectedSalesInvoice(), () => CanCopyselectedSalesInvoice())); }
        }

        /// <summary>
        /// Gets the reverse invoice command.
        /// </summary>
        /// <value>The reverse invoice command.</value>
        private RelayCommand _reverseInvoiceCommand;
        public RelayCommand ReverseInvoiceCommand
        {
            // Reversal needs one selected row; CreditReversal then checks the row's attribute
            // markers before opening the dialog.
            get { return _reverseInvoiceCommand ?? (_reverseInvoiceCommand = new RelayCommand(() => CreditReversal(), () => CanCreditReversal())); }
        }

        /// <summary>
        /// Gets the attached to email command.
        /// </summary>
        /// <value>The attached to email command.</value>
        private RelayCommand _attachedToEmailCommand;
        public RelayCommand AttachToEmailCommand
        {
            // Enabled only when at least one selected row carries an invoice document id, since
            // only those documents can be attached.
            get { return _attachedToEmailCommand ?? (_attachedToEmailCommand = new RelayCommand(() => AttachToEmail(), () => CanAttachToEmail())); }
        }

        /// <summary>
        /// Gets the download documents command.
        /// </summary>
        /// <value>The download documents command.</value>
        private RelayCommand _downloadDocumentsCommand;
        public RelayCommand DownloadDocumentsCommand
        {
            // Enabled when any selected row has a document id; rows without one are skipped at
            // download time.
            get { return _downloadDocumentsCommand ?? (_downloadDocumentsCommand = new RelayCommand(() => DownloadDocuments(), () => CanDownloadDocuments())); }
        }

        /// <summary>
        /// Gets the preview invoice command.
        /// </summary>
        /// <value>The preview invoice command.</value>
        private RelayCommand _previewInvoiceCommand;
        public RelayCommand PreviewInvoiceCommand
        {
            // Print queues a report for exactly one selected row.
            get { return _previewInvoiceCommand ?? (_previewInvoiceCommand = new RelayCommand(() => PreviewInvoiceDocument(), () => CanPreviewInvoiceDocument())); }
        }

        /// <summary>
        /// Gets the preview document command.
        /// </summary>
        /// <value>The preview document command.</value>
        private RelayCommand _previewDocumentCommand;

        /// <summary>
        /// The _invoice summary command
        /// </summary>
        private RelayCommand _invoiceSummaryCommand;
        public RelayCommand InvoiceSummaryCommand
        {
            // Viewing the summary needs exactly one selected row; the dialog opened depends on the
            // status filter.
            get { return _invoiceSummaryCommand ?? (_invoiceSummaryCommand = new RelayCommand(() => ShowInvoiceSummary(), () => CanShowInvoiceSummary())); }
        }

        /// <summary>
        /// Gets the create memo command.
        /// </summary>
        /// <value>The create memo command.</value>
        private RelayCommand _createMemoCommand;
        public RelayCommand CreateMemoCommand
        {
            // A memo is created against one selected invoice on an active company.
            get { return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(() => CreateMemo(), () => CanCreateMemo())); }
        }

        /// <summary>
        /// The _export command
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;
        /// <summary>
        /// Gets the export command.
        /// </summary>
        /// <value>
        /// The export command.
        /// </value>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // The grid passed by the view is the one exported, so the same command serves
                // whatever grid the view binds it to.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>((input) => Export(input), (input) => CanExport(input)));
            }
        }

        /// <summary>
        /// The _show attachments command
        /// </summary>
        private RelayCommand _showAttachmentsCommand;
        /// <summary>
        /// Gets the show attachments command.
        /// </summary>
        /// <value>The show attachments command.</value>
        public RelayCommand ShowAttachmentsCommand
        {
            // Toggles the side details panel; enabled for exactly one selected row.
            get { return _showAttachmentsCommand ?? (_showAttachmentsCommand = new RelayCommand(() => ShowAttachments(), () => CanShowAttachments())); }
        }

        /// <summary>
        /// The _additional column check unchecked
        /// </summary>
        private RelayCommand _additionalColumnCheckUnchecked;
        /// <summary>
        /// Gets the additional column check unchecked.
        /// </summary>
        /// <value>The additional column check unchecked.</value>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Bound to the additional-column checkboxes; each change rewrites the request's fetch
            // flags and searches again.
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(() => SetSelectedColumnsNumber())); }
        }

        /// <summary>
        /// The _show document list command
        /// </summary>
        private RelayCommand<SalesInvoiceSearchDetailViewModel> _showDocumentListCommand;

        /// <summary>
        /// Gets the show document list command.
        /// </summary>
        /// <value>The show document list command.</value>
        public RelayCommand<SalesInvoiceSearchDetailViewModel> ShowDocumentListCommand
        {
            // A row-level command with no can-execute rule; ShowDocumentList selects the given row
            // and opens the side panel.
            get { return _showDocumentListCommand ?? (_showDocumentListCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>((input) => ShowDocumentList(input))); }
        }

        /// <summary>
        /// The _show issued document command
        /// </summary>
        private RelayCommand<SalesInvoiceSearchDetailViewModel> _showIssuedDocumentCommand;

        /// <summary>
        /// Gets the show issued document command.
        /// </summary>
        /// <value>The show issued document command.</value>
        public RelayCommand<SalesInvoiceSearchDetailViewModel> ShowIssuedDocumentCommand
        {
            // A row-level command; ShowIssuedDocument ignores rows that have no document id.
            get { return _showIssuedDocumentCommand ?? (_showIssuedDocumentCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>((input) => ShowIssuedDocument(input))); }
        }

        #region Issued Document (.pdf) specific commands

        /// <summary>
        /// Gets the preview document command.
        /// </summary>
        /// <value>The preview document command.</value>
        public RelayCommand PreviewDocumentCommand
        {
            // Preview shares the print command's rule of exactly one selected row, but opens the
            // preview view instead of queuing a report.
            get { return _previewDocumentCommand ?? (_previewDocumentCommand = new RelayCommand(() => PreviewDocumentDocument(), () => CanPreviewInvoiceDocument())); }
        }

        /// <summary>
        /// The _regenerate document command
        /// </summary>
        private RelayCommand _regenerateDocCommand;
        /// <summary>
        /// Gets the regenerate document command.
        /// </summary>
        /// <value>The regenerate document command.</value>
        public RelayCommand RegenerateDocCommand
        {
            // Regeneration is enabled only when every selected row lacks an issued document id.
            get { return _regenerateDocCommand ?? (_regenerateDocCommand = new RelayCommand(() => RegenerateDocuments(), () => CanRegenerateDocuments())); }
        }

        #endregion

        /// <summary>
        /// The _clear filter command
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;

        /// <summary>
        /// Gets the clear filter command.
        /// </summary>
        /// <value>The clear filter command.</value>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            // Clearing filters needs a grid; ClearFilters also checks that the grid has filter
            // descriptors.
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>((input) => this.ClearFilters(input), (input) => this.CanClearFilters(input))); }
        }

        /// <summary>
        /// The _search command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>The search command.</value>
        public RelayCommand SearchCommand
        {
            // Runs a search with the current criteria; no can-execute rule.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(() => Search())); }
        }

        /// <summary>
        /// The _invoice summary by voucher command
        /// </summary>
        private RelayCommand<SalesInvoiceSearchDetailViewModel> _invoiceSummaryByVoucherCommand;

        /// <summary>
        /// Gets the invoice summary by voucher command.
        /// </summary>
        /// <value>The invoice summary by voucher command.</value>
        public RelayCommand<SalesInvoiceSearchDetailViewModel> InvoiceSummaryByVoucherCommand
        {
            get
            {
                // Opens the issued invoice dialog for the row passed; ShowInvoiceSummaryByVoucher
                // acts only in the Issued view.
                return this._invoiceSummaryByVoucherCommand ?? (this._invoiceSummaryByVoucherCommand = new RelayCommand<SalesInvoiceSearchDetailViewModel>(x => this.ShowInvoiceSummaryByVoucher(x)));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InvOperationsConsolidatedStartItemViewModel"/> class.
        /// </summary>
        /// <param name="context">INavigationContext</param>
        public InvOperationsConsolidatedStartItemViewModel(INavigationContext context)
            : base(context)
        {
            #region Initialize security keys
            // Permissions are read once, here, and drive GetAllActions and InitialiseContextMenu
            // for the life of this instance; the keys for memos on issued invoices and for
            // regeneration are read at their point of use instead.
            _isAllowCreateEditInv = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "59509D86-AECD-44E6-9ECD-72C57C3CAC64").Permission;
            _isAllowCreateMemo = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "73677BA0-9D8E-4ED4-8225-1BDC32D0AF74").Permission;
            _isAllowDeleteInv = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "ED1A72ED-61E0-4304-A5F0-580D5D92AB8B").Permission;
            _isAllowIssueInv = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "F9148B73-E3CC-4B5F-8A74-D4E330058700").Permission;
            _isAllowRejectInv = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "2BA6C085-BB60-4058-B5BA-B1CD14F8CD25").Permission;
            _isAllowApproveInv = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "0A8ADF42-1B52-4DF3-806A-F75EC07F8E82").Permission;
            #endregion
            // One wrapper per value of the additional-column enum, all unchecked, so
            // SetSelectedColumnsNumber sees every option and starts with no extra columns
            // requested.
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper>(EnumsHelper.GetValues<SalesInvoiceListAdditionalColumnsEnum>().Select(x => new SalesInvoiceListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
            // The side panel receives RefreshInvoiceList as a callback, so it can ask for a search
            // that afterwards reselects a given invoice.
            this.SideDetailsView = new InvoiceConsolidatedSideDetailsViewModel(this.NavigationContext, false, this.RefreshInvoiceList);
            // The request must exist before GetStatusActions at the end of the constructor, which
            // reads its Status; starting at Draft makes Draft the checked toggle.
            this.SalesInvoiceSearchRequest = new SalesInvoiceRequestViewModel(new SalesInvoiceRequest ()
                { Status = SalesInvoiceStatus.Draft }, this.NavigationContext, false);
            // Register Messages
            Messenger.Default.Register<CreateVesselSalesInvoiceConsolidatedViewModel>(this, "CreateVesselSalesInvoiceConsolidatedViewModel", RefreshAfterSaveInvoice);
            // Anything sending this token, including IssueInvoices in this class, reaches
            // RefreshList and so triggers a search with the current criteria.
            Messenger.Default.Register<VesselSalesInvoiceHeaderWrapperViewModel>(this, "Refresh vessel sales invoice list without changing search parameter", RefreshList);
            // Get Notification Queue or UTC Notification Message
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += this.OnQueueResponseReceived;
            // To starts as the last day of the current month, and From below as the first day of
            // the month five months earlier, giving six whole calendar months. In month 3, for
            // example, From lands on the first of month 10 of the previous year. The fields are
            // written directly so no validation or search runs during construction.
            this._toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            var from = _toDate.Value.Date.AddMonths(-5);
            this._fromDate = new DateTime(from.Year, from.Month, 1);

            // Get Status Actions
            GetStatusActions();
        }
        #endregion
        #region overrides
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override async void Initialise()
        {
            // base.Initialise runs only after the attribute lookup finishes or is cancelled;
            // because this method is async void, its caller does not wait for either.
            await this.GetAttribute(this.GetCurrentCancellationToken());
            base.Initialise();
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async void Refresh(object parameter)
        {
            // Every refresh starts from an empty state: the old list is disposed, the side panel
            // hidden and the dirty flag cleared, even when parameter is null.
            this.ResetInvoiceDetails();
            if (parameter != null)
            {
                // Only a company preview with a non-blank id loads data; any other parameter
                // leaves the screen empty and goes straight on to base.Refresh.
                AccountingCompanyPreviewWrapperViewModel accpreview = parameter as AccountingCompanyPreviewWrapperViewModel;
                if (accpreview != null && !String.IsNullOrWhiteSpace(accpreview.AccountingCompanyId))
                {
                    var token = GetCurrentCancellationToken();
                    AddIsBusy();
                    // Company extra info, company details and the header attribute definitions
                    // load in parallel, and all three finish before the list is built;
                    // EditSelectedSalesInvoice and CreditReversal read those attribute
                    // definitions.
                    await Task.WhenAll(accpreview.GetAccountCompanyAdditionalInfo(),
                                       accpreview.ShowCoyDetails(accpreview.AccountingCompanyId, token),
                                       this.GetAttributeValue(token));
                    RemoveIsBusy();
                    // _coy_Id is the company key used later by the awaiting-approval count and by
                    // the document lookup made when deleting.
                    this._coy_Id = accpreview.AccountingCompanyId;
                    if (this.SalesInvoiceSearchRequest != null)
                    {
                        this.SalesInvoiceSearchRequest.AccountingCompanyId = accpreview.AccountingCompanyId;
                    }
                    else
                    {
                        // When no request exists, a new one is created with Search as its callback
                        // and bound to this company.
                        this.SalesInvoiceSearchRequest = new SalesInvoiceSearchRequestMainViewModel(this.NavigationContext, this.Search, true)
                        {
                            AccountingCompanyId = accpreview.AccountingCompanyId
                        };
                    }
                    // A new collection per refresh, with OnSalesInvoiceSelectionChanged as its
                    // selection callback and _attributeList, which GetAttribute loads once, as its
                    // attribute definitions.
                    this.SalesInvoiceList = new ConsolidatedInvoiceCollectionViewModel(this.NavigationContext, this.OnSalesInvoiceSelectionChanged, this._attributeList);
                    // OnRefreshComplete reselects any remembered invoice after each reload and
                    // re-queries the commands.
                    this.SalesInvoiceList.OnRefreshComplete += this.OnRefreshComplete;
                    // The list is given the request entity before the first search, which sets it
                    // again along with the date window.
                    this.SalesInvoiceList.SearchRequest = this.SalesInvoiceSearchRequest.Entity;
                    // The first search for this company; it loads the awaiting-approval count, the
                    // status toggles, the rows and the context menu.
                    this.Search();
                }
            }
            // base.Refresh runs after the awaits above, because this method is async void and its
            // caller continues as soon as the first await yields.
            base.Refresh(parameter);
        }
        #endregion
        #region Action Commands Implementation

        /// <summary>
        /// Gets all actions.
        /// </summary>
        /// <returns>List of menuItem.</returns>
        private List<MenuItem> GetAllActions()
        {
            // With the create/edit permission, both create items are grouped under a single Add
            // drop-down; without it the toolbar receives an empty list and shows no Add button.
            List<MenuItem> actions = new List<MenuItem>();
            if (this._isAllowCreateEditInv)
            {
                actions.Add(new MenuItem() { Command = CreateInvoiceCommand, Label = "Sales Invoice", DisplaySize = DisplaySize.Auto, Icon = "CreateInvoiceGeometry" });
                actions.Add(new MenuItem() { Command = CreateCreditInvoiceCommand, Label = "Credit Note", DisplaySize = DisplaySize.Auto, Icon = "CreateInvoiceGeometry" });
            }
            if (actions.Any())
            {
                return new List<MenuItem>() {
                    new MenuItemDropDownButton("Add", "PlusGeometry", actions.ToArray()) { DisplaySize= DisplaySize.Full }
                };
            }
            else
                return new List<MenuItem>();
        }

        /// <summary>
        /// Creates the sales invoice.
        /// </summary>
        private void CreateSalesInvoice()
        {

            // The keys are read by the create view; IsEdit false with IsCreditNote false opens a
            // blank new sales invoice for this company and vessel.
            Dictionary<string, Object> parameters = new Dictionary<string, Object>
                {
                    {"SupplierCoyID", NavParameter.AccountingCompanyId},
                    {"SupplierChartID", NavParameter.ChartHeaderId},
                    {"IsCreditNote", false},
                     {"SupplierVesselName",NavParameter.VesselName},
                    { "BaseCurrency", NavParameter.BaseCurrency},
                    {"IsEdit", false}
                };
            VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceConsolidatedView(parameters);
        }

        /// <summary>
        /// Determines whether this instance [can create invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can create invoice] the specified input; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCreateInvoice()
        {
            // The NavigationContext and NavParameter checks guard the property reads in the create
            // methods; an inactive company disables creation.
            return NavigationContext != null && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Creates the sales credit memo.
        /// </summary>
        private void CreateSalesCreditInvoice()
        {
            // A credit note uses the same view with IsCreditNote true. It also passes the
            // company's local currency, or null when AccountingCompanyDetail is not loaded.
            Dictionary<string, Object> parameters = new Dictionary<string, Object>
                {
                    {"SupplierCoyID", NavParameter.AccountingCompanyId},
                    {"SupplierChartID", NavParameter.ChartHeaderId},
                    {"IsCreditNote", true},
                    {"SupplierVesselName", NavParameter.VesselName},
                    { "BaseCurrency", NavParameter.BaseCurrency},
                    {"IsEdit", false},
                    {"LocalCurrency", NavParameter.AccountingCompanyDetail != null ? NavParameter.AccountingCompanyDetail.LocalCurrency : null}
                };
            VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceConsolidatedView(parameters);
        }

        /// <summary>
        /// Opens batch processing dialog.
        /// </summary>
        private void OnBatchProcessing()
        {
#pragma warning disable 4014
            // The dialog's task is not awaited, so the command handler returns at once while the
            // dialog runs.
            if (NavParameter != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.VesselBatchProcessingDialog(this.NavigationContext, NavParameter.VesselName, NavParameter.AccountingCompanyId);
            }
#pragma warning restore 4014
        }
        #endregion

        #region Search Sales Invoice

        /// <summary>
        /// Gets the status actions.
        /// </summary>
        private void GetStatusActions()
        {
            // Builds the five status toggles from the request's current Status so the active
            // filter is the checked one. The old group's items are cleared before a new group
            // replaces it below.
            List<MenuItemToggleButton> actions = new List<MenuItemToggleButton>();
            if (InvoicingActions != null)
            {
                InvoicingActions.Items.Clear();
            }
            // IsChecked compares the request's status with each toggle's status, so exactly one
            // toggle starts checked for a listed status.
            actions.Add(new MenuItemToggleButton(SalesInvoiceStatus.Draft.GetDescription(), "DraftVouchersGeometry", new RelayCommand(DraftSearch))
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Full,
                IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Draft)
            });
            // Only the Awaiting Approval toggle shows a count badge, copied from
            // AwaitingApprovalCount when the toggles are built; that is why Search fetches the
            // count before calling this method.
            actions.Add(new MenuItemToggleButton(SalesInvoiceStatus.AwaitingApproval.GetDescription(), "AuthorisationPendingGeometry", new RelayCommand(AwaitingApprovalSearch))
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Full,
                IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.AwaitingApproval),
                ShowCount = true,
                Count = AwaitingApprovalCount
            });
            actions.Add(new MenuItemToggleButton(SalesInvoiceStatus.Approved.GetDescription(), "CheckGeometry", new RelayCommand(ApprovedSearch))
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Full,
                IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Approved)
            });
            actions.Add(new MenuItemToggleButton(SalesInvoiceStatus.Issued.GetDescription(), "IssueInvoiceGeometry", new RelayCommand(IssuedSearch))
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Full,
                IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued)
            });
            // The Rejected toggle alone sets an ellipse size of 24 for its icon.
            actions.Add(new MenuItemToggleButton(SalesInvoiceStatus.Rejected.GetDescription(), "CloseGeometry", new RelayCommand(RejectedSearch))
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Full,
                EllipseSize = 24,
                IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Rejected)
            });
            // Assigning a new group raises PropertyChanged, so views bound to InvoicingActions
            // rebind to the new toggles.
            InvoicingActions = new MenuItemGroup("Vessel Invoice Status");
            InvoicingActions.Items.AddRange(actions);
        }

        /// <summary>
        /// Awaitings the approval search.
        /// </summary>
        private void AwaitingApprovalSearch()
        {
            // Toggles are matched to statuses by label, which is the status description; every
            // other toggle is unchecked, then the status is set and a search runs. Search rebuilds
            // all toggles anyway, taking the checked one from Status.
            InvoicingActions.Items.Where(x => x.Label != SalesInvoiceStatus.AwaitingApproval.GetDescription()).ToList().ForEach(x => x.IsChecked = false);
            SalesInvoiceSearchRequest.Status = SalesInvoiceStatus.AwaitingApproval;
            Search();
        }

        /// <summary>
        /// Approveds the search.
        /// </summary>
        private void ApprovedSearch()
        {
            // Same pattern for Approved: uncheck the other toggles, set the status, search.
            InvoicingActions.Items.Where(x => x.Label != SalesInvoiceStatus.Approved.GetDescription()).ToList().ForEach(x => x.IsChecked = false);
            SalesInvoiceSearchRequest.Status = SalesInvoiceStatus.Approved;
            Search();
        }

        /// <summary>
        /// Drafts the search.
        /// </summary>
        private void DraftSearch()
        {
            // Same pattern for Draft, the status the request starts with.
            InvoicingActions.Items.Where(x => x.Label != SalesInvoiceStatus.Draft.GetDescription()).ToList().ForEach(x => x.IsChecked = false);
            SalesInvoiceSearchRequest.Status = SalesInvoiceStatus.Draft;
            Search();
        }

        /// <summary>
        /// Issueds the search.
        /// </summary>
        private void IssuedSearch()
        {
            // Same pattern for Issued; the search then turns on the list's issue columns.
            InvoicingActions.Items.Where(x => x.Label != SalesInvoiceStatus.Issued.GetDescription()).ToList().ForEach(x => x.IsChecked = false);
            SalesInvoiceSearchRequest.Status = SalesInvoiceStatus.Issued;
            Search();
        }

        /// <summary>
        /// rejecteds the search.
        /// </summary>
        private void RejectedSearch()
        {
            // Same pattern for Rejected; after the search ShowReasonColumn turns true.
            InvoicingActions.Items.Where(x => x.Label != SalesInvoiceStatus.Rejected.GetDescription()).ToList().ForEach(x => x.IsChecked = false);
            SalesInvoiceSearchRequest.Status = SalesInvoiceStatus.Rejected;
            Search();
        }

        /// <summary>
        /// Gets the sales invoice list.
        /// </summary>
        private async void Search()
        {
            // The awaiting-approval count is fetched before the toggles are rebuilt so the badge
            // shows the new number. This uses the current cancellation token without creating a
            // new one.
            await this.getSalesInvoicingStatusCount(this.GetCurrentCancellationToken());
            GetStatusActions();
            // Validate gates only the list reload; the toggles, context menu and reason column are
            // still updated when the request fails validation.
            if (SalesInvoiceSearchRequest != null && SalesInvoiceSearchRequest.Validate())
            {
                // The invoice-date window comes from the FromDate and ToDate properties, due-date
                // filters are cleared, and rows reversed by a credit note are requested too.
                SalesInvoiceSearchRequest.FromInvoiceDate = FromDate;
                SalesInvoiceSearchRequest.ToInvoiceDate = ToDate;
                SalesInvoiceSearchRequest.FromDueDate = null;
                SalesInvoiceSearchRequest.ToDueDate = null;
                SalesInvoiceSearchRequest.Status = SalesInvoiceSearchRequest.Status;
                SalesInvoiceSearchRequest.FetchReversedByCreditNote = true;
                if (SalesInvoiceList != null)
                {
                    SalesInvoiceList.SearchRequest = SalesInvoiceSearchRequest.Entity;
                    // The Issued view shows the list's extra issue columns; every other status
                    // hides them.
                    if (SalesInvoiceList.SearchRequest.Status == SalesInvoiceStatus.Issued)
                    {
                        SalesInvoiceList.ShowIssueColumns = true;
                    }
                    else
                    {
                        SalesInvoiceList.ShowIssueColumns = false;
                    }
                    SalesInvoiceList.Refresh();
                }
            }
            // The context menu is rebuilt after each search because item visibility depends on the
            // status just searched; ShowReasonColumn is raised for the same reason, being true
            // only for Rejected.
            this.InitialiseContextMenu();
            this.RaisePropertyChanged(() => this.ShowReasonColumn);
        }
        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetAttribute(CancellationToken token)
        {
            try
            {
                // The list is loaded only while null, so repeated Initialise calls reuse it; a
                // cancelled call leaves it null and the next call tries again.
                if (_attributeList == null)
                {
                    _attributeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("VesInvHeader", token);
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Validates the date range against restriction to search invoices. Invoices can be searched within range of one year.
        /// </summary>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns></returns>
        private bool ValidateDateRangeRestriction(DateTime? fromDate, DateTime? toDate)
        {
            // A missing date on either side means no limit. Otherwise the inclusive day count is
            // the whole-day difference plus one and may not exceed 365: an end 364 days after the
            // start counts 365 and passes, while 365 days after counts 366 and fails.
            // TimeSpan.Days drops partial days, so time-of-day parts round the count down.
            if (fromDate.HasValue && toDate.HasValue)
            {
                TimeSpan ts = toDate.Value - fromDate.Value;
                if (ts.Days + 1 <= 365)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Validates the from date less than to date.
        /// </summary>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <param name="isFromDateValidation">if set to <c>true</c> [is from date validation].</param>
        /// <returns></returns>
        private bool ValidateFromDateLessThanToDate(DateTime? fromDate, DateTime? toDate, bool isFromDateValidation)
        {
            // Equal dates pass; only a From strictly after To fails. The alert is shown here, so
            // callers only decide what to write back, and the flag picks the wording suited to the
            // field being edited.
            if (fromDate.HasValue && toDate.HasValue && fromDate.Value > toDate.Value)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, isFromDateValidation ? "From date should be less than to date." : "To date should be greater than from date.");
                return false;
            }
            return true;
        }

        #endregion Search Sales Invoice
        #region CommandMethods
        /// <summary>
        /// Similar to a Selection Changed event, but due the naming of the method, use a different name.
        /// </summary>
        private void OnSalesInvoiceSelectionChanged()
        {

            if (this.SideDetailsView != null)
            {
                // Only a single selection drives the side panel; zero or several selected rows
                // hide and disable it.
                if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1)
                {
                    // In the Issued view the panel is disabled but not hidden, and no selection
                    // message is sent.
                    if(_salesInvoiceSearchRequest != null && !(_salesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued))
                    {
                        this.SideDetailsView.IsEnabled = true;
                        // The message carries a fresh detail view model holding only the invoice
                        // id and the company id, tagged with this navigation context's ID so it is
                        // tied to this screen.
                        Messenger.Default.Send(new SelectionMessage<SalesInvoiceSearchDetailViewModel>(new SalesInvoiceSearchDetailViewModel(this.NavigationContext, new SalesInvoiceDetail()
                        {
                            InvoiceId = SalesInvoiceList.SelectedItems.First().InvoiceId
                        })
                        {
                            AccountingCompanyId = this.NavParameter.AccountingCompanyId
                        }, this.NavigationContext.ID));
                    }
                    else
                    {
                        this.SideDetailsView.IsEnabled = false;
                    }

                }
                else
                {
                    this.SideDetailsView.IsVisible = false;
                    this.SideDetailsView.IsEnabled = false;
                }
            }
            // Runs on every selection change, since most can-execute rules depend on
            // SelectedItemCount or on the selected rows.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can editselected sales invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can editselected sales invoice]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditselectedSalesInvoice()
        {
            // SalesInvoiceSearchRequest is read without a null check here, so the request must
            // exist whenever the list does.
            return (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && NavParameter != null && NavParameter.Entity != null &&
                !NavParameter.Entity.IsInactive && SalesInvoiceSearchRequest.Status != SalesInvoiceStatus.Approved && SalesInvoiceSearchRequest.Status != SalesInvoiceStatus.Issued);
        }

        /// <summary>
        /// Edits the selected sales invoice.
        /// </summary>
        private void EditSelectedSalesInvoice()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.Any() && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any() && SalesInvoiceList.SelectedItemCount == 1)
            {
                // AttributeManager combines the header attribute definitions with the selected
                // row's attribute value; if either reversal marker is present, the edit is flagged
                // as a reversed credit note edit.
                var managedAttributes = new AttributeManager<TemporaryInvoiceHeaderAttribute>(this._attributeDefinitionsForInvoiceHeader, SalesInvoiceList.SelectedItems.FirstOrDefault().Attribute);
                bool isReversedCreditNoteEdit = false;
                if (managedAttributes != null)
                {
                    isReversedCreditNoteEdit = managedAttributes.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNoteReversalSubmited) || managedAttributes.AttributeExists(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote);
                }
                // IsEdit true together with InvoiceHeaderId opens the existing invoice; the same
                // id is also passed as the view's second argument.
                Dictionary<string, Object> parameters = new Dictionary<string, Object>
                {
                    {"SupplierCoyID", NavParameter.AccountingCompanyId},
                    {"SupplierChartID", NavParameter.ChartHeaderId},
                    {"IsCreditNote", false},
                    {"SupplierVesselName",NavParameter.VesselName},
                    { "BaseCurrency", NavParameter.BaseCurrency},
                    {"IsEdit", true},
                    { "InvoiceHeaderId", SalesInvoiceList.SelectedItems.First().InvoiceId},
                    {"LocalCurrency", NavParameter.AccountingCompanyDetail != null ? NavParameter.AccountingCompanyDetail.LocalCurrency : null},
                    {"IsReversedCreditNoteEdit", isReversedCreditNoteEdit}
                };
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceConsolidatedView(parameters, SalesInvoiceList.SelectedItems.First().InvoiceId);
            }
        }

        /// <summary>
        /// Determines whether this instance [can delete invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can delete invoice]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDeleteInvoice()
        {
            // Delete allows several rows but needs an active company and a search request.
            return SalesInvoiceSearchRequest != null && SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Deletes the invoice.
        /// </summary>
        private void DeleteInvoice()
        {
            // Deletion runs only from the dialog's Closed callback when the answer is exactly
            // true; No, or closing the dialog with a null result, does nothing.
            DialogParameters dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete selected invoice(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new Action<bool?>(delegate (bool? returnValue)
                {
                    if (object.Equals(returnValue, true))
                    {
                        DeleteSelectedInvoices();
                    }
                })
            };

            // The dialog is shown only when rows are selected; otherwise the prepared parameters
            // are simply discarded.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0)
            {
                VMService.DialogService.Confirm(dialogParameters);
            }
        }
        /// <summary>
        /// Deletes the selected invoices.
        /// </summary>
        public async void DeleteSelectedInvoices()
        {
            // A fresh token replaces the previous one, so earlier work under the old token can be
            // cancelled; both calls below share the new token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The ids are captured before any await, so later selection changes do not alter
                // which invoices are deleted.
                List<string> list = SalesInvoiceList.SelectedItems.Select(y => y.InvoiceId).ToList();
                // The delete and the search for the invoices' uploaded documents run in parallel;
                // the document search is keyed by the same invoice ids and the company id, not by
                // the delete result.
                await Task.WhenAll(this.DeletedInvoiceAndLogs(list, cancelToken),
                                   this.GetInvoiceDocuments(list, cancelToken));
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // Success is judged by RecordsAffected, and only the ids the service returns in Result
            // have their documents removed; documents are removed before the success alert and the
            // new search.
            if (_deletedInvoices != null && _deletedInvoices.RecordsAffected > 0)
            {
                await RemoveDocumentsOfDeletedInvoice(_deletedInvoices.Result);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice(s) deleted successfully.");
                Search();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice(s) not deleted.");
            }
        }

        /// <summary>
        /// Deleteds the invoice and logs.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task DeletedInvoiceAndLogs(List<string> list, CancellationToken cancelToken)
        {
            // The response goes to a field instead of a return value because Task.WhenAll above
            // runs this alongside the document search.
            this._deletedInvoices = await VMService.DataService.SSFinanceAPI.DeleteConsolidatedVesselSalesInvoices(list, cancelToken);
        }

        private async Task GetInvoiceDocuments(List<string> list, CancellationToken cancelToken)
        {
            // Skipped for an empty id list or when no company id has been loaded by Refresh.
            if (list != null && list.Any() && this._coy_Id != null)
            {
                // Searches uploaded sales invoice documents whose matched identifier is one of the
                // invoice ids, filtered by the company id field, and keeps them for
                // RemoveDocumentsOfDeletedInvoice.
                this._documentList = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI
                    .CloudDocumentSearch(new CloudDocumentSearchRequest()
                    {
                        MatchedIdentifiers = list,
                        DocumentCategories = new List<DocumentCategory> { DocumentCategory.SalesInvoice },
                        Status = CloudUploadStatus.Uploaded,
                        FieldInfo = new FieldInfo(EvraTo.DataServices.ShipSure.DAL.CloudDocumentFieldIndex.CoyId),
                        FieldValue = this._coy_Id
                    }, cancelToken);
            }
        }

        private async Task RemoveDocumentsOfDeletedInvoice(List<string> deletedInvoices)
        {
            // Nothing happens when either list is empty. Example: deleting invoices A and B where
            // documents D1 and D2 match A and none match B collects D1 and D2 and deletes those
            // two.
            if (deletedInvoices != null && deletedInvoices.Any() && this._documentList != null && this._documentList.Any())
            {
                List<string> documentIdsOfDeletedInvoices = new List<string>();
                deletedInvoices.ForEach(x =>
                {
                    documentIdsOfDeletedInvoices.AddRange(this._documentList.Where(z => z.MatchedId == x).Select(z => z.CloudDocumentIdentifier));
                });
                if (documentIdsOfDeletedInvoices != null && documentIdsOfDeletedInvoices.Any())
                {
                    // Each document delete gets its own new token and is awaited before the next
                    // one starts, since a new token cancels the one before it.
                    foreach (var x in documentIdsOfDeletedInvoices)
                    {
                        var cancelToken = this.CreateCurrentCancelationToken();
                        var response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(x, cancelToken);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can request approval].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can request approval]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRequestApproval()
        {
            // Request approval allows several rows on an active company.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Requests the approval.
        /// </summary>
        private async void RequestApproval()
        {
            // UpdateInvoiceAttribute shows its own success alert or failure summary; the search
            // afterwards reloads the current status view.
            await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.RequestedForApproval);
            Search();
        }
        /// <summary>
        /// Determines whether this instance [can approve].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can approve]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanApprove()
        {
            // Approve has the same rule as request approval: one or more rows, active company.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Approves this instance.
        /// </summary>
        private void Approve()
        {
            // Show Popup
            DialogParameters messageBoxParameters = new DialogParameters()
            {
                Content = "Are you sure you want to approve selected invoice(s) and/or credit note(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new Action<bool?>(async delegate (bool? returnValue)
                {
                    // Approval runs only on an explicit Yes; the async callback awaits it so the
                    // search follows the attribute change.
                    if (object.Equals(returnValue, true))
                    {
                        await ApproveInvoice();
                    }
                })
            };
            this.VMService.DialogService.Confirm(messageBoxParameters);
        }

        private async Task ApproveInvoice()
        {
            // Shares UpdateInvoiceAttribute with request approval; the action value decides the
            // success wording there.
            await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.Approved);
            Search();
        }

        private bool CanIssue()
        {
            // Issue allows several rows on an active company.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && this.NavParameter != null && this.NavParameter.Entity != null && !this.NavParameter.Entity.IsInactive;
        }

        private void Issue()
        {
            // Show Popup
            DialogParameters messageBoxParameters = new DialogParameters()
            {
                Content = "Are you sure you want to issue selected invoice(s) and/or credit note(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new Action<bool?>(async delegate (bool? returnValue)
                {
                    // Issuing runs only on an explicit Yes.
                    if (object.Equals(returnValue, true))
                    {
                        await IssueInvoices();
                    }
                })
            };
            this.VMService.DialogService.Confirm(messageBoxParameters);
        }

        private async Task IssueInvoices()
        {
            // All selected rows are issued in one batch request for the search request's company.
            if(this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItems != null && this.SalesInvoiceList.SelectedItems.Any())
            {
                EvraTo.Contracts.Custom.Accounts.IssueSalesInvoiceBatchRequest issueRequest = new IssueSalesInvoiceBatchRequest()
                {
                    AccountingCompanyId = this.SalesInvoiceSearchRequest.AccountingCompanyId,
                    InvoiceIds = this.SalesInvoiceList.SelectedItems.Select(si => si.InvoiceId).ToList()
                };

                AddIsBusy();
                string result = null;
                try
                {
                    // A non-blank result counts as success; a cancellation leaves result null and
                    // reports failure.
                    result = await VMService.DataService.SSFinanceAPI.IssueVesselSalesInvoiceConsolidated(issueRequest, GetCurrentCancellationToken());

                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(result))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Sales invoice issue request successfully sent for processing.");
                    // This token is the one this class registers in its constructor, so
                    // RefreshList runs here as well and searches with unchanged criteria; other
                    // registered listeners refresh too.
                    Messenger.Default.Send<VesselSalesInvoiceHeaderWrapperViewModel>(new VesselSalesInvoiceHeaderWrapperViewModel(), "Refresh vessel sales invoice list without changing search parameter");

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Sales invoice issue request failed.");
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can disapprove invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can disapprove invoice]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDisapproveInvoice()
        {
            // Reject needs exactly one row on an active company.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Disapproves the invoice.
        /// </summary>
        private void DisapproveInvoice()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any())
            {
#pragma warning disable 4014
                // Only the first selected invoice id is passed, read from the row's Entity;
                // IsRejectInvoice tells the memo dialog to act as a rejection.
                Dictionary<string, Object> parameters = new Dictionary<string, Object>
                {
                    {"InvoiceId", SalesInvoiceList.SelectedItems.Select(j => j.Entity.InvoiceId).FirstOrDefault()},
                    {"IsRejectInvoice", true}
                };
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesMemoDialog(NavigationContext, parameters);
#pragma warning restore 4014
            }
        }

        /// <summary>
        /// Determines whether this instance [can copyselected sales invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can copyselected sales invoice]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCopyselectedSalesInvoice()
        {
            // Copy needs exactly one row on an active company.
            return (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive);

        }

        /// <summary>
        /// Copies the selected sales invoice.
        /// </summary>
        private void CopySelectedSalesInvoice()
        {
            // Copy reads the company values from Parameter instead of NavParameter, so it needs
            // Parameter to be a company preview and acts only then.
            if (Parameter is AccountingCompanyPreviewWrapperViewModel && SalesInvoiceList != null && SalesInvoiceList.Any() && SalesInvoiceList.SelectedItemCount == 1)
            {
                // IsCopyInvoice with IsEdit false opens a new invoice seeded from the selected
                // invoice id.
                Dictionary<string, Object> parameters = new Dictionary<string, Object>
                {
                    {"SupplierCoyID", (Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyId},
                    {"SupplierChartID", (Parameter as AccountingCompanyPreviewWrapperViewModel).ChartHeaderId},
                    {"IsCreditNote", false},
                    {"SupplierVesselName",(Parameter as AccountingCompanyPreviewWrapperViewModel).VesselName},
                    { "BaseCurrency", (Parameter as AccountingCompanyPreviewWrapperViewModel).BaseCurrency},
                    {"LocalCurrency", (Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyDetail != null ? (Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyDetail.LocalCurrency : null},
                    {"IsEdit", false},
                    { "InvoiceHeaderId", SalesInvoiceList.SelectedItems.First().InvoiceId},
                    {"IsCopyInvoice", true}
                };
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceConsolidatedView(parameters);
            }
        }

        /// <summary>
        /// Determines whether this instance [can credit reversal].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can credit reversal]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCreditReversal()
        {
            // Reversal needs one row, an active company and a search request.
            return SalesInvoiceSearchRequest != null && SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Reverses the selected invoice with a credit note.
        /// </summary>
        private void CreditReversal()
        {

            // Needs the header attribute definitions that Refresh loads; until they are available
            // the command does nothing.
            if (this._attributeDefinitionsForInvoiceHeader != null && SalesInvoiceList != null && SalesInvoiceList.Any() &&
                SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any() && SalesInvoiceList.SelectedItemCount == 1)
            {
                var managedAttributes = new AttributeManager<TemporaryInvoiceHeaderAttribute>(this._attributeDefinitionsForInvoiceHeader, SalesInvoiceList.SelectedItems.FirstOrDefault().Attribute);
                // A row already carrying ReversedByCreditNote goes on as a partial reversal.
                var isPartialReverse = managedAttributes.AttributeExists(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote);
                // ActualInvoiceNewRework blocks reversal outright, and an existing
                // CreditNoteReversalSubmited marker blocks a second reversal; both show an error
                // and stop before any dialog opens.
                if (managedAttributes.AttributeExists(TemporaryInvoiceHeaderAttribute.ActualInvoiceNewRework))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Credit note can not be reversed.");
                    return;
                }
                else if (managedAttributes.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNoteReversalSubmited))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Reverse credit note already created for this invoice.");
                    return;
                }
                if (Parameter is AccountingCompanyPreviewWrapperViewModel)
                {
                    // The dialog receives the row's identifying fields and currency, the partial
                    // flag and the company preview itself.
                    Dictionary<string, Object> parameters = new Dictionary<string, Object>
                    {
                        {"SelectedInvoiceId", SalesInvoiceList.SelectedItems.FirstOrDefault().InvoiceId},
                        {"SelectedCustomerName", SalesInvoiceList.SelectedItems.FirstOrDefault().CustomerName},
                        { "SelectedInvoiceNo", SalesInvoiceList.SelectedItems.FirstOrDefault().InvoiceNumber},
                        { "SelectedVoucherNo", SalesInvoiceList.SelectedItems.FirstOrDefault().VoucherNumber},
                        {"InvoiceDate", SalesInvoiceList.SelectedItems.FirstOrDefault().InvoiceDate},
                        { "HeaderCurrency", SalesInvoiceList.SelectedItems.FirstOrDefault().CurrencyId},
                        { "IsPartialReverse", isPartialReverse},
                        { "AccountingCompanyPreview", Parameter}
                    };
                    VMService.ModuleNavigationService.SalesInvoicing.CreateVesConsReverseAndCreditNoteDialogView(NavigationContext, parameters);
                }
            }
        }


        /// <summary>
        /// Determines whether this instance [can attach to email].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can attach to email]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAttachToEmail()
        {
            // Needs an active company and at least one selected row with a document id; rows
            // without one do not block the command.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0
                                            && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive
                                            && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any(x => !string.IsNullOrEmpty(x.InvoiceDocumentId));
        }
        /// <summary>
        /// Attaches to email.
        /// </summary>
        private void AttachToEmail()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any())
            {
                // Rows without a document id are skipped, so a mixed selection attaches only the
                // documents that exist.
                var cloudIds = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.InvoiceDocumentId)).Select(y => y.InvoiceDocumentId).ToList();
                if (cloudIds != null && cloudIds.Any())
                {
                    // When the rows that have a customer id share exactly one distinct value, it
                    // is passed on; otherwise an empty string. Example: customers C1, C1 and a
                    // blank give C1; C1 and C2 give an empty string.
                    string externalEmail = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).Distinct().Count() == 1 ? SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).FirstOrDefault() : string.Empty;
                    VMService.ModuleNavigationService.SalesInvoicing.ConsolidatedAttachToEmailDialogView(NavigationContext, cloudIds, externalEmail);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can download document].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can download document]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDownloadDocuments()
        {
            return this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItems != null
                                                 && this.SalesInvoiceList.SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId))
                                                 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Download documents of selected invoices
        /// </summary>
        private void DownloadDocuments()
        {
            // The can-execute rule is checked again because the folder dialog and queuing below
            // rely on it.
            if (this.CanDownloadDocuments())
            {
                // The cap of 2000 counts only rows that have a document id, so a larger selection
                // with fewer documents still passes.
                if (this.SalesInvoiceList.SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId)) <= 2000)
                {
                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    var downloader = new DownloadMultipleDocumentInBackgroundHelper();
                    // Cancelling the folder dialog leaves nothing queued.
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Each row with a document becomes one entry named after its invoice
                        // number, with the company id and voucher number attached; the compressed
                        // download runs in the background and reports through the queue messages.
                        downloader.DownloadDocumentsFromCloud(new DocumentDownloadParameters()
                        {
                            Parameters = this.SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId))
                            .Select(y => new VoucherDocumentCount() { AccountingCompanyId = NavParameter.AccountingCompanyId, InvoiceDocumentId = y.InvoiceDocumentId, VoucherNo = y.VoucherNumber, UserDefinedFileName = y.InvoiceNumber, InvoiceDocumentEttId = y.InvoiceDocumentId, DocumentEtxId = "SYST00000001" }).ToList(),
                            QueueRequest = new CustomQueueRequest() { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false },
                            SelectedPath = dialog.SelectedPath,
                            DownloadStartMessage = "Documents download have been queued for processing.",
                            ServiceMethod = DocumentDownloadServiceMethod.CompressedDownload,
                            DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                            CountMessageHeader = "Vessel Sales Invoice"
                        });
                    }
                }
                else
                {
                    // The limit in the message is formatted from the same number as the check
                    // above.
                    this.VMService.DialogService.Alert(String.Format("cannot download more than {0} documents at a time.", 2000.ToString()));
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can preview invoice document].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can preview invoice document]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanPreviewInvoiceDocument()
        {
            // Print and preview both need exactly one selected row.
            return this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItemCount == 1;
        }
        /// <summary>
        /// Previews the invoice document.
        /// </summary>
        private async void PreviewInvoiceDocument()
        {

            // A new token replaces the current one before the report request.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                AddIsBusy();
                if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1)
                {
                    var currentParameter = Parameter as AccountingCompanyPreviewWrapperViewModel;
                    if (currentParameter != null && SalesInvoiceList.SelectedItems.First() != null)
                    {
                        // The service returns a request id for the queued report; it is kept in
                        // _reportRequestId for SendRequestMessenger, and a blank id is treated as
                        // failure.
                        _reportRequestId = await VMService.DataService.SSFinanceAPI.DownloadVesselSalesInvoiceDocumentConsolidated(SalesInvoiceList.SelectedItems.First().InvoiceId, token);
                        if (string.IsNullOrEmpty(_reportRequestId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                            SendRequestMessenger();
                        }
                    }
                    else
                    {
                        // This branch runs when Parameter is not a company preview or the first
                        // selected row is null.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Print template does not exists for selected Invoice.");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Sends the request messenger.
        /// </summary>
        private void SendRequestMessenger()
        {
            // Builds the queue entry that waits for the report: when ready, the file is shown,
            // opened and announced.
            CustomQueueRequest request = new CustomQueueRequest();
            request.RequestId = _reportRequestId;
            request.HideDownloadedDocumentOnUI = false;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            var selectedCompany = Parameter as AccountingCompanyPreviewWrapperViewModel;

            // Messages and short file name are set only when Parameter is present; the short name
            // is the company id, an underscore and a yyMMddHHmmss timestamp of twelve digits.
            if (Parameter != null)
            {
                request.FailureMessage = String.Format("Failed to generate vessel sales invoice report for coy {0}.",
                  selectedCompany.AccountingCompanyId);
                request.SuccessMessage = String.Format("Vessel sales invoice report generated successfully for coy {0}.",
                    selectedCompany.AccountingCompanyId);
                request.ShortFileName = selectedCompany.AccountingCompanyId + "_" + DateTime.Now.ToString("yyMMddHHmmss");
            }

            // Sent as an EntityAdded change tagged with this navigation context's ID.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(
               request, ChangeTypes.EntityAdded, NavigationContext.ID));
        }

        /// <summary>
        /// Determines whether this instance [can show invoice summary].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can show invoice summary]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanShowInvoiceSummary()
        {
            // View needs exactly one selected row.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1;
        }

        /// <summary>
        /// Shows the invoice summary.
        /// </summary>
        private void ShowInvoiceSummary()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && NavParameter != null)
            {
                // The selected row is modified in place, marked as a vessel invoice and given the
                // company base currency, before either dialog receives it.
                SalesInvoiceList.SelectedItems.First().IsVessel = true;
                SalesInvoiceList.SelectedItems.First().FunctionalCurrency = NavParameter.BaseCurrency;
                // Issued invoices open the AR invoice dialog by voucher number with no header id;
                // other statuses open the details dialog with the row itself. The memo permission
                // is read from its security key on every call.
                if (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued)
                {
                    Dictionary<string, object> param = new Dictionary<string, object>()
                    {
                        {"AccountingCompanyId", SalesInvoiceList.SelectedItems.First().AccountingCompanyId},
                        { "VoucherNo", SalesInvoiceList.SelectedItems.First().VoucherNumber},
                        { "InvoiceHeaderId", null},
                        { "AllowToCreateOrReplyToMemo", VMService.ModuleService.GetSecurityKey("SalesInvoicing", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940").Permission},
                        { "ShowVchat", false }
                    };
                    VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, param);
                }
                else
                {
                    Dictionary<string, object> parameters = new Dictionary<string, Object>()
                    {
                        {"SelectedInvoices", SalesInvoiceList.SelectedItems.First()},
                        { "IsConsolidated", true }
                    };
                    VMService.ModuleNavigationService.SalesInvoicing.SalesInvoiceDetailsDialog(NavigationContext, parameters);
                }

            }
        }

        private void ShowInvoiceSummaryByVoucher(SalesInvoiceSearchDetailViewModel para)
        {
            // Acts only in the Issued view with a non-null row; unlike ShowInvoiceSummary it
            // passes the row's ARInvoiceHeaderId and takes the company id from the search request.
            if (this._salesInvoiceSearchRequest != null && this._salesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued && para != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>()
                    {
                        {"AccountingCompanyId", this._salesInvoiceSearchRequest.AccountingCompanyId},
                        { "VoucherNo", para.VoucherNumber},
                        { "InvoiceHeaderId", para.ARInvoiceHeaderId},
                        { "AllowToCreateOrReplyToMemo", VMService.ModuleService.GetSecurityKey("SalesInvoicing", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940").Permission},
                        { "ShowVchat", false }
                    };
                VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Determines whether this instance [can create memo].
        /// </summary>
        /// <returns>
        ///        <c>true</c> if this instance [can create memo]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCreateMemo()
        {
            // A memo needs exactly one row on an active company.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && NavParameter != null && NavParameter.Entity != null && !NavParameter.Entity.IsInactive;
        }

        /// <summary>
        /// Creates the memo.
        /// </summary>
        private void CreateMemo()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItemCount == 1)
            {
#pragma warning disable 4014
                // Passes the first selected invoice id and its status description; the two
                // arguments between them are fixed to null and false.
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselMemoDialog(
                    NavigationContext, SalesInvoiceList.SelectedItems.Select(x => x.InvoiceId)
                    .FirstOrDefault(), null, false, SalesInvoiceList.SelectedItems.Select(y => y.InvoiceStatusDescription).FirstOrDefault());
#pragma warning restore 4014
            }
        }

        #endregion CommandMethods

        #region Export Sales Invoice List

        /// <summary>
        /// Determines whether this instance [can export] the specified input.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can export] the specified input; otherwise, <c>false</c>.
        /// </returns>
        public bool CanExport(VGridView input)
        {
            // Export is offered whenever the list holds rows.
            return SalesInvoiceList != null && SalesInvoiceList.Any();
        }

        /// <summary>
        /// Exports the specified grid.
        /// </summary>
        /// <param name="grid">The grid.</param>
        private async void Export(VGridView grid)
        {

            // The file name combines the company, the status and the local date and time. The time
            // parts are not zero-padded, for example 9-5-3. Any '/' or '\' in the short date
            // becomes '-'.
            string fileName = "SalesInvoice(s)_" + NavParameter.AccountingCompanyId + "_(" + EnumsHelper.GetDescription(SalesInvoiceSearchRequest.Status) +
                ")_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-") + " " + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;

            // The sheet header holds the company display name and, after a line break, the status
            // description.
            string header = "SALES INVOICES  -  " + NavParameter.AccountingCompanyDisplay + " \n Status  -  " + EnumsHelper.GetDescription(SalesInvoiceSearchRequest.Status);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // ExportGridHelper turns the grid's rows and columns into a workbook under this
            // header; its two flags are passed as true and false.
            var workbook = ExportGridHelper.CreateWorkbook(grid, header, true, false);

            formatProvider.Export(workbook, stream);
            // Export leaves the stream at its end, so it is rewound for the download step to read
            // from the start.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();

            response.ByteStream = stream;
            // The identifier is the file name plus the provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();
            string path = null;
            try
            {
                // ProcessDocumentDownload receives the stream and returns a path; a blank path or
                // a cancellation skips the alert and the opening of the file.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.DataExportedSuccessfully);
                // Process.Start opens the file with the program associated with its extension.
                System.Diagnostics.Process.Start(path);
            }


        }



        #endregion Export Sales Invoice List

        #region Invoice Attachments
        /// <summary>
        /// Determines whether this instance [can show attachments].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can show attachments]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanShowAttachments()
        {
            // The attachments toggle needs exactly one selected row.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItemCount == 1;
        }
        /// <summary>
        /// Shows the attachments.
        /// </summary>
        private void ShowAttachments()
        {
            if (SideDetailsView != null)
            {
                // Flips visibility only; the panel's content follows the selection messages.
                this.SideDetailsView.IsVisible = !this.SideDetailsView.IsVisible;
            }
        }
        #endregion Invoice Attachments

        #region Issued Document (.pdf)

        /// <summary>
        /// Shows the issued document.
        /// </summary>
        private async void ShowIssuedDocument(SalesInvoiceSearchDetailViewModel salesInvoiceSelected)
        {
            // Rows without a document id are ignored; a new token replaces the current one before
            // downloading.
            if (salesInvoiceSelected != null && !string.IsNullOrEmpty(salesInvoiceSelected.InvoiceDocumentId))
            {
                this.ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                
                AddIsBusy();
                string path = string.Empty;
                try
                {
                    // Fetches the document by its id and returns a local path; the middle argument
                    // is passed as null.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest()
                    {
                        EttId = salesInvoiceSelected.InvoiceDocumentId
                    }, null, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
            }
        }

        #endregion Issued Document (.pdf)

        #region DocumentList
        /// <summary>
        /// Shows the document list.
        /// </summary>
        /// <param name="salesInvoiceSelected">The sales invoice selected.</param>
        private void ShowDocumentList(SalesInvoiceSearchDetailViewModel salesInvoiceSelected)
        {
            // Selecting the row first lets the selection callback load that invoice into the
            // panel, which is then forced visible.
            SalesInvoiceList.SelectedItem = salesInvoiceSelected;
            this.SideDetailsView.IsVisible = true;
        }
        #endregion DocumentList
        #region context menu
        /// <summary>
        /// Initialises the context menu.
        /// </summary>
        private void InitialiseContextMenu()
        {
            // The previous menu's items are cleaned up before a new collection is built.
            CleanupContextMenu();
            // Nothing is built until Refresh has created a list.
            if (SalesInvoiceList != null)
            {
                this.ContextMenu = new SpecialisedObservableCollection<MenuItem>();
                // Every item is added on each rebuild and only IsVisible changes below. Labels are
                // matched exactly, so 'Edit ' with its trailing space must match the strings in
                // the status branches.
                this.ContextMenu.Add(new MenuItem("Edit ", null, "EditGeometry", EditInvoiceCommand));
                this.ContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", DeleteInvoiceCommand));
                this.ContextMenu.Add(new MenuItem("Request Approval", null, "AuthorisationPendingGeometry", RequestApprovalCommand));
                this.ContextMenu.Add(new MenuItem("Approve", null, "CheckGeometry", ApproveCommand));
                this.ContextMenu.Add(new MenuItem("Issue", null, "IssueInvoiceGeometry", IssueCommand));
                this.ContextMenu.Add(new MenuItem("Reject", null, "CloseGeometry", DisapproveInvoiceCommand));
                this.ContextMenu.Add(new MenuItem("Copy", null, "CopyGeometry", CopyInvoiceCommand));
                this.ContextMenu.Add(new MenuItem("Attach To Email", null, "EMailGeometry", AttachToEmailCommand));
                this.ContextMenu.Add(new MenuItem("Print", null, "PrintGeometry", PreviewInvoiceCommand));
                this.ContextMenu.Add(new MenuItem("Preview", null, "PrintGeometry", PreviewDocumentCommand));
                this.ContextMenu.Add(new MenuItem("View", null, "ViewGeometry", InvoiceSummaryCommand));
                this.ContextMenu.Add(new MenuItem("Create Memo", null, "PlusGeometry", CreateMemoCommand));
                this.ContextMenu.Add(new MenuItem() { Label = "Download Documents", Command = DownloadDocumentsCommand, Icon = "DownloadGeometry" });
                this.ContextMenu.Add(new MenuItem() { Label = "Reverse Invoice", Command = ReverseInvoiceCommand, Icon = "ReverseAndCreateCreditNoteGeometry" });
                this.ContextMenu.Add(new MenuItem("Regenerate", null, "AttachmentGeometry", RegenerateDocCommand));

                // All toolbar flags start false and View starts true; each status branch then
                // turns on what the permissions allow.
                this.IsReverseInvoiceVisible = this.ShowAttachmentsVisible = this.AttachToEmailMenuVisible = this.ApproveMenuVisible = this.RequestApprovalMenuVisible = this.EditInvoiceMenuVisible = this.PrintInvoiceMenuVisible = this.CreateMemoVisible = this.CopyInvoiceMenuVisible = this.DisapproveMenuVisible = this.IssueMenuVisible = this.DeleteInvoiceMenuVisible = false;
                List<string> visibleItems = new List<string>() { "View" };
                this.ViewMenuVisible = true;
                this.IsRegenerateDocVisible = false;
                // Approved allows copy, memo, delete and issue; Awaiting Approval allows edit,
                // copy, memo, reject, approve and delete; Draft allows edit, copy, request
                // approval, delete and memo; Issued allows copy, email, download, reversal, memo
                // and regeneration; Rejected allows edit, request approval, delete, memo and
                // approve. Each depends on its permission flag, and Print is added in every listed
                // status.
                switch (SalesInvoiceSearchRequest.Status)
                {
                    case SalesInvoiceStatus.Approved:

                        if (_isAllowCreateEditInv)
                        {
                            visibleItems.Add("Copy");
                            this.CopyInvoiceMenuVisible = true;
                        }

                        if (_isAllowCreateMemo)
                        {
                            visibleItems.Add("Create Memo");
                            this.CreateMemoVisible = true;
                        }

                        if (_isAllowDeleteInv)
                        {
                            visibleItems.Add("Delete");
                            this.DeleteInvoiceMenuVisible = true;
                        }
                        if (_isAllowIssueInv)
                        {
                            visibleItems.Add("Issue");
                            this.IssueMenuVisible = true;
                        }
                        visibleItems.Add("Print");
                        // Show attachments is turned on in every listed status except Issued,
                        // while print is on in all of them.
                        this.ShowAttachmentsVisible = this.PrintInvoiceMenuVisible = true;
                        break;

                    case SalesInvoiceStatus.AwaitingApproval:
                        if (_isAllowCreateEditInv)
                        {
                            // The trailing space in 'Edit ' matches the label used when the item
                            // was added.
                            visibleItems.AddRange(new List<string>() { "Edit ", "Copy" });
                            this.CopyInvoiceMenuVisible = this.EditInvoiceMenuVisible = true;
                        }

                        if (_isAllowCreateMemo)
                        {
                            visibleItems.Add("Create Memo");
                            this.CreateMemoVisible = true;
                        }

                        if (_isAllowRejectInv)
                        {
                            visibleItems.Add("Reject");
                            this.DisapproveMenuVisible = true;
                        }
                        if (_isAllowApproveInv)
                        {
                            visibleItems.Add("Approve");
                            this.ApproveMenuVisible = true;
                        }
                        if (_isAllowDeleteInv)
                        {
                            visibleItems.Add("Delete");
                            this.DeleteInvoiceMenuVisible = true;
                        }
                        visibleItems.Add("Print");
                        this.ShowAttachmentsVisible = this.PrintInvoiceMenuVisible = true;
                        break;

                    case SalesInvoiceStatus.Draft:
                        if (_isAllowCreateEditInv)
                        {
                            visibleItems.AddRange(new List<string>() { "Edit ", "Copy", "Request Approval" });
                            this.CopyInvoiceMenuVisible = this.EditInvoiceMenuVisible = this.RequestApprovalMenuVisible = true;
                        }

                        if (_isAllowDeleteInv)
                        {
                            visibleItems.Add("Delete");
                            this.DeleteInvoiceMenuVisible = true;
                        }

                        if (_isAllowCreateMemo)
                        {
                            visibleItems.Add("Create Memo");
                            this.CreateMemoVisible = true;
                        }

                        visibleItems.Add("Print");
                        this.ShowAttachmentsVisible = this.PrintInvoiceMenuVisible = true;
                        break;

                    case SalesInvoiceStatus.Issued:
                        if (_isAllowCreateEditInv)
                        {
                            // Email, download and reversal are tied to the create/edit permission,
                            // not to separate keys.
                            visibleItems.AddRange(new List<string>() { "Copy", "Attach To Email", "Download Documents", "Reverse Invoice" });
                            this.IsReverseInvoiceVisible = this.AttachToEmailMenuVisible = this.CopyInvoiceMenuVisible = true;
                        }

                        if (_isAllowCreateMemo)
                        {
                            visibleItems.Add("Create Memo");
                            this.CreateMemoVisible = true;
                        }
                        visibleItems.Add("Print");
                        this.PrintInvoiceMenuVisible = true;

                        // Regeneration has its own security key, read on each rebuild instead of
                        // in the constructor.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "C2AFE98E-256E-49A2-9F69-380ECD71F0EA").Permission)
                        {
                            visibleItems.Add("Regenerate");
                            this.IsRegenerateDocVisible = true;
                        }
                        break;

                    case SalesInvoiceStatus.Rejected:
                        if (_isAllowCreateEditInv)
                        {
                            visibleItems.AddRange(new List<string>() { "Edit ", "Request Approval" });
                            this.EditInvoiceMenuVisible = this.RequestApprovalMenuVisible = true;
                        }
                        if (_isAllowDeleteInv)
                        {
                            visibleItems.Add("Delete");
                            this.DeleteInvoiceMenuVisible = true;
                        }

                        if (_isAllowCreateMemo)
                        {
                            visibleItems.Add("Create Memo");
                            this.CreateMemoVisible = true;
                        }
                        if (_isAllowApproveInv)
                        {
                            visibleItems.Add("Approve");
                            this.ApproveMenuVisible = true;
                        }
                        visibleItems.Add("Print");
                        this.ShowAttachmentsVisible = this.PrintInvoiceMenuVisible = true;
                        break;

                    default:
                        // An unlisted status hides every context menu item, View included.
                        visibleItems = new List<string>();
                        break;
                }

                // Each item is visible only when its label appears in visibleItems.
                this.ContextMenu.ToList().ForEach(x => x.IsVisible = visibleItems.Any(a => x.Label.Equals(a)));
                // The side panel's own items are appended after the visibility pass, so the pass
                // leaves their IsVisible as it is.
                if (this.SideDetailsView.ShowDetailsMenu != null && this.SideDetailsView.ShowDetailsMenu.Any())
                {
                    this.ContextMenu.AddRange(this.SideDetailsView.ShowDetailsMenu);
                }
            }
        }
        #endregion context menu

        #region Utilities

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Reading each command property creates the command if needed, so these checks pass
            // and every listed command re-queries its can-execute rule. CreateMemo is raised
            // through its field, which the property read has just filled.
            if (EditInvoiceCommand != null) { EditInvoiceCommand.RaiseCanExecuteChanged(); }
            if (DeleteInvoiceCommand != null) { DeleteInvoiceCommand.RaiseCanExecuteChanged(); }
            if (RequestApprovalCommand != null) { RequestApprovalCommand.RaiseCanExecuteChanged(); }
            if (IssueCommand != null) { IssueCommand.RaiseCanExecuteChanged(); }
            if (ApproveCommand != null) { ApproveCommand.RaiseCanExecuteChanged(); }
            if (DisapproveInvoiceCommand != null) { DisapproveInvoiceCommand.RaiseCanExecuteChanged(); }
            if (CopyInvoiceCommand != null) { CopyInvoiceCommand.RaiseCanExecuteChanged(); }
            if (AttachToEmailCommand != null) { AttachToEmailCommand.RaiseCanExecuteChanged(); }
            if (PreviewInvoiceCommand != null) { PreviewInvoiceCommand.RaiseCanExecuteChanged(); }
            if (InvoiceSummaryCommand != null) { InvoiceSummaryCommand.RaiseCanExecuteChanged(); }
            if (CreateMemoCommand != null) { _createMemoCommand.RaiseCanExecuteChanged(); }
            if (CreateInvoiceCommand != null) { CreateInvoiceCommand.RaiseCanExecuteChanged(); }
            if (CreateCreditInvoiceCommand != null) { CreateCreditInvoiceCommand.RaiseCanExecuteChanged(); }
            if (BatchProcessingCommand != null) { BatchProcessingCommand.RaiseCanExecuteChanged(); }
            if (DownloadDocumentsCommand != null) { DownloadDocumentsCommand.RaiseCanExecuteChanged(); }
            if (ExportCommand != null) { ExportCommand.RaiseCanExecuteChanged(); }
            if (ReverseInvoiceCommand != null) { ReverseInvoiceCommand.RaiseCanExecuteChanged(); }
            if (ShowAttachmentsCommand != null) { ShowAttachmentsCommand.RaiseCanExecuteChanged(); }
            if (PreviewDocumentCommand != null) { PreviewDocumentCommand.RaiseCanExecuteChanged(); }
            if (RegenerateDocCommand != null) { RegenerateDocCommand.RaiseCanExecuteChanged(); }
            if (ClearFilterCommand != null) { ClearFilterCommand.RaiseCanExecuteChanged(); }
        }

        private void ResetInvoiceDetails()
        {
            if (this.SalesInvoiceList != null)
            {
                // Cleanup runs before the reference is dropped; a search running after this finds
                // SalesInvoiceList null and skips the reload.
                this.SalesInvoiceList.Cleanup();
                this.SalesInvoiceList = null;
            }
            if (this.SideDetailsView != null)
            {
                // The panel is hidden and disabled so nothing from the previous company stays
                // shown.
                this.SideDetailsView.IsVisible = false;
                this.SideDetailsView.IsEnabled = false;
            }
            if (this.NavigationContext != null)
            {
                // Clearing the dirty flag keeps a refresh from being treated as unsaved changes.
                this.NavigationContext.ClearIsDirty();
            }
        }

        private void OnRefreshComplete()
        {
            // After a reload, the invoice remembered by RefreshInvoiceList is reselected and the
            // side panel shown if it is still listed; the id is then cleared so later reloads do
            // not reselect it. If it is no longer listed, the id stays remembered.
            if (this.SalesInvoiceList != null && this.SalesInvoiceList.Any(x => x.InvoiceId == this._previousSelectedItemInvoiceId) && !string.IsNullOrEmpty(this._previousSelectedItemInvoiceId) && this.SideDetailsView != null)
            {
                this.SalesInvoiceList.SelectedItem = this.SalesInvoiceList.Where(x => x.InvoiceId == this._previousSelectedItemInvoiceId).First();
                this.SideDetailsView.IsVisible = true;
                this._previousSelectedItemInvoiceId = string.Empty;
            }
            // The rows have changed, so the can-execute rules are re-queried even when nothing is
            // reselected.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the selected columns number.
        /// </summary>
        public void SetSelectedColumnsNumber()
        {
            // Each checkbox maps to one fetch flag on the request; enum values not listed here
            // change no flag. The selected count is stored on the collection and a new search
            // picks up the flags.
            if (this.AdditionalColumnsWrapper != null)
            {
                foreach (var item in this.AdditionalColumnsWrapper)
                {
                    if (item.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.ResponsibleOffice)
                    {
                        SalesInvoiceSearchRequest.FetchResponsibleOffice = item.IsSelected;
                    }

                    if (item.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.ManagementType)
                    {
                        SalesInvoiceSearchRequest.FetchManagementType = item.IsSelected;
                    }

                    if (item.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.Owner)
                    {
                        SalesInvoiceSearchRequest.FetchOwner = item.IsSelected;
                    }

                    if (item.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.Vessel)
                    {
                        SalesInvoiceSearchRequest.FetchVessel = item.IsSelected;
                    }
                }
                this.AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Count(x => x.IsSelected);
                Search();
            }
        }

        /// <summary>
        /// Refreshes the after save invoice.
        /// </summary>
        /// <param name="savedInvoice">The saved invoice.</param>
        void RefreshAfterSaveInvoice(CreateVesselSalesInvoiceConsolidatedViewModel savedInvoice)
        {
            // A saved invoice triggers a full Refresh with the current parameter, which rebuilds
            // the list and resets the side panel.
            Refresh(Parameter);
        }

        /// <summary>
        /// Updates the invoice attribute.
        /// </summary>
        /// <param name="actionToPerform">The action to perform.</param>
        /// <returns></returns>
        private async Task UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute actionToPerform)
        {
            // Works on every selected row; with none selected, no call is made and no message
            // appears.
            var invoicesTobeUpdate = SalesInvoiceList.SelectedItems.ToList();
            List<string> selectedInvoiceIds = invoicesTobeUpdate.Select(invoice => invoice.InvoiceId).ToList();
            if (selectedInvoiceIds.Any())
            {
                // The current token is released and then read again for this call.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                Dictionary<string, List<string>> failedInvoice = null;
                AddIsBusy();
                try
                {
                    failedInvoice = await VMService.DataService.SSFinanceAPI.ChangeConsolidatedVesSalesInvoiceAttribute(
                        new EvraTo.Contracts.Custom.Accounts.ChangeAttributesForSalesRequest()
                        {
                            InvoiceIds = selectedInvoiceIds,
                            UpdateToStatus = actionToPerform,
                            Comment = null
                        }, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result, as after a cancellation, shows nothing. Otherwise each entry's
                // list holds failures: all null or empty means full success, worded for request
                // approval or, for any other action, approval; any entry with items opens the
                // status change summary dialog with the whole dictionary.
                if (failedInvoice != null)
                {
                    if (failedInvoice.All(x => x.Value == null || !x.Value.Any()))
                    {
                        if (actionToPerform == TemporaryInvoiceHeaderAttribute.RequestedForApproval)
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Concat("Invoice(s) requested for approval successfully."));
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Concat("Invoice(s) approved successfully."));
                        }
                    }
                    else
                    {
                        VMService.ModuleNavigationService.SalesInvoicing.NavigateStatusChangeSummaryDialogView(NavigationContext, failedInvoice, actionToPerform);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the invoice list.
        /// </summary>
        /// <param name="invoiceId">The invoice id.</param>
        private void RefreshInvoiceList(string invoiceId)
        {
            // A non-blank id is remembered for OnRefreshComplete to reselect; blank or null keeps
            // any id remembered earlier.
            if (!String.IsNullOrWhiteSpace(invoiceId))
            {
                _previousSelectedItemInvoiceId = invoiceId;
            }
            Search();
        }

        /// <summary>
        /// Refreshes the list.
        /// </summary>
        /// <param name="param">Invoice wrapper object.</param>
        private void RefreshList(VesselSalesInvoiceHeaderWrapperViewModel param)
        {
            // A null wrapper passes null, which only runs a search.
            RefreshInvoiceList(param?.InvId);
        }

        /// <summary>
        /// Gets the sales invoicing status count.
        /// </summary>
        private async Task getSalesInvoicingStatusCount(CancellationToken token)
        {
            // The count is for Awaiting Approval within the From/To window, whatever status is
            // being viewed; a null result or a cancellation sets 0.
            int? result = null;

            EvraTo.Framework.Common.Model.Finance.SalesInvAwaitingApprovalCountRequest request = new EvraTo.Framework.Common.Model.Finance.SalesInvAwaitingApprovalCountRequest
            {
                CoyId = _coy_Id,
                FromInvoiceDate = this.FromDate,
                ToInvoiceDate = this.ToDate,
                Status = SalesInvoiceStatus.AwaitingApproval
            };
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetSalesInvConsAwaitingApprovalCount(request, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.HasValue)
            {
                this.AwaitingApprovalCount = result.Value;
            }
            else
            {
                this.AwaitingApprovalCount = 0;
            }
        }

        /// <summary>
        /// Previews the document document.
        /// </summary>
        private void PreviewDocumentDocument()
        {
            // Preview opens a view for the single selected invoice id.
            if (SalesInvoiceList != null && SalesInvoiceList.Any() && SalesInvoiceList.SelectedItemCount == 1)
            {
                VMService.ModuleNavigationService.SalesInvoicing.InvoiceConsolidatedPreviewDocumentView(this.NavigationContext, SalesInvoiceList.SelectedItems.FirstOrDefault().InvoiceId);
            }
        }

        /// <summary>
        /// Gets the attribute value.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetAttributeValue(CancellationToken token)
        {
            try
            {
                // Unlike GetAttribute, this reloads the definitions on every Refresh; they feed
                // EditSelectedSalesInvoice and CreditReversal.
                this._attributeDefinitionsForInvoiceHeader = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("VesInvHeader", token);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Determines whether this instance [can regenerate documents].
        /// </summary>
        /// <returns></returns>
        private bool CanRegenerateDocuments()
        {
            // Regeneration is offered only when every selected row lacks a document id; one row
            // that has a document disables it.
            return this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItems != null
                                                 && this.SalesInvoiceList.SelectedItems.Any()
                                                 && this.SalesInvoiceList.SelectedItems.All(x => string.IsNullOrWhiteSpace(x.InvoiceDocumentId));
        }

        /// <summary>
        /// Regenerates the documents.
        /// </summary>
        private async void RegenerateDocuments()
        {
            // The can-execute checks are repeated, plus a search request, before a new token is
            // created.
            if (this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItems != null
                                                 && this.SalesInvoiceList.SelectedItems.Any() && this.SalesInvoiceSearchRequest != null)
            {
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                // Uses the issue batch request shape with the company id from the search request
                // and all selected invoice ids.
                EvraTo.Contracts.Custom.Accounts.IssueSalesInvoiceBatchRequest issueRequest = new IssueSalesInvoiceBatchRequest()
                {
                    AccountingCompanyId = this.SalesInvoiceSearchRequest.AccountingCompanyId,
                    InvoiceIds = this.SalesInvoiceList.SelectedItems.Select(x => x.InvoiceId).ToList()
                };
                string requestId = null;
                AddIsBusy();
                try
                {
                    requestId = await VMService.DataService.AccountsServiceCoreAPI.RegenerateConsolidatedSalesDocument(issueRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A non-blank request id counts as success; a cancellation reports failure.
                if (!string.IsNullOrWhiteSpace(requestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Sales invoice regenerate document request successfully sent for processing.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Sales invoice regenerate document request failed.");
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can clear filters] the specified data grid.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can clear filters] the specified data grid; otherwise, <c>false</c>.
        /// </returns>
        private bool CanClearFilters(VGridView dataGrid)
        {
            // Clearing filters needs only a grid.
            return dataGrid != null;
        }

        /// <summary>
        /// Clears the filters.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while each column's filters are cleared, so the grid
                // reacts once on resume instead of once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (Telerik.Windows.Controls.GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Called when [queue response received].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CustomQueueResponse"/> instance containing the event data.</param>
        void OnQueueResponseReceived(Object sender, CustomQueueResponse e)
        {
            // Queue responses reload the list only in the Approved and Issued views, with no
            // invoice to reselect.
            if (this.SalesInvoiceSearchRequest != null && (this.SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Approved || this.SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued))
            {
                RefreshInvoiceList(null);
            }
        }

        /// <summary>
        /// Cleanups the context menu.
        /// </summary>
        private void CleanupContextMenu()
        {
            if (_contextMenu != null)
            {
                // Each menu item is cleaned up before the collection is dropped, except the side
                // panel's own items, which InitialiseContextMenu adds again after the next search.
                var sideDetailsMenu = this._sideDetailsView != null && this._sideDetailsView.ShowDetailsMenu != null ? this._sideDetailsView.ShowDetailsMenu.ToList() : new List<MenuItem>();
                this._contextMenu.Where(menu => !sideDetailsMenu.Contains(menu)).ToList().ForEach(menu => menu.Cleanup());
                _contextMenu = null;
            }
        }

        /// <summary>
        /// Cleanup the current instance
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering uses the same tokens and handlers as the constructor. Without the
            // event removal below, the notification service would keep a reference and call
            // OnQueueResponseReceived after cleanup.
            Messenger.Default.Unregister<CreateVesselSalesInvoiceConsolidatedViewModel>(this, "CreateVesselSalesInvoiceConsolidatedViewModel", RefreshAfterSaveInvoice);
            Messenger.Default.Unregister<VesselSalesInvoiceHeaderWrapperViewModel>(this, "Refresh vessel sales invoice list without changing search parameter", RefreshList);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= this.OnQueueResponseReceived;
            // The context menu is cleaned before the side panel, because CleanupContextMenu reads
            // the panel's ShowDetailsMenu to skip its items.
            CleanupContextMenu();
            if (this._invoicingActions != null) { this._invoicingActions.Cleanup(); this._invoicingActions = null; }
            if (this._attributeList != null) { this._attributeList.Clear(); this._attributeList = null; }
            if (this._salesInvoiceSearchRequest != null) { _salesInvoiceSearchRequest.Cleanup(); _salesInvoiceSearchRequest = null; }
            if (this._salesInvoiceList != null) { _salesInvoiceList.Cleanup(); _salesInvoiceList = null; }
            if (this._sideDetailsView != null) { _sideDetailsView.Cleanup(); _sideDetailsView = null; }
            if (this._documentList != null) { this._documentList.Clear(); this._documentList = null; }
            if (this._deletedInvoices != null) { this._deletedInvoices = null; }
            if (this._attributeDefinitionsForInvoiceHeader != null) { this._attributeDefinitionsForInvoiceHeader.Clear(); this._attributeDefinitionsForInvoiceHeader = null; }
            // The command fields are nulled; reading a command property afterwards would build a
            // new command.
            _actions = null;
            _batchProcessingCommand = null;
            _createInvoiceCommand = null;
            _createCreditInvoiceCommand = null;
            _editInvoiceCommand = null;
            _deleteInvoiceCommand = null;
            _requestApprovalCommand = null;
            _approveCommand = null;
            _issueCommand = null;
            _disapproveInvoiceCommand = null;
            _copyInvoiceCommand = null;
            _reverseInvoiceCommand = null;
            _attachedToEmailCommand = null;
            _downloadDocumentsCommand = null;
            _previewInvoiceCommand = null;
            _previewDocumentCommand = null;
            _invoiceSummaryCommand = null;
            _createMemoCommand = null;
            _exportCommand = null;
            _showAttachmentsCommand = null;
            _additionalColumnCheckUnchecked = null;
            _showDocumentListCommand = null;
            _showIssuedDocumentCommand = null;
            _regenerateDocCommand = null;
            _searchCommand = null;
            _clearFilterCommand = null;
            _invoiceSummaryByVoucherCommand = null;
            // base.Cleanup runs last, after this class has released its own members.
            base.Cleanup();
        }
        #endregion utilities
    }
}
