/*
 * Drives a dialog that lists general-ledger vouchers for an accounting company and its related
 * companies, and lets the user search, view, copy, edit, undo, approve or reject, delete and
 * export them. Refresh receives the company detail, the company preview and a title in a
 * dictionary. The title picks the mode, and the mode sets the status filter, the earliest
 * selectable date, the action flags, the journal types offered and the context menu; a default
 * search then runs. Each search builds a new paged voucher collection from the current filters,
 * and the row selected in that collection feeds every action command. Navigation hands a ledger
 * entity tagged with a calling view to the ledger module, while delete and undo call the accounts
 * service and then search again.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// This class contains properties that this view can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    internal class ConsolidatedVoucherActionsDialogViewModel : BaseNavigationViewModel
    {
        #region Member Variables

        /// <summary>
        /// Company detail passed in through Refresh; its cutoff date and vessel management dates
        /// bound the search and undo dates, and its CoyId is appended to the window title.
        /// </summary>
        private AccCompanyDetail _acccompanyEntity;
        private AccountingCompanyPreview _accCompPreview;
        /// <summary>
        /// Mode title from the Refresh parameters, matched exactly in SetSelectableStartDate and by
        /// substring in SetVoucherActions; the intercompany ledger views also receive it as
        /// TitleName.
        /// </summary>
        private string _title;
        private string _finYearStartDate;
        /// <summary>
        /// Status filter sent with each search. Null means no status filter. Otherwise it holds one
        /// status, set by the title switch.
        /// </summary>
        private List<GLVoucherStatus> _searchedVoucherStatus;
        /// <summary>
        /// One-shot flag for NavigateToLedger. It is set by the view command, or during navigation
        /// in edit and approval modes, and it keeps the dialog open. NavigateToLedger clears it
        /// once it has read it.
        /// </summary>
        private bool _isUndoViewVoucher = false;
        /// <summary>
        /// Line-level documents of the voucher being deleted. ExecuteDelete fetches them before the
        /// delete call, and DeleteVoucherDocuments removes them afterwards.
        /// </summary>
        private List<GltransactionLineLevelDocument> _lineLevelDocuments = null;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private ConsolidatedVoucherCollectionViewModel _voucherList;
        private RelayCommand _voucherNumberChangedCommand;
        private DateTime? _selectableStartDate;
        private bool _isRejectVouchers;
        private List<JournalType> _voucherTypeList;
        private bool _isCopyVoucher;
        private bool _isEditVoucher;
        private bool _isUndoVoucher;
        private RelayCommand _navigateVoucherCommand;
        private RelayCommand _navigateViewVoucherCommand;
        private bool _isDelete;
        private bool _isViewVoucher;
        private bool _isApproveReject;
        private bool _isExportVisible;
        private bool _isPrintActionVisible;
        private string _searchVoucherNumber;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool? _isGroupedByTransactionDate;
        private JournalType? _selectedJournalType;
        private RelayCommand _undoVoucherCommand;
        private RelayCommand _doubleClickCommand;
        private RelayCommand _deleteVoucherCommand;
        /// <summary>
        /// Column caption for the date column. Search sets it to match the grouping option used for
        /// the last query.
        /// </summary>
        private string _gridDateHeader;
        private bool _isTransactionDate;
        private List<AccCompanyHierarchyResponse> _parentChildCoyList;
        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// True when the last search used one of the two intercompany journal types; the company
        /// picker is tied to this flag.
        /// </summary>
        private bool _isInterCoVouchers;
        private RelayCommand<VGridView> _exportCommand;

        #endregion

        #region Properties

        #region VoucherList
        /// <summary>
        /// Gets or sets the VoucherList property
        /// </summary>
        public ConsolidatedVoucherCollectionViewModel VoucherList
        {
            get
            {
                return _voucherList;
            }
            set
            {
                // Each search replaces the whole collection instance, so bindings see a new object
                // rather than changed items.
                Set(() => VoucherList, ref _voucherList, value);
            }
        }
        #endregion

        #region SelectableStartDate
        /// <summary>
        /// The start date based on the Calendar year for First year and subsequent Finance year issue. Or the earliest WelnerenManageStart, else the earliest WelnerenPurchStart
        /// </summary>
        public DateTime? SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                // Lower bound for FromDate. The FromDate setter rejects earlier values, and
                // SetSelectableStartDate derives it from the company and the mode.
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }
        /// <summary>
        /// Maximum 18months lookup 
        /// </summary>
        public DateTime SelectableEndDate => DateTime.Now.Date.AddMonths(18).Date;

        #endregion

        #region IsRejectVouchers
        /// <summary>
        /// If true it will display the reject reason column in grid
        /// </summary>
        public bool IsRejectVouchers
        {
            get
            {
                return _isRejectVouchers;
            }
            set
            {
                Set(() => IsRejectVouchers, ref _isRejectVouchers, value);
            }
        }
        #endregion

        #region VoucherTypeList
        public List<JournalType> VoucherTypeList
        {
            get
            {
                return _voucherTypeList;
            }
            set
            {
                Set(() => VoucherTypeList, ref _voucherTypeList, value);
            }
        }
        #endregion

        #region IsCopyVoucher

        public bool IsCopyVoucher
        {
            get
            {
                return _isCopyVoucher;
            }
            set
            {
                Set(() => IsCopyVoucher, ref _isCopyVoucher, value);
            }
        }

        #endregion

        #region IsEditVoucher

        public bool IsEditVoucher
        {
            get
            {
                return _isEditVoucher;
            }
            set
            {
                Set(() => IsEditVoucher, ref _isEditVoucher, value);
            }
        }

        #endregion

        #region IsUndoVoucher

        public bool IsUndoVoucher
        {
            get
            {
                return _isUndoVoucher;
            }
            set
            {
                Set(() => IsUndoVoucher, ref _isUndoVoucher, value);
            }
        }

        #endregion

        #region IsDelete

        /// <summary>
        /// If true, voucher actions can perform delete action
        /// </summary>
        public bool IsDelete
        {
            get
            {
                return _isDelete;
            }
            set
            {
                Set(() => IsDelete, ref _isDelete, value);
            }
        }

        #endregion

        #region IsViewVoucher

        /// <summary>
        /// If true, voucher actions can perform view voucher action
        /// </summary>
        public bool IsViewVoucher
        {
            get
            {
                return _isViewVoucher;
            }
            set
            {
                Set(() => IsViewVoucher, ref _isViewVoucher, value);
            }
        }

        #endregion

        #region IsApproveReject

        /// <summary>
        /// If true, voucher actions can perform Approve/Reject voucher action
        /// </summary>
        public bool IsApproveReject
        {
            get
            {
                return _isApproveReject;
            }
            set
            {
                Set(() => IsApproveReject, ref _isApproveReject, value);
            }
        }



        #endregion

        #region IsExportVisible

        /// <summary>
        /// If true, voucher actions can perform export action
        /// </summary>
        public bool IsExportVisible
        {
            get
            {
                return _isExportVisible;
            }
            set
            {
                Set(() => IsExportVisible, ref _isExportVisible, value);
            }
        }

        #endregion

        #region IsPrintActionVisible
        public bool IsPrintActionVisible
        {
            get
            {
                return _isPrintActionVisible;
            }
            set
            {
                Set(() => IsPrintActionVisible, ref _isPrintActionVisible, value);
            }
        }
        #endregion

        #region SearchVoucherNumber
        /// <summary>
        /// Voucher Number user wants to search
        /// </summary>
        public string SearchVoucherNumber
        {
            get
            {
                return _searchVoucherNumber;
            }
            set
            {
                Set(() => SearchVoucherNumber, ref _searchVoucherNumber, value);
                // The voucher number alone can enable the search, so each change re-evaluates
                // CanSearch and the other commands.
                RaiseCommandChanges();
            }
        }
        #endregion

        #region FromDate
        /// <summary>
        /// from Date to search
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                
                // A FromDate later than the current ToDate is rejected with an alert and the old
                // value stays. A null value passes both checks, because lifted comparisons with
                // null are false, so the date can be cleared.
                if (ToDate != null && value > ToDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Model.Messages.InvalidDateMessage);
                }
                else if(value < SelectableStartDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Model.Messages.MaximumFromDate18MonthsMessage);
                }
                else
                {
                    // Only the date part is stored. For example, a pick at 14:30 becomes midnight
                    // of the same day, which keeps the start of the range inclusive.
                    if (value != null)
                    {
                        value = value?.Date;
                    }
                    Set(() => FromDate, ref _fromDate, value);                   
                }
               

                // Runs whether or not the value was accepted, so Search's enabled state follows
                // whatever FromDate now holds.
                RaiseCommandChanges();
            }
        }
        #endregion

        #region ToDate
        /// <summary>
        /// to Date to search
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // A ToDate earlier than FromDate is rejected with an alert and left unchanged;
                // null is accepted.
                if (FromDate != null && value < FromDate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Model.Messages.InvalidDateMessage);
                }
                else
                {
                    // Stretches the date to the last second of its day so that vouchers later that
                    // day fall inside the range. For example, a midnight value becomes 23:59:59 of
                    // the same day. Any value whose hour is already 23 is kept as given.
                    if (value != null && value.Value.Hour != 23)
                    {
                        value = value.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    }

                    Set(() => ToDate, ref _toDate, value);
                }
               
                RaiseCommandChanges();
            }
        }
        #endregion

        #region IsGroupedByTransactionDate

        /// <summary>
        /// Filter by group transaction data
        /// </summary>
        public bool? IsGroupedByTransactionDate
        {
            get
            {
                return _isGroupedByTransactionDate;
            }
            set
            {
                // Changing the grouping does not search by itself. The grid header and the query
                // flag change only on the next Search, and a null value counts as false in both.
                Set(() => IsGroupedByTransactionDate, ref _isGroupedByTransactionDate, value);
            }
        }

        #endregion

        #region SelectedJournalType
        /// <summary>
        /// Journal Type selected by user from combo box
        /// </summary>
        public JournalType? SelectedJournalType
        {
            get
            {
                return _selectedJournalType;
            }
            set
            {
                Set(() => SelectedJournalType, ref _selectedJournalType, value);
                
                // A journal type is part of the filter set that can enable Search when no voucher
                // number is typed.
                RaiseCommandChanges();

            }
        }
        #endregion

        #region GridDateHeader
        /// <summary>
        /// Grid header date tbased selected Grouped BY
        /// </summary>
        public string GridDateHeader
        {
            get
            {
                return _gridDateHeader;
            }
            set
            {
                // Uses the caller-name overload of Set, so the notification names GridDateHeader.
                Set(ref _gridDateHeader, value);
            }
        }

        #endregion

        #region IsTransactionDate

        public bool IsTransactionDate
        {
            get
            {
                return _isTransactionDate;
            }
            set
            {
                Set(() => IsTransactionDate, ref _isTransactionDate, value);
            }
        }

        #endregion

        #region Company List

        /// <summary>
        /// Gets or sets the ParentChildCoyList property
        /// </summary>
        public List<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get
            {
                return _parentChildCoyList;
            }
            set
            {
                Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }

        #endregion

        #region SelectedAccountingCompanyId

        /// <summary>
        /// Gets or sets the SelectedAccountingCompanyId property
        /// </summary>
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get
            {
                return _selectedAccountingCompanyId;
            }
            set
            {
                Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
                // Holds a hierarchy entry, not a bare id; GetVoucherList reads its CoyId. Null
                // means searching under the dialog's own company across the hierarchy.
                RaiseCommandChanges();
            }
        }

        #endregion

        #region ContextMenu

        /// <summary>
        /// Gets or sets the ContextMenu property
        /// </summary>
        public List<MenuItem> ContextMenu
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

        #endregion

        #region IsInterCoVouchers

        /// <summary>
        /// Gets or sets the IsInterCoVouchers property
        /// </summary>
        public bool IsInterCoVouchers
        {
            get
            {
                return _isInterCoVouchers;
            }
            set
            {
                // Bound state only; Search recomputes it from the selected journal type each time.
                Set(() => IsInterCoVouchers, ref _isInterCoVouchers, value);
            }
        }

        #endregion

        #endregion

        #region Commands

        #region SearchCommand
        /// <summary>
        /// The <see cref="SearchCommand" /> property's name.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    // Created lazily. RaiseCommandChanges reads this property, so the command
                    // exists as soon as any filter changes.
                    _searchCommand = new RelayCommand(Search, CanSearch);
                }

                return _searchCommand;
            }
        }

        #endregion

        #region ClearCommand
        /// <summary>
        /// The <see cref="ClearCommand" /> property's name.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                if (_clearCommand == null)
                {
                    // Clear restores the default filters, and that method also runs a search when
                    // voucher types are loaded.
                    _clearCommand = new RelayCommand(SetDeafultSearchParameter);
                }

                return _clearCommand;
            }
        }
        #endregion

        #region VoucherNumberChangedCommand
        /// <summary>
        /// The <see cref="VoucherNumberChangedCommand" /> property's name.
        /// </summary>
        public RelayCommand VoucherNumberChangedCommand
        {
            get
            {
                if (_voucherNumberChangedCommand == null)
                {
                    // Only refreshes Search's enabled state; it does not search.
                    _voucherNumberChangedCommand = new RelayCommand(() => { if (SearchCommand != null) { SearchCommand.RaiseCanExecuteChanged(); } });
                }

                return _voucherNumberChangedCommand;
            }
        }
        #endregion

        #region NavigateVoucherCommand

        /// <summary>
        /// Sets and gets the NavigateVoucherCommand property.
        /// </summary>
        public RelayCommand NavigateVoucherCommand
        {
            get
            {
                if (_navigateVoucherCommand == null)
                {
                    // Shared by the Copy, Approve/Reject and Edit menu items; NavigateToLedger
                    // picks the target view from the mode flags and the title.
                    _navigateVoucherCommand = new RelayCommand(NavigateToLedger, CanNavigateToLedger);
                }

                return _navigateVoucherCommand;
            }
        }

        #endregion

        #region NavigateViewVoucherCommand

        /// <summary>
        /// Sets and gets the NavigateViewVoucherCommand property.
        /// </summary>
        public RelayCommand NavigateViewVoucherCommand
        {
            get
            {
                if (_navigateViewVoucherCommand == null)
                {
                    _navigateViewVoucherCommand = new RelayCommand(NavigateToViewVoucher, CanNavigateToViewVoucher);
                }

                return _navigateViewVoucherCommand;
            }
        }

        #endregion

        #region UndoVoucherCommand

        /// <summary>
        /// Sets and gets the UndoVoucherCommand property.
        /// </summary>
        public RelayCommand UndoVoucherCommand
        {
            get
            {
                if (_undoVoucherCommand == null)
                {
                    // Uses the same predicate as navigation, so undo is blocked for inactive
                    // companies and for the balance-carried case that CanNavigateToLedger handles.
                    _undoVoucherCommand = new RelayCommand(UndoVoucher, CanNavigateToLedger);
                }

                return _undoVoucherCommand;
            }
        }

        #endregion

        #region DoubleClickCommand

        /// <summary>
        /// Sets and gets the DoubleClickCommand property.
        /// </summary>
        public RelayCommand DoubleClickCommand
        {
            get
            {
                if (_doubleClickCommand == null)
                {
                    // Enabled only when a row is selected in an edit-capable mode, as decided by
                    // CanDoubleClick.
                    _doubleClickCommand = new RelayCommand(DoubleClick, CanDoubleClick);
                }

                return _doubleClickCommand;
            }
        }

        #endregion


        #region DeleteVoucherCommand

        /// <summary>
        /// Deletes the selected voucher
        /// </summary>
        public RelayCommand DeleteVoucherCommand
        {
            get
            {
                if (_deleteVoucherCommand == null)
                {
                    // The backing field is used in RaiseCommandChanges, so this command is
                    // re-evaluated only after the view has created it.
                    _deleteVoucherCommand = new RelayCommand(Delete, CanDelete);
                }

                return _deleteVoucherCommand;
            }
        }
        #endregion

        #region ExportCommand
        /// <summary>
        /// The <see cref="ExportCommand" /> property's name.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                if (_exportCommand == null)
                {
                    // Has no enabled-state predicate; the grid to export arrives as the command
                    // parameter.
                    _exportCommand = new RelayCommand<VGridView>(Export);
                }

                return _exportCommand;
            }
        }

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Base title, name and context start empty; Refresh supplies the real title later.
        /// </summary>
        public ConsolidatedVoucherActionsDialogViewModel() : base(string.Empty, string.Empty, null)
        {

            // Listens for bool messages sent under the "Refresh" token so that other views can ask
            // this grid to reload. Cleanup removes the registration.
            Messenger.Default.Register<bool>(this, "Refresh", RefreshGrid);
        }

        #endregion

        #region implementation
        protected override async void Refresh(object parameter)
        {
            // Parameters other than a string-keyed dictionary are ignored, so the dialog keeps its
            // previous state.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter != null)
                {
                    // Both company keys are read with the indexer, so they must be present; only
                    // "title" is optional and defaults to empty.
                    _acccompanyEntity = inputParameter["accoutingCompanyDetails"] as AccCompanyDetail;
                    _accCompPreview = inputParameter["accCompPreview"] as AccountingCompanyPreview;
                    _title = inputParameter.ContainsKey("title") ? inputParameter["title"].ToString() : string.Empty;
                }

                // The start date and status filter must exist before SetDeafultSearchParameter
                // sets FromDate, because that setter validates against SelectableStartDate.
                SetSelectableStartDate();

                // Title must be set before the first search, because GetVoucherList passes it to
                // the collection and NavigateToLedger matches modes against it.
                Title = _title + " - " + _acccompanyEntity.CoyId;

                // The full journal-type list must exist before SetVoucherActions removes entries
                // for copy and undo modes, and before the default search picks the first type.
                AssignVoucherList();
                SetVoucherActions();
                // Resets the filters and, with voucher types loaded, runs the first search.
                SetDeafultSearchParameter();

                // The context menu depends on the action flags set just above.
                if (VoucherTypeList != null)
                {
                    InitialiseContextMenu();
                }
                // The company picker list loads last and asynchronously, after the first search
                // has already started.
                await GetParentChildCoyListAsync();
            }
        }

        private void SetSelectableStartDate()
        {
            if (_acccompanyEntity != null)
            {
                // Default floor is 1 January of the current year. A vessel-managed company may
                // move it to the earliest management start, or failing that the earliest purchase
                // start, but only a date already reached.
                DateTime? calendarYearStartDate = new DateTime(DateTime.Now.Year, 1, 1);
            
                if (_acccompanyEntity.VesselManagementDetail != null && _acccompanyEntity.VesselManagementDetail.Any())
                {
                    //2021-10-04 - dev: Check if Vessel Purchase / Management Start Date is still not reach, then it should start from WELNEREN Purchase/ Mgmt Start date
                    if (_acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenManageStart) != null &&
                        _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenManageStart) <= DateTime.Today)
                    {
                        // Min over nullable dates skips nulls and yields null only when every
                        // entry is null, so this assignment is never null.
                        calendarYearStartDate = _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenManageStart);
                    }
                    else if(_acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenPurchStart) != null &&
                        _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenPurchStart) <= DateTime.Today)
                    {
                        calendarYearStartDate = _acccompanyEntity.VesselManagementDetail.Min(item => item.WelnerenPurchStart);
                    }
                }
                
                // Eighteen months back from today. The later of this and the floor above wins.
                // With the plain 1 January floor, the floor always wins, because eighteen months
                // back lands in an earlier year. A vessel start two years ago loses to the
                // eighteen-month point.
                var oneYearHistoricalStart = DateTime.Now.AddMonths(-18).Date;

                SelectableStartDate = oneYearHistoricalStart >= calendarYearStartDate ? oneYearHistoricalStart : calendarYearStartDate;
                // SelectableEndDate is computed from today's date and has no setter, so its change
                // is raised by hand here.
                this.RaisePropertyChanged(()=> SelectableEndDate);
                _searchedVoucherStatus = new List<GLVoucherStatus>();

                // Exact title match. Copy, edit, undo and unknown titles search every status. The
                // three status modes filter on one status and drop the eighteen-month cap, going
                // back to the floor chosen above.
                switch (_title)
                {
                    case "Copy Voucher":
                    case "Edit Voucher":
                    case "Undo Voucher":
                        _searchedVoucherStatus = null;
                        break;
                    case "Awaiting Approval Vouchers":
                        _searchedVoucherStatus.Add(GLVoucherStatus.AwaitingApproval);
                        SelectableStartDate = calendarYearStartDate;
                        break;
                    case "Draft Vouchers":
                        _searchedVoucherStatus.Add(GLVoucherStatus.Draft);
                        SelectableStartDate = calendarYearStartDate;
                        break;
                    case "Rejected Vouchers":
                        _searchedVoucherStatus.Add(GLVoucherStatus.Rejected);
                        SelectableStartDate = calendarYearStartDate;
                        // Rejected mode also shows the reject reason column.
                        IsRejectVouchers = true;
                        break;
                    default:
                        _searchedVoucherStatus = null;
                        break;
                }
            }
        }

        private void AssignVoucherList()
        {
            // The five journal types the dialog can search. Copy and undo modes later remove three
            // of them, and the default search selects the first one left.
            List<JournalType> _jResult = new List<JournalType>
            {
                JournalType.LoanInterest, JournalType.AccrualReversal, JournalType.BalanceCarried,
                JournalType.InterCompanySingle, JournalType.InterCompanyMulti
            };

            if (_jResult != null)
            {
                VoucherTypeList = _jResult;
            }
        }

        private void SetVoucherActions()
        {
            // Modes are matched by substring on the title, and the first branch that matches sets
            // all eight action flags. An unmatched title leaves every flag at its previous value.
            if (_title.Contains("Copy Voucher"))
            {
                IsCopyVoucher = true;
                IsEditVoucher = false;
                IsViewVoucher = true;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = false;
                IsPrintActionVisible = false;
                IsExportVisible = false;
                // Copy and undo modes offer only loan-interest and accrual-reversal types.
                // CanNavigateToLedger relies on this to block balance-carried rows.
                VoucherTypeList.Remove(JournalType.BalanceCarried);
                VoucherTypeList.Remove(JournalType.InterCompanySingle);
                VoucherTypeList.Remove(JournalType.InterCompanyMulti);
            }
            else if (_title.Contains("Edit Voucher"))
            {
                IsEditVoucher = true;
                IsCopyVoucher = false;
                IsViewVoucher = true;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = false;
                // Print is offered only when company details were supplied.
                IsPrintActionVisible = _acccompanyEntity !=null;
                IsExportVisible = false;
            }
            else if (_title.Contains("Rejected Vouchers"))
            {
                // Edit and delete in rejected mode both depend on the same ledger security key and
                // need company details.
                IsEditVoucher = _acccompanyEntity != null && VMService.ModuleService.GetSecurityKey("Ledger", "3A8996C3-E000-484E-B8BB-9EB3187A8284").Permission;
                IsCopyVoucher = false;
                IsViewVoucher = true;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = _acccompanyEntity != null && VMService.ModuleService.GetSecurityKey("Ledger", "3A8996C3-E000-484E-B8BB-9EB3187A8284").Permission;
                IsPrintActionVisible = _acccompanyEntity != null;
                IsExportVisible = true;
            }
            else if (_title.Contains("Undo Voucher"))
            {
                IsUndoVoucher = true;
                IsEditVoucher = false;
                IsCopyVoucher = false;
                IsViewVoucher = true;
                IsApproveReject = false;
                IsDelete = false;
                IsPrintActionVisible = false;
                IsExportVisible = false;
                VoucherTypeList.Remove(JournalType.BalanceCarried);
                VoucherTypeList.Remove(JournalType.InterCompanySingle);
                VoucherTypeList.Remove(JournalType.InterCompanyMulti);
            }
            else if (_title.Contains("Awaiting Approval Vouchers"))
            {
                // Approve/reject and edit in the approval queue are gated by separate ledger
                // security keys.
                IsApproveReject = _acccompanyEntity != null && VMService.ModuleService.GetSecurityKey("Ledger", "78C7D0F9-DCE4-4794-9FC6-2FDD9F23D1F9").Permission;
                IsViewVoucher = true;
                IsEditVoucher = _acccompanyEntity != null && VMService.ModuleService.GetSecurityKey("Ledger", "57F05BB7-D9B8-4300-9833-C918C7046211").Permission;
                IsCopyVoucher = false;
                IsUndoVoucher = false;
                IsDelete = false;
                IsPrintActionVisible = _acccompanyEntity != null;
                IsExportVisible = true;

            }
            else if (_title.Contains("Draft Vouchers"))
            {
                // In draft mode a single security key gates both edit and delete.
                IsEditVoucher = _acccompanyEntity != null && VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission;
                IsViewVoucher = true;
                IsCopyVoucher = false;
                IsUndoVoucher = false;
                IsApproveReject = false;
                IsDelete = _acccompanyEntity != null && VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission;
                IsPrintActionVisible = _acccompanyEntity != null;
                IsExportVisible = true;
            }
        }

        private void SetDeafultSearchParameter()
        {
            // Clearing the voucher number first makes the date and type filters govern the default
            // search.
            SearchVoucherNumber = null;
            IsGroupedByTransactionDate = true;
            // FromDate is the later of the day after the ledger cutoff and SelectableStartDate.
            // For example, if the cutoff is the last day of a closed period that falls after the
            // start date, the range opens on the first day after it. With no cutoff it is simply
            // SelectableStartDate.
            FromDate = _acccompanyEntity.CoyGeneralLedgerCutoffDate == null ? SelectableStartDate :
                _acccompanyEntity.CoyGeneralLedgerCutoffDate.Value.AddDays(1) > SelectableStartDate ?
                _acccompanyEntity.CoyGeneralLedgerCutoffDate.Value.AddDays(1) : SelectableStartDate;
            // FromDate is set before ToDate, so its check runs against the previous ToDate, which
            // is null on first load. The ToDate setter then turns today's midnight into 23:59:59
            // today.
            ToDate = DateTime.Now.Date;
            SelectedAccountingCompanyId = null;

            if (VoucherTypeList != null)
            {
                // The default search runs on the first journal type left after mode filtering.
                SelectedJournalType = VoucherTypeList.FirstOrDefault();
                Search();
            }
        }

        private bool CanSearch()
        {
            // A typed voucher number enables search alone; otherwise journal type, FromDate and
            // ToDate must all be set.
            return !string.IsNullOrEmpty(SearchVoucherNumber) || ((SelectedJournalType != null && FromDate != null && ToDate != null));
        }

        private void Search()
        {
            //2021-10-26 - Dev: If user selects Inter-Company or Inter-Company (Single) Journal Type, need to lock off to prevent user from changing coy
            IsInterCoVouchers = SelectedJournalType != null && (SelectedJournalType == JournalType.InterCompanySingle || SelectedJournalType == JournalType.InterCompanyMulti);
            // A non-blank voucher number overrides the other filters. Type and dates are sent as
            // null and only the trimmed number is searched. For example, " V1 " searches "V1"
            // across all types and dates.
            JournalType? tempjournalType = string.IsNullOrWhiteSpace(SearchVoucherNumber) ? SelectedJournalType : new JournalType?();
            string tempvoucherNumber = !string.IsNullOrWhiteSpace(SearchVoucherNumber) ? SearchVoucherNumber.Trim() : null;
            DateTime? tempfromDate = string.IsNullOrWhiteSpace(SearchVoucherNumber) ? FromDate : new DateTime?();
            DateTime? temptoDate = string.IsNullOrWhiteSpace(SearchVoucherNumber) ? ToDate : new DateTime?();

            // GetVoucherList also assigns VoucherList, so this second assignment sets the same
            // instance.
            VoucherList = GetVoucherList(tempjournalType, tempvoucherNumber, tempfromDate, temptoDate);

            // The header matches the grouping flag that this query used, so the date column shows
            // transaction date or creation date.
            if (IsGroupedByTransactionDate != null && IsGroupedByTransactionDate.Value)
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

        private ConsolidatedVoucherCollectionViewModel GetVoucherList(JournalType? journalType, string voucherNumber, DateTime? fromDate, DateTime? toDate)
        {
            // Builds the paged request. The company comes from the picker, or from the dialog's
            // preview when nothing is picked. Only the first entry of the status filter is sent,
            // and the single-company flag is set only when the picked entry has a CoyId. Title and
            // RaiseCommandChanges go to the collection as well.
            VoucherList = new ConsolidatedVoucherCollectionViewModel(
                new ConsolidatedGLVoucherPagedRequest
                {
                    GlVoucherRequest = new ConsolidatedGLVoucherRequest
                    {
                        CoyId = SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : _accCompPreview.AccountingCompanyId,
                        FromDate = fromDate,
                        ToDate = toDate,
                        JournalType = journalType.HasValue ? journalType.Value.GetKeyValue() : null,
                        Voucher = voucherNumber,
                        VoucherStatus = _searchedVoucherStatus != null ? _searchedVoucherStatus.FirstOrDefault().GetKeyValue() : null,
                        IsGroupByTranDate = _isGroupedByTransactionDate.HasValue ? _isGroupedByTransactionDate.Value : false,
                        // Fetch by specific coyid
                        IsFetchSingleCoy = SelectedAccountingCompanyId != null && SelectedAccountingCompanyId.CoyId != null ? true : false
                    }
                }, NavigationContext, Title, RaiseCommandChanges);
            // Returns the collection it has just assigned to VoucherList.
            return VoucherList;
        }

        /// <summary>
        /// Raises <see cref="RelayCommand.RaiseCanExecuteChanged"/> of all the commands that the view model exposes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The property getters create the search, view, navigate and undo commands if needed.
            // Delete and double-click are read through their fields, so they are refreshed only
            // once the view has created them.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (NavigateViewVoucherCommand != null)
            {
                NavigateViewVoucherCommand.RaiseCanExecuteChanged();
            }

            if (NavigateVoucherCommand != null)
            {
                NavigateVoucherCommand.RaiseCanExecuteChanged();
            }

            if (_deleteVoucherCommand != null)
            {
                _deleteVoucherCommand.RaiseCanExecuteChanged();
            }
            if (UndoVoucherCommand != null)
            {
                UndoVoucherCommand.RaiseCanExecuteChanged();
            }
            if (_doubleClickCommand != null)
            {
                _doubleClickCommand.RaiseCanExecuteChanged();
            }
            // The base class refreshes its own commands after these.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Get parent child coy list
        /// </summary>
        private async Task GetParentChildCoyListAsync()
        {
            // The list is reset to empty first, so the picker shows no stale companies while
            // loading, and it stays empty if the call is cancelled.
            ParentChildCoyList = new List<AccCompanyHierarchyResponse>();

            // Works under the base class's shared cancellation token, released and fetched again
            // for this call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                // The hierarchy is requested for the dialog's own company, with true passed as the
                // second argument.
                ParentChildCoyList = await VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(_accCompPreview.AccountingCompanyId, true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                // The picker shows "CoyId - VesselName". For example, company C7 with vessel Alpha
                // shows as "C7 - Alpha".
                ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }
        }

        public bool CanNavigateToLedger()
        {
            //2022-01-11 BUG001: Special Condition when Copy a Balance Brought Forward able to copy any other Journal Type from the View
            if (VoucherList != null && VoucherTypeList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.Entity != null && VoucherList.SelectedItem.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.BalanceCarried)
                && (IsCopyVoucher || IsUndoVoucher))
            {
                // In copy and undo modes the type list keeps loan-interest and accrual-reversal,
                // so this check holds and a selected balance-carried voucher cannot be copied or
                // undone there.
                if (VoucherTypeList.Any(x => x != JournalType.BalanceCarried))
                {
                    return false;
                }
            }
            // Otherwise a row must be selected and the dialog's company preview must exist and be
            // active.
            return (VoucherList != null && VoucherList.SelectedItem != null && _accCompPreview != null && !_accCompPreview.IsInactive);
        }

        private async void NavigateToLedger()
        {
            // The selection is captured before any await; the later lookups read VoucherList
            // again.
            var selectedVoucher = VoucherList.SelectedItem;
            if (selectedVoucher.Entity != null)
            {
                // Starts from empty objects. If the preview search finds nothing, the empty
                // preview stays in place, and the fallback to the dialog's preview below applies
                // only when this is set to null.
                AccountingCompanyPreview accCompPreview = new AccountingCompanyPreview();
                AccCompanyDetail accCompEntity = new AccCompanyDetail();
                if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.Entity != null)
                {
                    AccountingCompanySearchRequest accountingCompanySearchRequest = new AccountingCompanySearchRequest()
                    {
                        AccountingCompanyId = VoucherList.SelectedItem.Entity.CoyId,
                    };
                    // In the consolidated view the voucher may belong to a related company, so
                    // that company's detail and preview are fetched by the voucher's CoyId.
                    accCompEntity = await GetAccountingCompanyDetailsAsync(VoucherList.SelectedItem.Entity.CoyId);

                    List<AccountingCompanyPreview> result = await GetAccountCompanyAdditionalInfo(accountingCompanySearchRequest);
                    if (result != null && result.Any())
                    {
                        accCompPreview = result.FirstOrDefault();
                    }
                }
                else
                {
                    accCompEntity = null;
                    accCompPreview = null;
                }
                LedgerCustomEntity transactionCustomEntity = new LedgerCustomEntity();
                // Null lookups fall back to the dialog's own company detail and preview.
                transactionCustomEntity.AccCompPreview = accCompPreview != null ? accCompPreview : _accCompPreview;
                transactionCustomEntity.AccoutingCompanyDetails = accCompEntity != null ? accCompEntity : _acccompanyEntity;
                transactionCustomEntity.VoucherNo = selectedVoucher.Entity.VoucherId;
                transactionCustomEntity.VoucherCreatorId = selectedVoucher.Entity.CreatedById;
                transactionCustomEntity.IsChildVoucher = selectedVoucher.Entity.IsChildVoucher;
                transactionCustomEntity.IsConsolidatedGLView = true;
                // The view flag wins over every mode. Otherwise copy, then undo, then the title
                // choose the calling view, with SearchForVoucher as the default.
                if (!_isUndoViewVoucher)
                {

                    if (_isCopyVoucher)
                    {
                        transactionCustomEntity.CallingView = MainGridMenu.CopyVoucher;
                    }
                    else if (IsUndoVoucher)
                    {
                        transactionCustomEntity.CallingView = MainGridMenu.UndoJournalEntry;
                    }
                    else
                    {

                        // Title includes _title plus the company suffix, so the substring checks
                        // still match the mode names.
                        if (base.Title.Contains("Draft Vouchers"))
                        {
                            transactionCustomEntity.CallingView = MainGridMenu.RetrieveDraftVouchers;
                        }
                        else if (base.Title.Contains("Awaiting Approval Vouchers"))
                        {
                            transactionCustomEntity.CallingView = MainGridMenu.RetrievePendingApprovalVouchers;
                            // Approving keeps the dialog open: the flag stops Close below and is
                            // cleared at the end of this method.
                            _isUndoViewVoucher = true;
                        }
                        else if (base.Title.Contains("Edit Voucher"))
                        {
                            transactionCustomEntity.CallingView = MainGridMenu.EditVoucher;
                        }
                        else if (base.Title.Contains("Rejected Vouchers"))
                        {
                            transactionCustomEntity.CallingView = MainGridMenu.RejectedVoucher;
                        }
                        else
                        {
                            transactionCustomEntity.CallingView = MainGridMenu.SearchForVoucher;
                        }
                    }
                }
                else
                {
                    // Read-only view of the voucher, used by the View command.
                    transactionCustomEntity.CallingView = MainGridMenu.ViewVoucherForUndo;
                    transactionCustomEntity.IsView = true;
                }

                if (VoucherList != null && VoucherList.SelectedItem != null)
                {
                    if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.LoanInterest))
                    {
                        transactionCustomEntity.EntryType = JournalType.LoanInterest;
                        // Each ledger window is keyed by voucher number, company id and calling
                        // view joined together. For example, voucher V100 of company C7 in edit
                        // mode gives "V100C7EditVoucher". Accrual reversals open the reversal
                        // ledger, and the other four types open the vessel account ledger.
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                    else if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.AccrualReversal))
                    {
                        transactionCustomEntity.EntryType = JournalType.AccrualReversal;
                        VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                    else if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.BalanceCarried))
                    {
                        transactionCustomEntity.EntryType = JournalType.BalanceCarried;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                    else if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.InterCompanySingle))
                    {
                        transactionCustomEntity.EntryType = JournalType.InterCompanySingle;
                        // Both intercompany types also carry the mode title into the ledger.
                        transactionCustomEntity.TitleName = _title;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                    else if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.InterCompanyMulti))
                    {
                        transactionCustomEntity.EntryType = JournalType.InterCompanyMulti;
                        transactionCustomEntity.TitleName = _title;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }

                    // Edit mode keeps the dialog open like view and approval mode.
                    if (IsEditVoucher)
                    {
                        _isUndoViewVoucher = true;
                    }

                    // Copy, undo, draft, rejected and plain search modes close the dialog once the
                    // ledger is opened.
                    if (!_isUndoViewVoucher)
                    {
                        Close();
                    }
                }

                if (_isUndoViewVoucher)
                {
                    // Resetting here means the next navigation starts in normal mode unless the
                    // view command sets the flag again.
                    _isUndoViewVoucher = false;
                }
            }
        }

        private async Task<AccCompanyDetail> GetAccountingCompanyDetailsAsync(string accountingCompanyId)
        {
            // Uses the shared cancellation token; a cancelled call is swallowed and yields null,
            // which makes the caller fall back to the dialog's company detail.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Reached only after a cancellation.
            return null;
        }

        /// <summary>
        /// Get Account Company Additional Info
        /// </summary>
        /// <param name="request"></param>
        private async Task<List<AccountingCompanyPreview>> GetAccountCompanyAdditionalInfo(AccountingCompanySearchRequest request)
        {
            // Returns an empty list rather than null when nothing is found or the call is
            // cancelled.
            List<AccountingCompanyPreview> response = new List<AccountingCompanyPreview>();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The company is looked up as a vessel-type menu item whose identifier is the
                // company id, inside a default paged request.
                UserMenuItem userMenuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = null,
                    Identifier = request.AccountingCompanyId
                };

                CorePagedRequest<GetActiveAccCompanyByRolePagedRequest> req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(new PagedRequest(),
                    new GetActiveAccCompanyByRolePagedRequest
                    {
                        MenuItem = userMenuItem,
                        SearchRequest = request,
                    });
                PagedResponse<List<AccountingCompanyPreview>> details = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);
                // Select(x => x).ToList() copies the results into a new list.
                if (details != null && details.Result != null && details.Result.Any())
                    response = details.Result.Select(x => x).ToList();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        private bool CanNavigateToViewVoucher()
        {
            // Viewing needs only a selected row, so unlike edit or copy it also works when the
            // company is inactive.
            return (VoucherList != null && VoucherList.SelectedItem != null);
        }

        private void NavigateToViewVoucher()
        {
            // The flag must be set before the call, because NavigateToLedger reads it only after
            // its awaits and clears it at its end.
            _isUndoViewVoucher = true;
            NavigateToLedger();
        }

        private bool CanDelete()
        {
            // Balance-carried rows can be deleted only when they are not child vouchers, whatever
            // the company's active state. Other rows need an active company preview.
            if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.Entity != null && VoucherList.SelectedItem.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.BalanceCarried))
            {
                return VoucherList.SelectedItem != null ? !VoucherList.SelectedItem.Entity.IsChildVoucher : false;
            }
            return VoucherList != null && VoucherList.SelectedItem != null && _accCompPreview != null && !_accCompPreview.IsInactive;
        }

        private void Delete()
        {
            // Checked again because the method can run outside the command's enabled check.
            if (CanDelete())
            {
                // Only an explicit yes proceeds; a null or false answer does nothing.
                VMService.DialogService.Confirm("Are you sure you want to delete selected voucher?", (obj) =>
                {
                    if (obj != null && obj.Value == true)
                    {
                        ExecuteDelete();
                    }
                });
            }
        }

        private async void ExecuteDelete()
        {
            // Requires a voucher id, since it keys the document lookup and the delete request.
            if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.Entity != null && VoucherList.SelectedItem.Entity.VoucherId != null)
            {
                string deleted = null;
                bool? results = null;
                CloudDocumentDeleteResponse DocsDeleted = null;
                try
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // The voucher's line-level documents are fetched while the voucher still
                    // exists; DeleteVoucherDocuments uses them after the voucher is gone.
                    _lineLevelDocuments = await VMService.DataService.AccountsServiceCoreAPI.GetGltransactionLineLevelDoc(VoucherList.SelectedItem.Entity.CoyId, VoucherList.SelectedItem.Entity.VoucherId, token);

                    VoucherRequest request = new VoucherRequest()
                    {
                        AccountingCompanyId = VoucherList.SelectedItem.Entity.CoyId,
                        VoucherNumber = VoucherList.SelectedItem.Entity.VoucherId,
                    };

                    // The service returns the True constant on success; any other non-null string
                    // is shown to the user as the failure reason.
                    deleted = await VMService.DataService.AccountsServiceCoreAPI.DeleteDraftVoucher(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only the True constant counts as success here.
                if (deleted == Common.ModuleNavigation.Ledger.Constants.True || (results != null && results == true))
                {
                    //1st is to delete the voucher documents before deleting the voucher, 2nd is to delete the form documents
                    DocsDeleted = await DeleteVoucherDocuments();

                    // A document failure is reported with an error, and the flow still goes on to
                    // the success message and the reload.
                    if(DocsDeleted == null || (DocsDeleted != null && !DocsDeleted.OperationSuccess))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to delete voucher {VoucherList.SelectedItem.Entity.VoucherId} documents.");
                        RemoveIsBusy();
                    }

                    // Empties the cached line-level documents so a later delete starts from its
                    // own fresh lookup.
                    _lineLevelDocuments?.Clear();

                    VMService.DialogService.AlertOnUI(MessageType.Success, $"Voucher {VoucherList.SelectedItem.Entity.VoucherId} deleted successfully.");
                    // Reloads with the current filters so the deleted voucher leaves the grid.
                    Search();
                }
                else
                {
                    // Shows the service's message when there is one, otherwise a generic failure
                    // naming the voucher.
                    VMService.DialogService.AlertOnUI(MessageType.Error, deleted == null ? $"Failed to delete voucher {VoucherList.SelectedItem.Entity.VoucherId}." : deleted);
                }
            }
        }

        private async Task<CloudDocumentDeleteResponse> DeleteVoucherDocuments()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // First pass deletes each line-level document by its cloud identifier and stops at
                // the first failure with OperationSuccess false.
                if(_lineLevelDocuments != null && _lineLevelDocuments.Any())
                {
                    foreach (var doc in _lineLevelDocuments)
                    {
                        bool dltLineLevelDocs = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(doc.CloudDocumentDetail.CloudDocumentIdentifier, token);

                        if (!dltLineLevelDocs)
                        {
                            return new CloudDocumentDeleteResponse()
                            {
                                OperationSuccess = false
                            };
                        }
                    }
                }

                // Second pass finds uploaded ledger documents matched to the voucher id and
                // filtered by the voucher's company id, then deletes each of them.
                List<CloudDocumentSearchResponse> headerDocs = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(new CloudDocumentSearchRequest()
                {
                    MatchedIdentifiers = new List<string> { VoucherList.SelectedItem.Entity.VoucherId },
                    DocumentCategories = new List<DocumentCategory>() { DocumentCategory.Ledger },
                    Status = CloudUploadStatus.Uploaded,
                    FieldInfo = new FieldInfo(CloudDocumentFieldIndex.CoyId),
                    FieldValue = VoucherList.SelectedItem.Entity.CoyId
                }, token);

                if (headerDocs != null && headerDocs.Any())
                {
                    foreach (var doc in headerDocs)
                    {
                        bool dltHeaderDocs = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(doc.CloudDocumentIdentifier, token);

                        // Any single failed delete ends the loop; documents already deleted stay
                        // deleted.
                        if (!dltHeaderDocs)
                        {
                            return new CloudDocumentDeleteResponse()
                            {
                                OperationSuccess = false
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
                OperationSuccess = true
            };
        }

        private async void UndoVoucher()
        {
            if (VoucherList != null && VoucherList.SelectedItem != null && VoucherList.SelectedItem.Entity != null)
            {
                // Undo is refused when the voucher touches a fixed-asset account. Otherwise the
                // earliest posting date is the ledger cutoff date. Without a cutoff, a
                // company-type entity uses a fixed early date, and a vessel company uses one day
                // before its latest management start, then its latest purchase start, counting
                // only dates already reached. If none of these applies, there is no limit.
                var token = CreateCurrentCancelationToken();
                //2021-08-30 - misc voucher undo
                if (!await VMService.DataService.AccountsServiceCoreAPI.CheckFixedAssetAccountExist(new InfoByCoyAndVoucherRequest()
                { VoucherNumber = VoucherList.SelectedItem.Entity.VoucherId, AccountingCompanyId = VoucherList.SelectedItem.Entity.CoyId }, token))
                {
                    //dev: Without a cutoff date, the earliest date is the latest management start date (else the latest purchase start date) less one day
                    DateTime? _ledgerCutoffDate = _acccompanyEntity.CoyGeneralLedgerCutoffDate == null ? _acccompanyEntity.CoyCoyType == AccountingCompanyType.Company ? DateTime.Parse("1976-01-01") :
                        // 2021 - 05 - 18: Refer to the mgmt start date of vessel instead of hard coded as default date.
                        (_acccompanyEntity.VesselManagementDetail.Max(x => x.WelnerenManageStart) != null &&
                            _acccompanyEntity.VesselManagementDetail.Max(x => x.WelnerenManageStart) <= DateTime.Today) ?
                        _acccompanyEntity.VesselManagementDetail.Max(x => x.WelnerenManageStart).Value.AddDays(-1) :
                        (_acccompanyEntity.VesselManagementDetail.Max(x => x.WelnerenPurchStart) != null &&
                            _acccompanyEntity.VesselManagementDetail.Max(x => x.WelnerenPurchStart) <= DateTime.Today) ?
                        _acccompanyEntity.VesselManagementDetail.Max(x => x.WelnerenPurchStart).Value.AddDays(-1) : new DateTime?() :
                    _acccompanyEntity.CoyGeneralLedgerCutoffDate;

                    // Accrual-reversal vouchers are flagged so that the date picker can treat them
                    // as reversals.
                    bool isReversal = EnumsHelper.GetKeyValue(JournalType.AccrualReversal) == VoucherList.SelectedItem.Entity.JournalTypeId;

                    // Opens the posting-date picker, which calls PostingDateAppliedForUndo with
                    // the chosen date.
                    VMService.ModuleNavigationService.Ledger.LedgerEntryEditDateView(NavigationContext, _ledgerCutoffDate, PostingDateAppliedForUndo, MainGridMenu.UndoJournalEntry, isReversal);
                }
                else
                {
                    // Fixed-asset vouchers cannot be undone from here.
                    VMService.DialogService.Alert(Model.Messages.FixedAssetCannotUndoMessage);
                }
            }
        }

        private async void PostingDateAppliedForUndo(DateTime transactionDate)
        {
            if (VoucherList != null && VoucherList.SelectedItem != null)
            {
                try
                {
                    // Reads the selection at callback time, which is the row that was selected
                    // when the picker was opened, unless the user changed it meanwhile.
                    var selectedVoucher = VoucherList.SelectedItem;

                    AddIsBusy();

                    var token = CreateCurrentCancelationToken();

                    // The posting date is reduced to its date part. A positive RecordsAffected
                    // means a reversing voucher was created, and Result then carries its number.
                    var newVoucherNo = await VMService.DataService.AccountsServiceCoreAPI.
                    UndoVoucher(new UndoVoucherRequest
                    {
                        VoucherNumber = selectedVoucher.Entity.VoucherId,
                        AccountingCompanyId = VoucherList.SelectedItem.Entity != null ? VoucherList.SelectedItem.Entity.CoyId : null,
                        PostingDate = new DateTime(transactionDate.Year, transactionDate.Month, transactionDate.Day)
                    }, token);

                    // On success the user is told the new voucher number and asked whether to
                    // create a correcting entry.
                    if (newVoucherNo != null && newVoucherNo.RecordsAffected > 0)
                    {
                        VMService.DialogService.Confirm(string.Format(Model.Messages.ReversingEntryCreatedMessage, newVoucherNo.Result), CreateCorrectingEntry);
                    }
                    else
                    {
                        // On failure, a non-empty Result is shown as the server's reason;
                        // otherwise the standard undo-failed message is shown.
                        VMService.DialogService.Alert(string.Format("{0}", newVoucherNo != null && !string.IsNullOrEmpty(newVoucherNo.Result) ? newVoucherNo.Result : Model.Messages.UndoVoucherFailedMessage));
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

        }

        private void CreateCorrectingEntry(bool? createCorrectingEntry)
        {
            // Only an explicit yes navigates. In undo mode NavigateToLedger opens the
            // still-selected voucher with the UndoJournalEntry calling view.
            if (createCorrectingEntry != null)
            {
                if (createCorrectingEntry == true)
                {
                    NavigateToLedger();
                }
            }
        }

        private bool CanDoubleClick()
        {
            // Double-click is enabled only when rows exist, one is selected and the mode allows
            // editing.
            if (VoucherList != null && VoucherList.Any() && VoucherList.SelectedItem != null)
            {
                return IsEditVoucher;
            }
            return false;
        }

        private void DoubleClick()
        {
            if (VoucherList != null && VoucherList.Any() && VoucherList.SelectedItem != null)
            {
                // Navigates when copy, view, approve/reject or edit is on; the undo flow runs only
                // when none of those is on and undo is.
                if (!(IsCopyVoucher == false && IsViewVoucher == false && IsApproveReject == false) || IsEditVoucher)
                {
                    NavigateToLedger();
                }
                else if (IsUndoVoucher)
                {
                    UndoVoucher();
                }
            }
        }

        private void InitialiseContextMenu()
        {
            // Items are added in a fixed order: Copy, View, Approve/Reject, Edit, each shown only
            // when its flag is set.
            ContextMenu = new List<MenuItem>();
            if (IsCopyVoucher)
            {
                ContextMenu.Add(new MenuItem()
                {
                    Label = "Copy",
                    Command = this.NavigateVoucherCommand,
                    Icon = "CopyGeometry"
                });
            }
            if (IsViewVoucher)
            {
                ContextMenu.Add(new MenuItem()
                {
                    Label = "View",
                    Command = this.NavigateViewVoucherCommand,
                    Icon = "ViewGeometry"
                });
            }
            // The label ends with a zero-width space, so it displays as "Approve/Reject". Like
            // Copy and Edit, this item runs the shared navigate command.
            if (IsApproveReject)
            {
                ContextMenu.Add(new MenuItem()
                {
                    Label = "Approve/Reject\u200B",
                    Command = this.NavigateVoucherCommand,
                    Icon = "AuthorisedGeometry"
                });
            }
            if (IsEditVoucher)
            {
                ContextMenu.Add(new MenuItem()
                {
                    Label = "Edit",
                    Command = this.NavigateVoucherCommand,
                    Icon = "EditGeometry",
                    EllipseSize = 15
                });
            }
        }

        /// <summary>
        /// Export grid data to Excel format
        /// </summary>
        /// <param name="dataGrid"></param>
        private async void Export(VGridView dataGrid)
        {
            string fileName = Title;
            string header = Title;

            // Builds an xlsx workbook from the grid in memory, with the title as its header.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // The stream must be rewound after writing, or the download service would start
            // reading at the end and get no bytes.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name is the title plus the provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();

            // Hands the stream to the document download service and gets back the saved path, or
            // an empty or blank value when nothing was saved.
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
            {
                HideDownloadedDocumentOnUI = false
            });

            RemoveIsBusy();

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported successfully.");
                // Opens the saved file with the shell's default program after the success alert.
                System.Diagnostics.Process.Start(path);
            }
        }

        private void RefreshGrid(bool isRefreshRequested)
        {
            
            // A false message is ignored; true searches again with the current filters.
            if (isRefreshRequested)
            {
                Search();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            #region Commands
            // Drops the lazily created commands, so a getter would build new ones if it were read
            // after cleanup.
            _clearCommand = null;
            _navigateViewVoucherCommand = null;
            _navigateVoucherCommand = null;
            _searchCommand = null;
            _voucherNumberChangedCommand = null;
            _doubleClickCommand = null;
            _deleteVoucherCommand = null;
            _exportCommand = null;
            #endregion

            #region Data

            // The voucher collection gets its own item and collection cleanup before the reference
            // is dropped.
            if (_voucherList != null)
            {
                _voucherList.CleanupItems();
                _voucherList.Cleanup();
                _voucherList = null;
            }

            if (_voucherTypeList != null)
            {
                _voucherTypeList.Clear();
                _voucherTypeList = null;
            }

            if (_selectedJournalType != null)
            {
                _selectedJournalType = null;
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

            if(_acccompanyEntity != null)
            {
                _acccompanyEntity = null;
            }

            if (_accCompPreview != null)
            {
                _accCompPreview = null;
            }

            if (_lineLevelDocuments != null)
            {
                _lineLevelDocuments = null;
            }

            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;
            }
            _fromDate = null;
            _toDate = null;
            _selectableStartDate = null;
            #endregion

            // Unregisters before base cleanup, so a later "Refresh" message cannot start a search
            // against the cleared company state.
            Messenger.Default.Unregister<bool>(this, "Refresh", RefreshGrid);
            base.Cleanup();
        }

        #endregion

    }
}
