/*
 * Searches a company's general ledger vouchers in a dialog and runs actions on the selected one:
 * copy, edit, view, undo or reverse, approve/reject, delete, print, export to XLSX, and seeding a
 * recurring journal. Refresh reads the company details, preview and a title from its navigation
 * parameter; the title fixes the status filter, the mode flags that switch actions on, and the
 * journal types offered, then SetDeafultSearchParameter fills the filters and Search builds a
 * fresh CopyEditTransactionCollectionViewModel from a SearchVoucherRequest. The collection's
 * selected row drives the can-execute checks, which RaiseCommandChanges re-queries. Undo opens a
 * posting-date view whose callback, PostingDateAppliedForUndo or EntityPostingDateAppliedForUndo,
 * calls the server; Entity companies use separate services, permission keys and document steps
 * throughout. A bool message with the "Refresh" token reruns the search, and Cleanup releases
 * commands, lists and that registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.Diagnostics;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using Constants = EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// Class CopyEditTransactionDialogViewModel.
    /// Implements the <see cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class CopyEditTransactionDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Command fields are created on first read of their properties and set back to null in
        /// Cleanup; RaiseCommandChanges reads several of them through the fields, so those are only
        /// re-queried once they exist.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _voucherNumberChangedCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _clearCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateVoucherCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _deleteVoucherCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateViewVoucherCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _undoVoucherCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _doubleClickCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _printCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<VGridView> _exportCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _scheduleRecurringJournalsCommand;

        /// <summary>
        /// Set by PrintReport from the queue call and read by SendRequestMessenger, so the message
        /// sent after a print carries whatever id was last stored here.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Status filter passed to every search: Refresh sets it to null, meaning no status filter,
        /// for the copy, edit, undo, reverse and unrecognised titles, and to a one-element list for
        /// the draft, awaiting approval and rejected titles. ScheduleRecurringJournals also reads
        /// its first entry.
        /// </summary>
        private List<GLVoucherStatus> _searchedVoucherStatus;

        /// <summary>
        /// Filled by ExecuteDelete just before a non-Entity draft voucher is deleted and consumed
        /// by DeleteVoucherDocuments, which removes each listed document from the document store.
        /// </summary>
        private List<GltransactionLineLevelDocument> _lineLevelDocuments;

        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Mode flags written by Refresh from the dialog title; together they decide the context
        /// menu, the toolbar visibility, the double-click behaviour and the calling view chosen in
        /// NavigateToLedger.
        /// </summary>
        private bool _isExportVisible;
        private bool _isCopyVoucher;
        private bool _isPrintActionVisible;
        private bool _isEditVoucher;
        private bool _isUndoVoucher;
        private bool _isDelete;
        private bool _isViewVoucher;
        private bool _isApproveReject;
        /// <summary>
        /// Company id used in every search, undo, document and rate request; copied from CoyId in
        /// Refresh, so it stays unset until Refresh has received company details.
        /// </summary>
        private string _accountingCompanyId;

        private CopyEditTransactionCollectionViewModel _voucherList;
        private AccCompanyDetail _accoutingCompanyDetails;
        private AccountingCompanyPreview _accCompPreview;   
        private List<JournalType> _voucherTypeList;
        private JournalType? _selectedJournalType;
        private string _searchVoucherNumber;
        private string _undoCommandTitle;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Lower bound for FromDate, enforced by the FromDate setter; Refresh computes it from the
        /// 18-month window and the vessel management start dates, and moves it depending on the
        /// title and company type.
        /// </summary>
        private DateTime? _selectableStartDate;
        /// <summary>
        /// One-shot flag for NavigateToLedger: when set, the voucher opens read-only and the dialog
        /// stays open; NavigateToLedger clears it at the end of every call that finds an entity on
        /// the selected row.
        /// </summary>
        private bool _isUndoViewVoucher;
        /// <summary>
        /// Nullable grouping choice; a null is sent to the server as false and makes Search label
        /// the date column as created-on.
        /// </summary>
        private bool? _isGroupedByTransactionDate;
        private string _gridDateHeader;
        private bool _isTransactionDate;
        private bool _isRejectVouchers;
        private bool _isScheduleRecurringJournalsVisible;
        /// <summary>
        /// Allowed upload extensions loaded by GetAllowedExtension; SaveHeaderDocument matches each
        /// file's extension against this list.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudExtensionDetails;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the voucher number changed command.
        /// </summary>
        /// <value>The voucher number changed command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand VoucherNumberChangedCommand
        {
            get
            {
                // Only re-queries SearchCommand's can-execute; it does not run a search itself.
                return _voucherNumberChangedCommand ?? (_voucherNumberChangedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                {
                    SearchCommand?.RaiseCanExecuteChanged();
                }));
            }
        }
        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>The search command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                // Created once on first read; CanSearch is re-queried through RaiseCommandChanges,
                // which the filter setters call and which is handed to each voucher collection.
                return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// Gets the clear command.
        /// </summary>
        /// <value>The clear command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand ClearCommand
        {
            get
            {
                // Clearing resets all filters to their defaults through SetDeafultSearchParameter,
                // which also reruns the search when a journal type list exists.
                return _clearCommand ?? (_clearCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SetDeafultSearchParameter));
            }
        }

        /// <summary>
        /// Gets the navigate voucher command.
        /// </summary>
        /// <value>The navigate voucher command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateVoucherCommand
        {
            get
            {
                // Shared by the Copy, Approve/Reject and Edit menu items and by the
                // correcting-entry confirmation; NavigateToLedger picks the target view from the
                // mode flags and the title, not from which item was clicked.
                return _navigateVoucherCommand ?? (_navigateVoucherCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToLedger, CanNavigateToLedger));
            }
        }

        /// <summary>
        /// Gets the delete voucher command.
        /// </summary>
        /// <value>The delete voucher command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand DeleteVoucherCommand
        {
            get
            {
                // Delete asks for confirmation before ExecuteDelete runs.
                return _deleteVoucherCommand ?? (_deleteVoucherCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Delete, CanDelete));
            }
        }

        /// <summary>
        /// Gets the navigate view voucher command.
        /// </summary>
        /// <value>The navigate view voucher command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateViewVoucherCommand
        {
            get
            {
                // Opens the selected voucher read-only through NavigateToLedger; its can-execute
                // needs only a selected row, so viewing works even when the company preview is
                // inactive.
                return _navigateViewVoucherCommand ?? (_navigateViewVoucherCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToViewVoucher, CanNavigateToViewVoucher));
            }
        }
        
        public GalaSoft.MvvmLight.Command.RelayCommand UndoVoucherCommand
        {
            get
            {
                // Shares CanNavigateToLedger with NavigateVoucherCommand, so the FQ and
                // inactive-company rules also disable undo; the lambda awaits UndoVoucher, which
                // opens the posting-date view.
                return _undoVoucherCommand ?? (_undoVoucherCommand = new GalaSoft.MvvmLight.Command.RelayCommand(async()=>await UndoVoucher(), CanNavigateToLedger));
            }
        }

        /// <summary>
        /// Gets the double click command.
        /// </summary>
        /// <value>The double click command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand DoubleClickCommand
        {
            get
            {
                // Executes only when CanDoubleClick holds, which requires edit mode and a selected
                // row.
                return _doubleClickCommand ?? (_doubleClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(DoubleClick, CanDoubleClick));
            }
        }

        /// <summary>
        /// Gets the print command.
        /// </summary>
        /// <value>The print command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand PrintCommand
        {
            get
            {
                // ExecutePrint starts the asynchronous print request and returns at once.
                return _printCommand ?? (_printCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ExecutePrint, CanExecutePrint));
            }
        }

        /// <summary>
        /// Gets the export command.
        /// </summary>
        /// <value>The export command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // The grid to export is passed in as the command parameter; this command has no
                // can-execute check.
                return _exportCommand ?? (_exportCommand = new GalaSoft.MvvmLight.Command.RelayCommand<VGridView>(Export));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ScheduleRecurringJournalsCommand
        {
            get
            {
                // Enabled only for an RA or OE voucher of an active company, as checked in
                // CanScheduleRecurringJournals.
                return _scheduleRecurringJournalsCommand ?? (_scheduleRecurringJournalsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ScheduleRecurringJournals, CanScheduleRecurringJournals));
            }
        }

        /// <summary>
        /// Gets or sets the context menu.
        /// </summary>
        /// <value>The context menu.</value>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is export visible.
        /// </summary>
        /// <value><c>true</c> if this instance is export visible; otherwise, <c>false</c>.</value>
        public bool IsExportVisible
        {
            get { return _isExportVisible; }
            set { Set(() => IsExportVisible, ref _isExportVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can copy voucher.
        /// </summary>
        /// <value><c>true</c> if this instance can copy voucher; otherwise, <c>false</c>.</value>
        public bool IsCopyVoucher
        {
            get { return _isCopyVoucher; }
            set { Set(() => IsCopyVoucher, ref _isCopyVoucher, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is print action visible.
        /// </summary>
        /// <value><c>true</c> if this instance is print action visible; otherwise, <c>false</c>.</value>
        public bool IsPrintActionVisible
        {
            get { return _isPrintActionVisible; }
            set { Set(() => IsPrintActionVisible, ref _isPrintActionVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is edit voucher.
        /// </summary>
        /// <value><c>true</c> if this instance is edit voucher; otherwise, <c>false</c>.</value>
        public bool IsEditVoucher
        {
            get { return _isEditVoucher; }
            set { Set(() => IsEditVoucher, ref _isEditVoucher, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is undo voucher.
        /// </summary>
        /// <value><c>true</c> if this instance is undo voucher; otherwise, <c>false</c>.</value>
        public bool IsUndoVoucher
        {
            get { return _isUndoVoucher; }
            set { Set(() => IsUndoVoucher, ref _isUndoVoucher, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is delete.
        /// </summary>
        /// <value><c>true</c> if this instance is delete; otherwise, <c>false</c>.</value>
        public bool IsDelete
        {
            get { return _isDelete; }
            set { Set(() => IsDelete, ref _isDelete, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is view voucher.
        /// </summary>
        /// <value><c>true</c> if this instance is view voucher; otherwise, <c>false</c>.</value>
        public bool IsViewVoucher
        {
            get { return _isViewVoucher; }
            set { Set(() => IsViewVoucher, ref _isViewVoucher, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is approve review.
        /// </summary>
        /// <value><c>true</c> if this instance is approve review; otherwise, <c>false</c>.</value>
        public bool IsApproveReject
        {
            get { return _isApproveReject; }
            set { Set(() => IsApproveReject, ref _isApproveReject, value); }
        }

        /// <summary>
        /// Gets or sets the voucher list.
        /// </summary>
        /// <value>The voucher list.</value>
        public CopyEditTransactionCollectionViewModel VoucherList
        {
            get { return _voucherList; }
            set { Set(() => VoucherList, ref _voucherList, value); }
        }
        /// <summary>
        /// Gets or sets selected accouting company details.
        /// </summary>
        /// <value>The accouting company details.</value>
        public AccCompanyDetail AccoutingCompanyDetails
        {
            get { return _accoutingCompanyDetails; }
            set { Set(() => AccoutingCompanyDetails, ref _accoutingCompanyDetails, value); }
        }

        /// <summary>
        /// Gets or sets the accCompPreview
        /// </summary>
        /// <value>The accCompPreview.</value>
        public AccountingCompanyPreview AccCompPreview
        {
            get { return _accCompPreview; }
            set { Set(() => AccCompPreview, ref _accCompPreview, value); }
        }

        /// <summary>
        /// Gets or sets the voucher type list that to be shown in a dropdown.
        /// </summary>
        /// <value>The voucher type list.</value>
        public List<JournalType> VoucherTypeList
        {
            get { return _voucherTypeList; }
            set { Set(() => VoucherTypeList, ref _voucherTypeList, value); }
        }

        /// <summary>
        /// Gets or sets the type of the selected journal.
        /// </summary>
        /// <value>The type of the selected journal.</value>
        public JournalType? SelectedJournalType
        {
            get { return _selectedJournalType; }
            set
            {
                Set(() => SelectedJournalType, ref _selectedJournalType, value);
                // Re-evaluates every command after the selection changes, so SearchCommand turns
                // on once a type and both dates are present.
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Gets or sets the voucher number used to search for voucher.
        /// </summary>
        /// <value>The search voucher number.</value>
        public string SearchVoucherNumber
        {
            get { return _searchVoucherNumber; }
            // Same re-evaluation for the voucher number, which alone is enough for CanSearch.
            set { Set(() => SearchVoucherNumber, ref _searchVoucherNumber, value); RaiseCommandChanges(); }
        }

        /// <summary>
        /// Gets or sets the undo command title.
        /// </summary>
        /// <value>The undo command title.</value>
        public string UndoCommandTitle
        {
            get { return _undoCommandTitle; }
            set { Set(() => UndoCommandTitle, ref _undoCommandTitle, value); }
        }
        /// <summary>
        /// Gets or sets the from date.
        /// </summary>
        /// <value>The search from date.</value>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // An out-of-range value is rejected with an alert and the previous FromDate is
                // kept: one later than ToDate, or one before SelectableStartDate. For example,
                // with SelectableStartDate 18 months back, picking a day 19 months back is
                // refused. A FromDate on the same day as ToDate passes, since FromDate is stored
                // at midnight and ToDate at hour 23.
                if (ToDate.HasValue && value.HasValue && value > ToDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.InvalidDateMessage);
                }
                else if(value.HasValue && 
                    SelectableStartDate.HasValue && value.Value < SelectableStartDate.Value)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.MaximumFromDate18MonthsMessage);
                }
                else
                {
                    // The time part is dropped so the stored value is midnight of the chosen day,
                    // the start of the search range.
                    value = value?.Date;
                    Set(() => FromDate, ref _fromDate, value);
                }
                // Runs even when the value was rejected, so the commands are re-queried either
                // way.
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Gets or sets the to date.
        /// </summary>
        /// <value>The search to date.</value>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                // Rejects an end date before FromDate with an alert and keeps the previous value.
                if (FromDate.HasValue && value.HasValue && value < FromDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Messages.InvalidDateMessage);
                }
                else
                {
                    //since we use LessThanOrEqual in the searching of transaction date, we need to set ToDate time 
                    //since the selected date also the timestamp of the time selected will be used  to search with
                    if (value.HasValue && value.Value.Hour != 23)
                    {
                        // Date.Now.Date sets the datetime to 00:00:000 which is starting from the mid night
                        value = value.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    }

                    // Example: a pick of 10:15 on some day is stored as 23:59:59 that day; a value
                    // whose hour is already 23, such as 23:30, is stored as it is.
                    Set(() => ToDate, ref _toDate, value);
                }
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Gets or sets the selectable start date (Minimum from date based on yearend date and reverseble days)
        /// </summary>
        /// <value>The selectable start date.</value>
        public DateTime? SelectableStartDate
        {
            get { return _selectableStartDate; }
            set { Set(() => SelectableStartDate, ref _selectableStartDate, value); }
        }
        /// <summary>        
        /// Gets the selectable end date (Maximum to date 18 months)
        /// </summary>
        /// <value>The selectable end date.</value>
        public DateTime SelectableEndDate { get { DateTime todayDate = DateTime.Now.Date; return todayDate.AddMonths(18); } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is grouped by transaction date.
        /// </summary>
        /// <value><c>true</c> if this instance is grouped by transaction date; otherwise, <c>false</c>.</value>
        public bool? IsGroupedByTransactionDate
        {
            get { return _isGroupedByTransactionDate; }
            set { Set(() => IsGroupedByTransactionDate, ref _isGroupedByTransactionDate, value); }
        }
        /// <summary>
        /// Gets or sets the grid date header.
        /// </summary>
        /// <value>The grid date header.</value>
        public string GridDateHeader
        {
            get { return _gridDateHeader; }
            set { Set(ref _gridDateHeader, value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is transaction date.
        /// </summary>
        /// <value><c>true</c> if this instance is transaction date; otherwise, <c>false</c>.</value>
        public bool IsTransactionDate
        {
            get { return _isTransactionDate; }
            set { Set(() => IsTransactionDate, ref _isTransactionDate, value); }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is v toolbar visible.
        /// </summary>
        /// <value><c>true</c> if this instance is v toolbar visible; otherwise, <c>false</c>.</value>
        public bool IsVToolbarVisible { get { return IsCopyVoucher || IsEditVoucher || IsUndoVoucher || IsViewVoucher || IsApproveReject; } }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is reject vouchers.
        /// </summary>
        /// <value><c>true</c> if this instance is reject vouchers; otherwise, <c>false</c>.</value>
        public bool IsRejectVouchers
        {
            get { return _isRejectVouchers; }
            set { Set(() => IsRejectVouchers, ref _isRejectVouchers, value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is schedule recurring journals.
        /// </summary>
        /// <value><c>true</c> if this instance is schedule recurring journals; otherwise, <c>false</c>.</value>
        public bool IsScheduleRecurringJournalsVisible
        {
            get { return _isScheduleRecurringJournalsVisible; }
            set { Set(() => IsScheduleRecurringJournalsVisible, ref _isScheduleRecurringJournalsVisible, value); }
        }

        /// <summary>
        /// Plain property with no change notification; GetAllowedExtension assigns the backing
        /// field directly.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudExtensionDetails { get => _cloudExtensionDetails; set => _cloudExtensionDetails = value; }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyEditTransactionDialogViewModel"/> class.
        /// </summary>
        public CopyEditTransactionDialogViewModel() : base()
        {
            // Any bool message sent with the "Refresh" token reaches RefreshGrid, which searches
            // again only for true; Cleanup removes this registration.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "Refresh", RefreshGrid);

            #region designtime properties
            // In the designer, filters and a voucher list are filled with sample values; none of
            // this runs outside design mode.
            if (IsInDesignMode)
            {
                VoucherList = new CopyEditTransactionCollectionViewModel();
                VoucherTypeList = BindVoucherTypeList();
                _accountingCompanyId = "TQAH";
                SelectedJournalType = VoucherTypeList.FirstOrDefault();
                SelectableStartDate = DateTime.Now.AddMonths(-18).Date;
                // ToDate is set before FromDate so the FromDate check against ToDate has a value
                // to compare with.
                ToDate = DateTime.Now.Date;
                FromDate = new DateTime(DateTime.Now.Year, 1, 1);
                VoucherList = GetVoucherList(SelectedJournalType, SearchVoucherNumber, FromDate, ToDate);
                IsGroupedByTransactionDate = true;
            }
            #endregion
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override async  void Refresh(object parameter)
        {
            // Refresh reads the company, preview and title, derives the date bounds and status
            // filter, sets the mode flags, then fills default filters and runs the first search.
            // These locals stay null when the parameter is not a dictionary.
            AccCompanyDetail accoutingCompanyDetails = null;
            AccountingCompanyPreview accCompPreview = null;
            string title = null;
            // The allowed extension list is awaited first, so it is in place before a later
            // document upload in an Entity undo reads it.
            await GetAllowedExtension();
            if (parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null)
                {
                    // Keys are read with the dictionary indexer, so each of the three keys must be
                    // present; the as-casts give null for a value of another type, while the title
                    // cast accepts only a string or null.
                    accoutingCompanyDetails = inputParameter["accoutingCompanyDetails"] as AccCompanyDetail;
                    accCompPreview = inputParameter["accCompPreview"] as AccountingCompanyPreview;
                    title = (string)inputParameter["title"];
                }
            }
            if (accoutingCompanyDetails != null)
            {
                // The start of the current calendar year is the fallback; it is replaced by the
                // earliest WelnerenManageStart across the vessel details when that is on or before
                // today, otherwise by the earliest WelnerenPurchStart under the same test. Min
                // skips null entries and yields null when all are null, and a null fails the
                // comparison.
                DateTime? finYearStartDate = new DateTime(DateTime.Now.Year, 1, 1);
                if (accoutingCompanyDetails.VesselManagementDetail != null &&
                    accoutingCompanyDetails.VesselManagementDetail.Any())
                {
                    if (accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenManageStart) != null &&
                       accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenManageStart) <= DateTime.Today)
                        finYearStartDate = accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenManageStart);
                    else
                    {
                        if (accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenPurchStart) != null &&
                            accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenPurchStart) <= DateTime.Today)
                            finYearStartDate = accoutingCompanyDetails.VesselManagementDetail.Min(item => item.WelnerenPurchStart);
                    }
                }


                // The lower bound is the later of 18 months ago and finYearStartDate. Example: a
                // start date 6 months ago beats 18 months ago and becomes the bound; a start date
                // 3 years ago loses and the 18-month bound stands.
                DateTime dtEarliestTrnDate = DateTime.Now.AddMonths(-18).Date;
                SelectableStartDate = (dtEarliestTrnDate >= finYearStartDate) ? dtEarliestTrnDate : finYearStartDate;
                RaisePropertyChanged(() => SelectableEndDate);

                // Titles are matched exactly here, while the mode branches below use Contains.
                // Copy, edit, undo, reverse and any other title search every status; the three
                // status titles search a single status and reset the lower bound to
                // finYearStartDate, which lifts the 18-month limit for them.
                _searchedVoucherStatus = new List<GLVoucherStatus>();
                switch (title)
                {
                    case "Copy Voucher":
                    case "Edit Voucher":
                    case "Undo Voucher":
                        _searchedVoucherStatus = null;
                        // UndoCommandTitle becomes the label of the undo menu item built by
                        // InitialiseContextMenu.
                        UndoCommandTitle = "Undo";
                        break;
                    case "Reverse Voucher":
                        _searchedVoucherStatus = null;
                        UndoCommandTitle = "Reverse";
                        break;
                    case "Awaiting Approval Vouchers":
                        _searchedVoucherStatus.Add(GLVoucherStatus.IN_REVIEW);
                        SelectableStartDate = finYearStartDate;
                        break;
                    case "Draft Vouchers":
                        _searchedVoucherStatus.Add(GLVoucherStatus.IN_PROGRESS);
                        SelectableStartDate = finYearStartDate;
                        break;
                    case "Rejected Vouchers":
                        _searchedVoucherStatus.Add(GLVoucherStatus.IN_CORRECTION);
                        SelectableStartDate = finYearStartDate;
                        IsRejectVouchers = true;
                        break;
                    default:
                        _searchedVoucherStatus = null;
                        break;
                }
                // Title carries the mode text, which NavigateToLedger later tests with Contains to
                // choose the calling view.
                Title = $"{title} - {accoutingCompanyDetails.CoyId}";
                AccoutingCompanyDetails = accoutingCompanyDetails;
                _accountingCompanyId = AccoutingCompanyDetails.CoyId;
                AccCompPreview = accCompPreview;
                // Rebuilds VoucherTypeList from BindVoucherTypeList on every Refresh, so the
                // additions and removals below start from RA and OE, plus AR, SR and FQ for SSL
                // companies.
                AssignVoucherList();
                if (accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    // Entity companies also get BP in the dropdown.
                    VoucherTypeList.Add(JournalType.BP);
                }
            }
            // Branches are tested in order with Contains, so a title containing more than one
            // phrase takes the first matching branch. Permissions come from Ledger security keys;
            // Entity companies and other company types are checked against different keys.
            if (title.Contains("Copy Voucher"))
            {
                //for Copy
                IsCopyVoucher = true;
                IsEditVoucher = false;
                IsViewVoucher = true;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = false;
                IsPrintActionVisible = false;
                IsExportVisible = false;
                // Copy mode drops SR and FQ from the type dropdown.
                VoucherTypeList.Remove(JournalType.SR);
                VoucherTypeList.Remove(JournalType.FQ);
                // The recurring-journal action is offered only to Entity companies when the user
                // holds the matching key.
                IsScheduleRecurringJournalsVisible = VMService.ModuleService.GetSecurityKey("Ledger", "1D49B3DD-55B0-426B-8C86-695A8FF96F6F").Permission && accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
            }
            else if (title.Contains("Edit Voucher"))
            {
                //for Edit
                IsEditVoucher = true;
                IsCopyVoucher = false;
                IsViewVoucher = true;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = false;
                // Printing is offered only for non-Entity companies, here and in the other modes
                // that allow it.
                IsPrintActionVisible = accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity;
                IsExportVisible = false;
                IsScheduleRecurringJournalsVisible = false;
            }
            else if (title.Contains("Rejected Vouchers"))
            {
                // Rejected mode adds AO for Entity companies; the edit and delete rights both come
                // from one key per company type.
                if (accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    VoucherTypeList.Add(JournalType.AO);
                }
                IsEditVoucher = AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "5257574E-8048-42E1-ADC5-1D77DA5F4230").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "7EDCE31B-0A7A-4970-861D-BE9FE29310C3").Permission;
                //for Rejected Voucher
                IsCopyVoucher = false;
                IsViewVoucher = true;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "5257574E-8048-42E1-ADC5-1D77DA5F4230").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "7EDCE31B-0A7A-4970-861D-BE9FE29310C3").Permission;
                IsPrintActionVisible = accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity;
                IsExportVisible = true;
                IsScheduleRecurringJournalsVisible = false;
            }
            else if (title.Contains("Undo Voucher") || title.Contains("Reverse Voucher"))
            {
                //for Undo voucher
                IsUndoVoucher = true;
                // Undo and reverse share this branch; the label set in the switch above tells them
                // apart.
                IsEditVoucher = false;
                IsCopyVoucher = false;
                IsViewVoucher = true;
                IsApproveReject = false;
                IsDelete = false;
                IsPrintActionVisible = false;
                IsExportVisible = false;
                // AR, SR and FQ are removed from the dropdown in undo mode.
                VoucherTypeList.Remove(JournalType.AR);
                VoucherTypeList.Remove(JournalType.SR);
                VoucherTypeList.Remove(JournalType.FQ);
                IsScheduleRecurringJournalsVisible = false;
            }
            else if (title.Contains("Awaiting Approval Vouchers"))
            {
                // Awaiting approval adds AO for Entity companies and reads separate keys for
                // approve/reject and for edit.
                if (accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    VoucherTypeList.Add(JournalType.AO);
                }
                IsApproveReject = AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "6A47664A-36E3-4150-B39E-E6502954637B").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission;
                IsViewVoucher = true;
                IsEditVoucher = AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "23F5F7D8-E731-435D-B242-38739D5284A1").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "A2BB893F-6266-4954-8828-46E5C2D20F9C").Permission;
                IsCopyVoucher = false;
                IsUndoVoucher = false;
                IsDelete = false;
                IsPrintActionVisible = accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity;
                IsExportVisible = true;
                IsScheduleRecurringJournalsVisible = VMService.ModuleService.GetSecurityKey("Ledger", "1D49B3DD-55B0-426B-8C86-695A8FF96F6F").Permission && accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
            }
            else if (title.Contains("Draft Vouchers"))
            {
                // Draft mode grants edit and delete from the same key per company type.
                IsEditVoucher = AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission;
                IsViewVoucher = true;
                IsCopyVoucher = false;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission
                    : VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission;
                IsPrintActionVisible = accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity;
                IsExportVisible = true;
                IsScheduleRecurringJournalsVisible = VMService.ModuleService.GetSecurityKey("Ledger", "1D49B3DD-55B0-426B-8C86-695A8FF96F6F").Permission && accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
            }
            // Defaults and the first search run after the flags and type list are final, since
            // SetDeafultSearchParameter picks the first journal type from VoucherTypeList.
            SetDeafultSearchParameter();
            // For Entity companies the lower bound is replaced by 12 months ago after the defaults
            // were chosen, so the FromDate just set was bounded by the earlier value, while later
            // edits to FromDate are bounded by this one.
            if (accoutingCompanyDetails != null && accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
            {
                //set selectable start date to minimum period
                SelectableStartDate = DateTime.Now.AddMonths(-12).Date;
            }
            if (VoucherTypeList != null)
            {
                // The menu is built from the flags just set and is not rebuilt when a flag changes
                // elsewhere.
                InitialiseContextMenu();
            }
            RaisePropertyChanged(() => IsVToolbarVisible);
        }

        /// <summary>
        /// Refreshes the grid.
        /// </summary>
        /// <param name="isRefreshRequested">if set to <c>true</c> [is refresh requested].</param>
        private void RefreshGrid(bool isRefreshRequested)
        {
            // A false message is ignored.
            if (isRefreshRequested)
            {
                Search();
            }
        }

        /// <summary>
        /// Sets the deafult search parameter.
        /// </summary>
        private void SetDeafultSearchParameter()
        {
            // Needs AccoutingCompanyDetails to be set, since its cutoff date is read without a
            // null check.
            SearchVoucherNumber = null;
            IsGroupedByTransactionDate = true;
            // FromDate becomes the day after the general ledger cutoff when that is later than
            // SelectableStartDate, otherwise SelectableStartDate. Example: with the cutoff on the
            // last day of the previous month and a lower bound a year back, the search starts on
            // the first of this month; with no cutoff it starts at the lower bound.
            FromDate = AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate != null && AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(1) > SelectableStartDate ? AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(1) : SelectableStartDate;
            // The ToDate setter extends today to 23:59:59.
            ToDate = DateTime.Now.Date;
            if (VoucherTypeList != null)
            {
                // The first entry is selected, which is RA as the list is built in Refresh, and
                // the search runs only when a list exists.
                SelectedJournalType = VoucherTypeList.FirstOrDefault();
                Search();
            }
        }

        /// <summary>
        /// Initialises the context menu.
        /// </summary>
        private void InitialiseContextMenu()
        {
            // A new list is assigned through the property, which raises its change notification;
            // items follow a fixed order: Copy, View, Undo or Reverse, Approve/Reject, Edit,
            // Print, Recurring Journal.
            ContextMenu = new List<MenuItem>();
            if (IsCopyVoucher)
            {
                ContextMenu.Add(new MenuItem
                {
                    Label = "Copy",
                    Command = NavigateVoucherCommand,
                    Icon = new ResourceIcon("CopyGeometry")
                });
            }
            if (IsViewVoucher)
            {
                ContextMenu.Add(new MenuItem
                {
                    Label = "View",
                    Command = NavigateViewVoucherCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                });
            }
            if (IsUndoVoucher)
            {
                ContextMenu.Add(new MenuItem
                {
                    Label = UndoCommandTitle,
                    Command = UndoVoucherCommand,
                    Icon = new ResourceIcon("UndoJournalEntryGeometry")
                });
            }
            if (IsApproveReject)
            {
                // Approve/Reject has no command of its own; it reuses NavigateVoucherCommand, and
                // NavigateToLedger opens awaiting-approval vouchers read-only. The label ends in a
                // zero-width space character.
                ContextMenu.Add(new MenuItem
                {
                    Label =  "Approve/Reject\u200B",
                    Command = NavigateVoucherCommand,
                    Icon = new ResourceIcon("AuthorisedGeometry")
                });
            }
            if (IsEditVoucher)
            {
                // Edit also reuses NavigateVoucherCommand.
                ContextMenu.Add(new MenuItem
                {
                    Label = "Edit",
                    Command = NavigateVoucherCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize=15
                });
            }
            if (IsPrintActionVisible)
            {
                ContextMenu.Add(new MenuItem
                {
                    Label = "Print",
                    Command = PrintCommand,
                    Icon = new ResourceIcon("PrintGeometry")
                });
            }
            if (IsScheduleRecurringJournalsVisible)
            {
                ContextMenu.Add(new MenuItem
                {
                    Label = "Recurring Journal",
                    Command = ScheduleRecurringJournalsCommand,
                    Icon = new ResourceIcon("CreateRecurringJournalGeometry")
                });
            }
        }

        /// <summary>
        /// Assigns the voucher list.
        /// </summary>
        private void AssignVoucherList()
        {
            // BindVoucherTypeList returns a new list on every call, so the assignment always takes
            // place.
            var voucherTypes = BindVoucherTypeList();
            if (voucherTypes != null)
            {
                VoucherTypeList = voucherTypes;
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Getter-backed commands are created here if needed; the delete, double-click, print
            // and recurring-journal commands are re-queried only when their fields already exist.
            // This method is also handed to each new voucher collection as a callback.
            SearchCommand?.RaiseCanExecuteChanged();
            NavigateViewVoucherCommand?.RaiseCanExecuteChanged();
            NavigateVoucherCommand?.RaiseCanExecuteChanged();
            _deleteVoucherCommand?.RaiseCanExecuteChanged();
            UndoVoucherCommand?.RaiseCanExecuteChanged();
            _doubleClickCommand?.RaiseCanExecuteChanged();
            _printCommand?.RaiseCanExecuteChanged();
            _scheduleRecurringJournalsCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the voucher list.
        /// </summary>
        /// <param name="journalType">Type of the journal.</param>
        /// <param name="voucherNumber">The voucher number.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns>CopyEditTransactionCollectionViewModel.</returns>
        private CopyEditTransactionCollectionViewModel GetVoucherList(JournalType? journalType, string voucherNumber, DateTime? fromDate, DateTime? toDate)
        {
            var dataSet = new CopyEditTransactionCollectionViewModel();
            // A null status list means no status filter; an unset grouping is sent as false, and
            // missing company details default the type to SSL.
            var request = new SearchVoucherRequest
            {
                AccountingCompanyId = _accountingCompanyId,
                FromDate = fromDate,
                ToDate = toDate,
                JournalType = journalType,
                VoucherNumber = voucherNumber,
                VoucherStatus = _searchedVoucherStatus,
                IsGroupedByTransactionDate = _isGroupedByTransactionDate ?? false,
                AccountingCompanyType = AccoutingCompanyDetails?.CoyCoyType ?? AccountingCompanyType.SSL
            };
               
            // Assigns VoucherList as well as returning it, so the grid switches to the new
            // collection even before the caller assigns the return value; each search builds a new
            // collection from the request.
            VoucherList = new CopyEditTransactionCollectionViewModel(request, NavigationContext, Title, RaiseCommandChanges);
            return VoucherList;
        }
        /// <summary>
        /// Binds the type of the voucher.
        /// </summary>
        /// <returns>List&lt;JournalType&gt;.</returns>
        private List<JournalType> BindVoucherTypeList()
        {
            // RA and OE are always offered; AR, SR and FQ are added only for SSL companies, and
            // Refresh adds or removes further types per mode.
            var journalTypes = new List<JournalType>
            {
                JournalType.RA,
                JournalType.OE
            };
            if (AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.SSL)
            {
                journalTypes.Add(JournalType.AR);
                journalTypes.Add(JournalType.SR);
                journalTypes.Add(JournalType.FQ);
            }
            return journalTypes;
        }
        /// <summary>
        /// Determines whether this instance can search.
        /// </summary>
        /// <returns><c>true</c> if this instance can search; otherwise, <c>false</c>.</returns>
        private bool CanSearch()
        {
            // Enabled by a non-empty voucher number alone, or by a journal type with both dates.
            // Example: a number with no dates gives true; no number and a type with only FromDate
            // gives false. A number of only spaces counts as non-empty here, while Search treats
            // it as absent.
            return !string.IsNullOrEmpty(SearchVoucherNumber) || (SelectedJournalType != null && FromDate != null && ToDate != null);
        }
        /// <summary>
        /// Searches this instance.
        /// </summary>
        private void Search()
        {
            // A voucher number overrides the other filters: when one is entered, type and both
            // dates are sent as null, so the search matches that number across all types and
            // dates.
            var voucherNumber = string.IsNullOrWhiteSpace(SearchVoucherNumber) ? null : SearchVoucherNumber.Trim();
            JournalType? journalType = !string.IsNullOrWhiteSpace(voucherNumber) ? null : SelectedJournalType;
            DateTime? fromDate = !string.IsNullOrWhiteSpace(voucherNumber) ? null : FromDate;
            DateTime? toDate = !string.IsNullOrWhiteSpace(voucherNumber) ? null : ToDate;

            VoucherList = GetVoucherList(journalType , voucherNumber,fromDate, toDate);
            // The column header and flag follow the grouping: transaction date when grouped,
            // creation date otherwise, including when the choice is null.
            if (IsGroupedByTransactionDate.HasValue && IsGroupedByTransactionDate.Value)
            {
                GridDateHeader = "TRANSACTION DATE";
                IsTransactionDate = true;
            }
            else
            {
                GridDateHeader = "CREATED ON";
                IsTransactionDate = false;
            }
        }

        private async Task UndoVoucher()
        {
            // Busy state covers the fixed-asset check and opening the date view; the callbacks add
            // their own busy state later.
            AddIsBusy();
            try
            {
                var token = CreateCurrentCancelationToken();
                var fixedAssetAccountExist = false;
                try
                {
                    // A voucher that touches a fixed asset account cannot be undone. If the check
                    // is cancelled the flag stays false and the undo carries on.
                    fixedAssetAccountExist = await VMService.DataService.AccountsServiceCoreAPI.CheckFixedAssetAccountExist(new Framework.Common.Model.Finance.InfoByCoyAndVoucherRequest
                    {
                        VoucherNumber = VoucherList.SelectedItem.Entity.VoucherId,
                        AccountingCompanyId = _accountingCompanyId
                    }, token);
                }
                catch (OperationCanceledException) { }
                if (!fixedAssetAccountExist)
                {
                    // The cutoff passed to the date view is the company's cutoff date when set;
                    // otherwise an Entity company gets a fixed early date, and other companies get
                    // the day before the latest WelnerenManageStart if that is on or before today,
                    // else the day before the latest WelnerenPurchStart under the same test, else
                    // null. Example: a latest manage start 10 days ago gives a cutoff 11 days ago.
                    var ledgerCutoffDate = AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate ?? (AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? DateTime.Parse("1976-01-01") : (AccoutingCompanyDetails.VesselManagementDetail.Max(x => x.WelnerenManageStart) <= DateTime.Today ? AccoutingCompanyDetails.VesselManagementDetail.Max(x => x.WelnerenManageStart).Value.AddDays(-1) : (AccoutingCompanyDetails.VesselManagementDetail.Max(x => x.WelnerenPurchStart) <= DateTime.Today ? AccoutingCompanyDetails.VesselManagementDetail.Max(x => x.WelnerenPurchStart).Value.AddDays(-1) : null)));
                    var entity = VoucherList.SelectedItem.Entity;
                    // Entity companies go through their own date view, which also collects a
                    // reason and documents and calls EntityPostingDateAppliedForUndo; other
                    // companies use the plain date view and PostingDateAppliedForUndo.
                    if (AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                    {
                        if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.Entity!=null)
                        {
                            // The view receives the cutoff, the calling view, the voucher's line
                            // count and its journal type.
                            var parameters = new Dictionary<string, object>
                            {
                                {Constants.accountingCompanyLedgerCutoffDate,ledgerCutoffDate},
                                { Constants.callingView, MainGridMenu.UndoJournalEntry },
                                { Constants.NoOfLines, entity.NumberOfLines },
                                { "JournalType", entity.JournalTypeId }
                            };
                            VMService.ModuleNavigationService.Ledger.EntityLedgerEntryEditDateView(NavigationContext, parameters, EntityPostingDateAppliedForUndo);
                        }
                        
                    }
                    else
                    {
                        // The last argument is true when the voucher is an OE journal.
                        VMService.ModuleNavigationService.Ledger.LedgerEntryEditDateView(NavigationContext, ledgerCutoffDate, PostingDateAppliedForUndo,MainGridMenu.UndoJournalEntry,JournalType.OE.GetKeyValue()==entity.JournalTypeId);
                    }
                }
                else
                {
                    VMService.DialogService.Alert(Messages.FixedAssetCannotUndoMessage);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Callback from the posting-date view for non-Entity companies; it runs the undo on the
        /// server and offers a correcting entry on success.
        /// </summary>
        private async void PostingDateAppliedForUndo(DateTime transactionDate)
        {
            if (VoucherList != null && VoucherList.SelectedItem != null)
            {
                try
                {
                    var selectedVoucher = VoucherList.SelectedItem;
                    AddIsBusy();
                    var token = CreateCurrentCancelationToken();
                    List<AccCompanyApplicableRateRes> accCompRateApplicable = null;

                    // The rate check is made only for non-Entity companies and RA or OE vouchers;
                    // a null result means IsAccountingCompanyRateApplicable already reported the
                    // failure, and the return still passes through the finally block, which clears
                    // busy state.
                    if (AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity && 
                        (selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(JournalType.RA.GetKeyValue()) || 
                        selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(JournalType.OE.GetKeyValue())))
                    {
                        accCompRateApplicable = await IsAccountingCompanyRateApplicable(new List<string> { _accountingCompanyId }, token);
                        if (accCompRateApplicable == null)
                        {
                            return;
                        }
                    }

                    // True only when the answer has an entry for this company marked applicable;
                    // for other journal types the list stays null and the flag is false.
                    var isAccRateApplicable = accCompRateApplicable != null
                                        && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == _accountingCompanyId) 
                                        ? true 
                                        : false;

                    // The posting date is rebuilt from year, month and day, dropping any time
                    // part.
                    var newVoucherNo = await VMService.DataService.AccountsServiceCoreAPI.UndoVoucher(new Framework.Common.Model.Finance.UndoVoucherRequest
                    {
                        VoucherNumber = selectedVoucher.Entity.VoucherId,
                        AccountingCompanyId = _accountingCompanyId,
                        PostingDate = new DateTime(transactionDate.Year, transactionDate.Month, transactionDate.Day),

                        IsApplicableForAccCompanyRate = isAccRateApplicable
                    }, token);
                    // Success requires at least one affected record; Result then holds the new
                    // voucher number shown in the confirmation, whose answer goes to
                    // CreateCorrectingEntry.
                    if (newVoucherNo != null && newVoucherNo.RecordsAffected > 0)
                    {
                        VMService.DialogService.Confirm(string.Format(Messages.ReversingEntryCreatedMessage, newVoucherNo.Result), CreateCorrectingEntry);
                    }
                    else
                    {
                        // With no response or no message the general undo failure message is shown.
                        VMService.DialogService.Alert(newVoucherNo != null && !string.IsNullOrEmpty(newVoucherNo.Result) ? newVoucherNo.Result : Messages.UndoVoucherFailedMessage);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Callback from the Entity date view, carrying the posting date, the reason and an
        /// optional collection of documents to attach.
        /// </summary>
        private async void EntityPostingDateAppliedForUndo(DateTime transactionDate, string reason, object newVoucherDocList)
        {
            if (VoucherList != null && VoucherList.SelectedItem != null)
            {
                AddIsBusy();
                try                
                {
                    SpecialisedObservableCollection<LedgerCloudDocumentWrapper> newDocList = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();

                    // Only a collection of the expected wrapper type is copied; null or any other
                    // object leaves newDocList empty.
                    if (newVoucherDocList != null && newVoucherDocList is SpecialisedObservableCollection<LedgerCloudDocumentWrapper>)
                    {
                        newDocList.AddRange((SpecialisedObservableCollection<LedgerCloudDocumentWrapper>)newVoucherDocList);
                    }

                    var selectedVoucher = VoucherList.SelectedItem;
                    var token = CreateCurrentCancelationToken();
                    var request = new Framework.Common.Model.Finance.UndoVoucherRequest
                    {
                        VoucherNumber = selectedVoucher.Entity.VoucherId,
                        AccountingCompanyId = _accountingCompanyId,
                        PostingDate = new DateTime(transactionDate.Year, transactionDate.Month, transactionDate.Day),
                        UndoReason = reason
                    };
                    try
                    {
                        var response = await VMService.DataService.AccountsServiceCoreAPI.UndoEntityVoucher(request, token);
                        // After the undo call the token is replaced, so the document steps that
                        // follow run under a fresh token.
                        ReleaseCurrentCancelationToken();
                        var cancellationToken = CreateCurrentCancelationToken();
                        // Three outcomes: a success with no WebWorkerRequestID goes on to document
                        // processing; a WebWorkerRequestID leads to an information notice instead;
                        // otherwise a validation error is shown when present. A response matching
                        // none of these shows nothing.
                        if (response != null && response.IsSuccess && string.IsNullOrEmpty(response.WebWorkerRequestID))
                        {
                            await ProcessDocument(newDocList, selectedVoucher, response, cancellationToken);
                        }
                        else if (response != null && !string.IsNullOrEmpty(response.WebWorkerRequestID))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, Messages.EntityReversingEntryStartMessage);
                        }
                        else if (response != null && !string.IsNullOrEmpty(response.ValidationError))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, response.ValidationError);
                        }
                    }
                    catch (OperationCanceledException) { }
                }
                finally
                {
                    RemoveIsBusy();
                }             
            }
        }

        private async Task ProcessDocument(SpecialisedObservableCollection<LedgerCloudDocumentWrapper> newDocList, CopyEditTransactionViewModel selectedVoucher, Framework.Common.Model.Finance.UndoVoucherResponse response,System.Threading.CancellationToken cancellationToken)
        {
            // The new documents are uploaded under the original voucher id, and only when there
            // are any.
            if (newDocList != null && newDocList.Any())
            {
                await SaveHeaderDocument(_accountingCompanyId, selectedVoucher.Entity.VoucherId, newDocList, cancellationToken);
            }
            VMService.DialogService.Alert(string.Format(Messages.EntityReversingEntryCreatedMessage, response.VoucherNumber));
            // Search replaces VoucherList, but selectedVoucher was captured by the caller, so the
            // original voucher id stays available for the copy request below.
            Search();
            // Asks the server to copy header documents of the given category from the original
            // voucher to the reversing one; a non-empty request id means the copy was started, and
            // a cancelled call counts as not started.
            var copyRequest = new UndoEntityVoucherCopyDocRequest
            {
                AccountingCompanyId = _accountingCompanyId,
                OrgiVoucherId = selectedVoucher.Entity.VoucherId,
                NewVoucherId = response.VoucherNumber,
                DocumentCategory = DocumentCategory.GLWS00000001
            };
            string requestId = null;
            try
            {
                requestId = await VMService.DataService.AccountsServiceCoreAPI.UndoEntityVoucherCopyDocProcess(copyRequest, cancellationToken);
            }
            catch (OperationCanceledException) { }
            if (!string.IsNullOrWhiteSpace(requestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Messages.CopyDocInitiatedMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.CopyDocCanNotInitiatedMessage);
            }
        }

        private async Task SaveHeaderDocument(string accountingCompanyId, string voucherNumber, SpecialisedObservableCollection<LedgerCloudDocumentWrapper> newVoucherDocList, System.Threading.CancellationToken token)
        {
            // Nothing happens for an empty list; more than 10 documents are refused with a warning
            // and none is uploaded.
            if (newVoucherDocList != null && newVoucherDocList.Any())
            {
                if (newVoucherDocList.Count <= 10)
                {
                    CloudEntityExtensionDetail extDetail = null;
                    int documentsSavedSuccessfully = 0;
                    try
                    {
                        foreach (LedgerCloudDocumentWrapper headerDocument in newVoucherDocList)
                        {
                            // The extension is matched case-insensitively against the allowed
                            // list, so "Report.PDF" gives ".pdf" and matches a ".pdf" entry. When
                            // no entry matches, extDetail keeps whatever the previous document
                            // matched, null for the first.
                            if (_cloudExtensionDetails != null && _cloudExtensionDetails.Any(x => x.DetExtension != null &&
                                                   x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = _cloudExtensionDetails.FirstOrDefault(x => x.DetExtension != null &&
                                                  x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                            }

                            // Uploads run one at a time, each awaited before the next; only
                            // responses with OperationSuccess are counted.
                            var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew 
                            { 
                                CoyId = accountingCompanyId                              
                            }
                            ,
                            voucherNumber, headerDocument.FileName, headerDocument.DocumentDescriptionTrimWrapper, false, extDetail, token);
                            if (response != null && response.OperationSuccess)
                            {
                                documentsSavedSuccessfully++;
                            }
                        }
                    }
                    catch (OperationCanceledException) { }
                    // A cancellation stops the loop and the remaining documents count as unsaved.
                    // Example: 4 documents with 3 saved gives "Could not save 1 out of 4
                    // document(s)."
                    if (newVoucherDocList != null && documentsSavedSuccessfully != newVoucherDocList.Count)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Could not save {newVoucherDocList.Count - documentsSavedSuccessfully} out of {newVoucherDocList.Count} document(s).");
                    }
                    if (newVoucherDocList != null)
                    {
                        // The collection is cleaned up after the attempt whether or not every
                        // upload succeeded.
                        newVoucherDocList.Cleanup();
                        newVoucherDocList = null;
                    }
                }      
                else 
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot upload more than 10 files.");
                }
            }
        }

        private void CreateCorrectingEntry(bool? createCorrectingEntry)
        {
            // A dismissed dialog gives null and a "no" gives false; only true opens the voucher in
            // the ledger, with the undo calling view because IsUndoVoucher is set in that mode.
            if (createCorrectingEntry != null)
            {
                //Correct the Entry
                if (createCorrectingEntry.Value)
                {
                    NavigateToLedger();
                }
            }
        }
        /// <summary>
        /// Navigates to view voucher.
        /// </summary>
        private void NavigateToViewVoucher()
        {
            // Sets the one-shot flag so NavigateToLedger opens the voucher read-only and keeps the
            // dialog open.
            _isUndoViewVoucher = true;
            NavigateToLedger();
        }

        /// <summary>
        /// Deletes the selected voucher after confirmation.
        /// </summary>
        private void Delete()
        {
            // CanDelete is checked again here; only an explicit yes in the confirmation reaches
            // ExecuteDelete.
            if (CanDelete())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete selected voucher?", (obj) =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        ExecuteDelete();
                    }
                });
            }
        }

        private async void ExecuteDelete()
        {
            // Nothing happens without a selected voucher that has an id and a company that has an
            // id.
            if (VoucherList != null && VoucherList.SelectedItem != null &&
               VoucherList.SelectedItem.Entity != null && VoucherList.SelectedItem.Entity.VoucherId != null &&
               AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyId != null)
            {
                string result = null; bool? results = null;
                CloudDocumentDeleteResponse DocsDeleted = null;
                try
                {
                    AddIsBusy();
                    // The previous token is released before a new one is made for the delete
                    // calls.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // Entity companies delete through the finance API, which answers with a
                    // nullable bool; other companies first load the voucher's line-level documents
                    // into _lineLevelDocuments and then delete the draft, whose string answer is
                    // treated as success when it equals Constants.True.
                    if (AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                    {
                        results = await VMService.DataService.SSFinanceAPI.DeleteVoucher(
                                 AccoutingCompanyDetails.CoyId,
                                 VoucherList.SelectedItem.Entity.VoucherId, token);
                    }
                    else
                    {
                        _lineLevelDocuments = await VMService.DataService.AccountsServiceCoreAPI.GetGltransactionLineLevelDoc(AccoutingCompanyDetails.CoyId, VoucherList.SelectedItem.Entity.VoucherId, token);
                        result = await VMService.DataService.AccountsServiceCoreAPI.DeleteDraftVoucher(new VoucherRequest
                        {
                            VoucherNumber = VoucherList.SelectedItem.Entity.VoucherId,
                            AccountingCompanyId = AccoutingCompanyDetails.CoyId
                        }, token);
                    }

                    // After a successful delete, SR vouchers have their mapping saved with
                    // IsDeleted set and RA vouchers have their bank-file mapping saved with
                    // IsDeleted set; these calls use the current token rather than a new one.
                    if (((results != null && (bool)results) || result == Constants.True) &&
                        VoucherList.SelectedItem.Entity.JournalTypeId == JournalType.SR.GetKeyValue())
                    {
                        await VMService.DataService.SSFinanceAPI.SaveFRVoucherMapping(new FRVoucherMappingRequest
                        {
                            CoyId = AccoutingCompanyDetails.CoyId,
                            VoucherNo = VoucherList.SelectedItem.Entity.VoucherId,
                            IsDeleted = true
                        }, GetCurrentCancellationToken());
                    }

                    if (((results != null && (bool)results) || result == Constants.True) &&
                        VoucherList.SelectedItem.Entity.JournalTypeId == JournalType.RA.GetKeyValue())
                    {
                        await VMService.DataService.SSFinanceAPI.SaveAPSBankFileVoucherMapping(new APSBankFileVoucherMappingRequest
                        {
                            CoyId = AccoutingCompanyDetails.CoyId,
                            VoucherNo = VoucherList.SelectedItem.Entity.VoucherId,
                            IsDeleted = true
                        }, GetCurrentCancellationToken());
                    }

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // The outcome is checked after busy state is cleared. For non-Entity companies the
                // voucher's documents are then deleted; a failure there is reported, and the
                // delete itself is still announced and the grid searched again.
                if ((result == Constants.True) || (results != null && (bool)results))
                {
                    if (AccoutingCompanyDetails != null && AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity)
                    {
                        DocsDeleted = await DeleteVoucherDocuments();
                        if (DocsDeleted == null || (DocsDeleted != null && !DocsDeleted.OperationSuccess))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to delete voucher {VoucherList.SelectedItem.Entity.VoucherId} documents.");
                            RemoveIsBusy();
                        }
                        // When the document list is still null, there is nothing to clear.
                        _lineLevelDocuments?.Clear();
                    }
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Voucher {VoucherList.SelectedItem.Entity.VoucherId} deleted successfully.");
                    Search();
                }
                else
                {
                    // A failure shows the server's text when one came back, otherwise a message
                    // with the voucher id.
                    VMService.DialogService.AlertOnUI(MessageType.Error, result ?? $"Failed to delete voucher {VoucherList.SelectedItem.Entity.VoucherId}.");
                }
            }
        }

        private async Task<CloudDocumentDeleteResponse> DeleteVoucherDocuments()
        {
            // Replaces the current token with a new one for the document deletions.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Line-level documents loaded before the delete are removed first; the first one
                // that cannot be deleted ends the method with OperationSuccess false, leaving any
                // later documents in place.
                if (_lineLevelDocuments != null && _lineLevelDocuments.Any())
                {
                    foreach (var doc in _lineLevelDocuments)
                    {
                        var dltLineLevelDocs = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(doc.CloudDocumentDetail.CloudDocumentIdentifier, token);
                        if (!dltLineLevelDocs)
                        {
                            return new CloudDocumentDeleteResponse()
                            {
                                OperationSuccess = false,
                            };
                        }
                    }
                }
                // Header documents are then found by voucher id, category, saved status and the
                // company id held in the Custom05 field, and deleted one by one under the same
                // rule.
                var headerDocs = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(new CloudDocumentSearchRequest
                {
                    MatchedIdentifiers = new List<string> { VoucherList.SelectedItem.Entity.VoucherId },
                    DocumentCategories = new List<DocumentCategory> { DocumentCategory.GLWS00000001 },
                    Status = CloudUploadStatus.SAVED,
                    FieldInfo = new FieldInfo(CloudDocumentFieldIndex.Custom05),
                    FieldValue = AccoutingCompanyDetails.CoyId
                }, token);

                if (headerDocs != null && headerDocs.Any())
                {
                    foreach (var doc in headerDocs)
                    {
                        var dltHeaderDocs = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(doc.CloudDocumentIdentifier, token);
                        if (!dltHeaderDocs)
                        {
                            return new CloudDocumentDeleteResponse()
                            {
                                OperationSuccess = false,
                            };
                        }
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return new CloudDocumentDeleteResponse() 
            { 
                OperationSuccess = true, 
            };
        }

        /// <summary>
        /// Navigates to ledger.
        /// </summary>
        private void NavigateToLedger()
        {
            // Expects a selected row; it is dereferenced without a check.
            var selectedVoucher = VoucherList.SelectedItem;
            if (selectedVoucher.Entity != null)
            {
                //Set the account preview
                LedgerCustomEntity ledgerCustomEntity = new LedgerCustomEntity();
                // The entity carries the preview, company details, voucher number, creator and
                // child flag to the ledger screen.
                ledgerCustomEntity.AccCompPreview = AccCompPreview;
                ledgerCustomEntity.AccoutingCompanyDetails = AccoutingCompanyDetails;
                ledgerCustomEntity.VoucherNo = selectedVoucher.Entity.VoucherId;
                ledgerCustomEntity.VoucherCreatorId = selectedVoucher.Entity.CreatedById;
                ledgerCustomEntity.IsChildVoucher = selectedVoucher.Entity.IsChildVoucher;
                // Calling view: the one-shot view flag gives ViewVoucherForUndo and read-only;
                // otherwise copy mode gives CopyVoucher, undo mode UndoJournalEntry, and the
                // remaining modes are told apart by the dialog title.
                if (!_isUndoViewVoucher)
                {
                    if (_isCopyVoucher)
                    {
                        ledgerCustomEntity.CallingView = MainGridMenu.CopyVoucher;
                    }
                    else if (IsUndoVoucher)
                    {
                        ledgerCustomEntity.CallingView = MainGridMenu.UndoJournalEntry;
                    }
                    else
                    {
                        if (Title.Contains("Draft Vouchers"))
                        {
                            ledgerCustomEntity.CallingView = MainGridMenu.RetrieveDraftVouchers;
                        }
                        else if (Title.Contains("Awaiting Approval Vouchers"))
                        {
                            ledgerCustomEntity.CallingView = MainGridMenu.RetrievePendingApprovalVouchers;
                            _isUndoViewVoucher = true; // Decided to view voucher(just for toggle features) instead of edit voucher based on users feedback.
                        }
                        else if (Title.Contains("Edit Voucher"))
                        {
                            ledgerCustomEntity.CallingView = MainGridMenu.EditVoucher;
                        }
                        else if (Title.Contains("Rejected Vouchers"))
                        {
                            ledgerCustomEntity.CallingView = MainGridMenu.RejectedVoucher;
                        }
                        else
                        {
                            ledgerCustomEntity.CallingView = MainGridMenu.SearchForVoucher;
                        }
                    }
                }
                else
                {

                    ledgerCustomEntity.CallingView = MainGridMenu.ViewVoucherForUndo;
                    ledgerCustomEntity.IsView = true;
                }
                // The journal type picks the ledger screen: RA, SR and FQ open the vessel account
                // ledger, OE the reversal ledger, BP the bank voucher, and AO the previous-year
                // journal only for Entity companies; any other type opens nothing. The key passed
                // along joins voucher number, company id and calling view, so "V1", "C1" and
                // EditVoucher give "V1C1EditVoucher", and one voucher opened in two modes gets two
                // keys.
                if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList != null)
                {
                    if (selectedVoucher.Entity.JournalTypeId == JournalType.RA.GetKeyValue())
                    {
                        ledgerCustomEntity.EntryType = JournalType.RA;                                                                               
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(ledgerCustomEntity, ledgerCustomEntity.VoucherNo + ledgerCustomEntity.AccoutingCompanyDetails.CoyId + ledgerCustomEntity.CallingView.ToString());

                    }
					// navigation for reversal ledger
                    else if (selectedVoucher.Entity.JournalTypeId == JournalType.OE.GetKeyValue())
                    {
                        ledgerCustomEntity.EntryType = JournalType.OE;
                        VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(ledgerCustomEntity, ledgerCustomEntity.VoucherNo + ledgerCustomEntity.AccoutingCompanyDetails.CoyId + ledgerCustomEntity.CallingView.ToString());

                    }
                    else if (selectedVoucher.Entity.JournalTypeId == JournalType.BP.GetKeyValue())
                    {
                        ledgerCustomEntity.EntryType = JournalType.BP;
                        VMService.ModuleNavigationService.Ledger.CreateBankVoucher(ledgerCustomEntity, ledgerCustomEntity.VoucherNo + ledgerCustomEntity.AccoutingCompanyDetails.CoyId + ledgerCustomEntity.CallingView.ToString());

                    }
                    else if (selectedVoucher.Entity.JournalTypeId == JournalType.AO.GetKeyValue() && ledgerCustomEntity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                    {
                        ledgerCustomEntity.EntryType = JournalType.AO;
                        VMService.ModuleNavigationService.Ledger.CreateVesselPreviousYearJournalLedger(ledgerCustomEntity, ledgerCustomEntity.VoucherNo + ledgerCustomEntity.AccoutingCompanyDetails.CoyId + ledgerCustomEntity.CallingView.ToString());

                    }
                    else if (selectedVoucher.Entity.JournalTypeId == JournalType.SR.GetKeyValue())
                    {
                        ledgerCustomEntity.EntryType = JournalType.SR;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(ledgerCustomEntity, ledgerCustomEntity.VoucherNo + ledgerCustomEntity.AccoutingCompanyDetails.CoyId + ledgerCustomEntity.CallingView.ToString());

                    }
                    else if (selectedVoucher.Entity.JournalTypeId == JournalType.FQ.GetKeyValue())
                    {
                        ledgerCustomEntity.EntryType = JournalType.FQ;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(ledgerCustomEntity, ledgerCustomEntity.VoucherNo + ledgerCustomEntity.AccoutingCompanyDetails.CoyId + ledgerCustomEntity.CallingView.ToString());

                    }
                    // In edit mode the flag is set after navigation, so the close step below is
                    // skipped; it is cleared again at the end.
                    if (IsEditVoucher)
                    {
                        _isUndoViewVoucher = true; // Keeps the dialog open so its grid can refresh after the voucher is saved in the ledger screen
                    }
                    // Copy, undo and the other non-view navigations close the dialog.
                    if (!_isUndoViewVoucher)
                    {
                        Close();
                    }
                }
                if (_isUndoViewVoucher)
                {
                    // Consider as refreshed because edit voucher
                    // is only valid for in progress and rejected vouchers
                    _isUndoViewVoucher = false;
                }
            }
        }
        /// <summary>
        /// Determines whether this instance can navigate to ledger.
        /// </summary>
        /// <returns><c>true</c> if this instance can navigate to ledger; otherwise, <c>false</c>.</returns>
        public bool CanNavigateToLedger()
        {
            // An FQ voucher in copy or undo mode is blocked whenever the type list holds any other
            // type; since Refresh always leaves RA and OE in the list, FQ vouchers cannot be
            // copied or undone. Otherwise a selected row and an active company preview are
            // required.
            if (VoucherList != null && VoucherTypeList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.JournalTypeId == JournalType.FQ.GetKeyValue() && (IsCopyVoucher | IsUndoVoucher))
            {
                if (VoucherTypeList.Any(x => x != JournalType.FQ))
                {
                    return false;
                }
            }
            return VoucherList != null && VoucherList.SelectedItem != null && AccCompPreview != null && AccCompPreview.IsInactive == false;
        }
        /// <summary>
        /// Determines whether this instance can navigate to view voucher.
        /// </summary>
        /// <returns><c>true</c> if this instance can navigate to view voucher; otherwise, <c>false</c>.</returns>
        private bool CanNavigateToViewVoucher()
        {
            return VoucherList != null && VoucherList.SelectedItem != null;
        }
        /// <summary>
        /// Determines whether the selected voucher can be deleted.
        /// </summary>
        /// <returns><c>true</c> if the selected voucher can be deleted; otherwise, <c>false</c>.</returns>
        private bool CanDelete()
        {
            // FQ vouchers follow their own rule: a child voucher cannot be deleted, and any other
            // FQ voucher can, without the active-preview check. Every other type needs a selected
            // row and an active preview.
            if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.JournalTypeId == JournalType.FQ.GetKeyValue())
            {
                return VoucherList.SelectedItem != null ? VoucherList.SelectedItem.IsChildVoucher == false : false;
            }
            return VoucherList != null && VoucherList.SelectedItem != null && AccCompPreview != null && AccCompPreview.IsInactive == false;
        }

        private bool CanDoubleClick()
        {
            // Double-click is enabled only in edit mode; the copy, undo and approve modes reach
            // their actions through the menu.
            if (VoucherList != null && VoucherList.Any() && VoucherList.SelectedItem!=null)
            {
                return IsEditVoucher;
            }
            return false;
        }
        #region Resource Executed Method
        /// <summary>
        /// Called when [double click].
        /// </summary>
        private void DoubleClick()
        {
            // In edit mode IsCopyVoucher is false and IsViewVoucher is true, so the view branch is
            // taken and NavigateToLedger opens the voucher for editing, as the one-shot view flag
            // is not set. Since each branch of Refresh sets IsViewVoucher, the later branches are
            // not reached while CanDoubleClick requires edit mode.
            if (VoucherList != null && VoucherList.Any() && VoucherList.SelectedItem != null)
            {
                if (IsCopyVoucher)
                {
                    NavigateToLedger();
                }
                else if (IsViewVoucher)
                {
                    NavigateToLedger();
                }
                else if (IsUndoVoucher)
                {
                    UndoVoucher();
                }
                else if (IsApproveReject)
                {
                    NavigateToLedger();
                }
                else if (IsEditVoucher)
                {
                    NavigateToLedger();
                }
            }
        }
        /// <summary>
        /// Determines whether this instance can execute print.
        /// </summary>
        /// <returns><c>true</c> if this instance can execute print; otherwise, <c>false</c>.</returns>
        private bool CanExecutePrint()
        {
            // Unlike the navigation checks, printing does not require the preview to be active.
            return VoucherList != null && VoucherList.SelectedItem != null && AccCompPreview != null;
        }

        #region Resource Executed Method
        /// <summary>
        /// Executes the print.
        /// </summary>
        private void ExecutePrint()
        {
            // The task is discarded, so the command returns at once while the request proceeds.
            var _ = PrintReport();
        }

        /// <summary>
        /// Prints the report.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task PrintReport()
        {
            // Also needs a non-blank company id on the preview.
            if (CanExecutePrint() && !string.IsNullOrWhiteSpace(AccCompPreview.AccountingCompanyId))
            {
                var selectedItem = VoucherList.SelectedItem;
                ReportLight reportRequest = null;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // The report definition is looked up by the file name key of
                    // ReportMaster.RS00000568; a cancelled lookup leaves it null and ends in the
                    // "No details found." alert.
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.RS00000568.GetKeyValue(), token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (reportRequest != null)
                {
                    // Output is PDF; only the @CoyID, @Voucher and @JrnType parameters are filled,
                    // each as a one-element list, and any other parameter keeps what the
                    // definition holds.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (ReportParameter p in reportRequest.ReportParameters)
                    {
                        if (p.ParameterName.Equals("@CoyID"))
                        {
                            p.ValueToSet = new List<Object>() { AccCompPreview.AccountingCompanyId };
                        }
                        if (p.ParameterName.Equals("@Voucher"))
                        {
                            p.ValueToSet = new List<Object>() { selectedItem.VoucherId };
                        }
                        if (p.ParameterName.Equals("@JrnType"))
                        {
                            p.ValueToSet = new List<Object>() { selectedItem.JournalTypeId };
                        }
                    }

                    AddIsBusy();
                    try
                    {
                        // The queued request id is kept in _reportRequestId for
                        // SendRequestMessenger.
                        _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    //Send the queue id for getting downloaded.
                    if (!string.IsNullOrWhiteSpace(_reportRequestId))
                    {
                        // A non-empty id is published through the messenger and a queued notice is
                        // shown; an empty id reports failure.
                        SendRequestMessenger(selectedItem.VoucherId);
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
        }
        /// <summary>
        /// Sends the request messenger.
        /// </summary>
        /// <param name="voucherNumber">The voucher number.</param>
        private void SendRequestMessenger(string voucherNumber)
        {
            // The message asks for the downloaded file to be opened and a success text naming the
            // voucher to be shown, and it is scoped by NavigationContext.ID.
            CustomQueueRequest customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = _reportRequestId;
            customQueueRequest.HideDownloadedDocumentOnUI = false;
            customQueueRequest.OpenDownloadedFile = true;
            customQueueRequest.SuccessMessage = $"Report for voucher number {voucherNumber} has been downloaded successfully.";
            customQueueRequest.ShowFileDownloadedMessage = true;
            // Sent as an Add change through the default MVVM Light messenger.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Add, NavigationContext.ID));
        }
        /// <summary>
        /// Exports the specified data grid.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private async void Export(VGridView dataGrid)
        {
            // The dialog title serves as both the file name and the sheet header.
            var fileName = Title;
            var header = Title;
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // The grid is turned into a workbook and written as XLSX into a memory stream, which
            // is rewound so the reader starts at the first byte.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse fileResponse = new ShipSureDocumentDownloadResponse();
            fileResponse.ByteStream = stream;
            // The identifier is the title plus the provider's first supported extension.
            fileResponse.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            var filePath = await VMService.DataService.DocumentService.ProcessDocumentDownload(fileResponse, new ProgressIndicator(),
                new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            // A non-blank path means the file was saved; Process.Start then opens it with the
            // program the system associates with its type.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data Exported successfully.");
                Process.Start(filePath);
            }
        }
        #endregion
        private bool CanScheduleRecurringJournals()
        {
            // Only RA and OE vouchers of an active company qualify.
            return AccCompPreview != null && AccCompPreview.IsInactive == false && VoucherList != null && VoucherList.SelectedItem != null && (VoucherList.SelectedItem.JournalTypeId == JournalType.RA.GetKeyValue() || VoucherList.SelectedItem.JournalTypeId == JournalType.OE.GetKeyValue());
        }
        private async void ScheduleRecurringJournals()
        {
            // If the alternate-rates check is cancelled, the flag stays false and the dialog still
            // opens.
            bool hasAlternateRates = false;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                hasAlternateRates = await VMService.DataService.SSFinanceAPI.CheckVoucherHasAlternateRates(AccCompPreview.AccountingCompanyId, VoucherList.SelectedItem.Entity.VoucherId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!hasAlternateRates)
            {
                // A ledger view model is built for the selected voucher with its journal type
                // description and the first searched status, null when no status filter is set;
                // its extra company information is loaded before the recurring-journal dialog
                // opens with it.
                var ledgerView = new LedgerViewModel(
                new LedgerCustomEntity
                {
                    AccCompPreview = AccCompPreview,
                    AccoutingCompanyDetails = AccoutingCompanyDetails,
                    VoucherNo = VoucherList.SelectedItem.Entity.VoucherId
                }, NavigationContext)
                {
                    VoucherType = VoucherList.SelectedItem.Entity.JournalTypeDescription,
                    VoucherStatus = _searchedVoucherStatus == null ? null : _searchedVoucherStatus.FirstOrDefault()
                };
                await ledgerView.GetAccountCompanyAdditionalInfo(IsBusy);
                VMService.ModuleNavigationService.Ledger.NavigateCreateRecurringJournalsDialog(NavigationContext, ledgerView);
            }
            else
            {
                // Vouchers with alternate rates are refused with an error.
                VMService.DialogService.AlertOnUI(MessageType.Error, "The selected voucher has alternate rates and cannot be used to create Recurring Journals!");
                return;
            }
        }
        #endregion
        /// <summary>
        /// To get the list of allowed extensions.
        /// </summary>
        /// <returns></returns>
        private async Task GetAllowedExtension()
        {
            // Uses the current token instead of creating one.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The allowed list is requested for a fixed category key.
                _cloudExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000031", null, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Builds a file-dialog filter string: each entry gives "name|*ext", joined by pipes,
            // then an "All Files" entry lists every extension. Example: entries A with ".pdf" and
            // B with ".png" give "A|*.pdf|B|*.png|All Files|*.pdf;*.png".
            if (_cloudExtensionDetails != null && _cloudExtensionDetails.Any())
            {
                string fileFilters = string.Empty;
                List<string> allFileFilters = new List<string>();
                foreach (var item in _cloudExtensionDetails)
                {
                    allFileFilters.Add("*" + item.DetExtension);
                    fileFilters += item.DetName + "|*" + item.DetExtension + "|";
                }
                // Trim removes the pipe left after the last entry.
                fileFilters = fileFilters.Trim('|');
                if (allFileFilters != null && allFileFilters.Any())
                {
                    fileFilters = fileFilters + "|All Files|" + string.Join(";", allFileFilters);
                }
                // Both are static members of LedgerCloudDocumentWrapper, so every wrapper instance
                // sees the latest list; an empty or failed lookup leaves the earlier values in
                // place.
                LedgerCloudDocumentWrapper.Filters = fileFilters;
                LedgerCloudDocumentWrapper._cloudEntityExtensionDetails = _cloudExtensionDetails;
            }
        }

        /// <summary>
        /// Returns the rate answer for the given companies, with duplicate ids removed before the
        /// call.
        /// </summary>
        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, CancellationToken cancellationToken)
        {
            List<AccCompanyApplicableRateRes> result = null;

            try
            {
                // A null or empty id list makes no call and yields an empty list.
                if (coyIds != null && coyIds.Any())
                {
                    // A failure other than cancellation (the client answers a failed call with
                    // null) is reported and the method then returns null; otherwise it returns a
                    // list, never null.
                    result = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds.Distinct().ToList(), cancellationToken);
                    if (result == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                        return null;
                    }
                }
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                // Cancellation is excluded by the filter, so it leaves the method as an exception
                // for the caller to catch.
                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                return null;
            }

            return result ?? new List<AccCompanyApplicableRateRes>();
        }

        public override void Cleanup()
        {
            // Command fields are cleared so the getters would build new commands on a later read.
            _clearCommand = null;
            _navigateViewVoucherCommand = null;
            _navigateVoucherCommand = null;
            _searchCommand = null;
            _voucherNumberChangedCommand = null;
            _doubleClickCommand = null;
            _deleteVoucherCommand = null;
            _printCommand = null;
            _exportCommand = null;
            _scheduleRecurringJournalsCommand = null;
            // Removes the handler registered in the constructor.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<bool>(this, "Refresh", RefreshGrid);
            if (VoucherList != null)
            {
                // Items are cleaned before the collection itself.
                VoucherList.CleanupItems();
                VoucherList.Cleanup();
                VoucherList = null;
            }
            if (VoucherTypeList != null)
            {
                VoucherTypeList.Clear();
                VoucherTypeList = null;
            }
            if (SelectedJournalType != null)
            {
                SelectedJournalType = null;
            }
            if (_searchedVoucherStatus != null)
            {
                _searchedVoucherStatus.Clear();
                _searchedVoucherStatus = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (AccoutingCompanyDetails != null)
            {
                AccoutingCompanyDetails = null;
            }
            if (AccCompPreview != null)
            {
                AccCompPreview = null;
            }
            if (_lineLevelDocuments != null)
            {
                _lineLevelDocuments = null;
            }
            // The date setters accept null, so these assignments pass their checks and clear the
            // range; base cleanup runs last.
            FromDate = null;
            ToDate = null;
            SelectableStartDate = null;
            base.Cleanup();
        }
        #endregion
    }
}
