/*
 * Holds the state a ledger voucher screen is opened with, such as the voucher and pay-run numbers,
 * company details, entry type, notes, memo, email, fund-request and bank-file details and import
 * lines, and turns the screen it was opened from into an edit flag. Assigning CallingView runs
 * SetRulesForCallingView, which reads EntryType, IsConsolidatedGLView, AccoutingCompanyDetails and
 * VoucherNo at that moment, so those must be set first. Changing them later does not recompute
 * EnableEdit. Some properties go through the base class Set helper, while the plain ones raise no
 * change notification. A static memo list is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.Model
{
    public class LedgerCustomEntity : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        private MainGridMenu _callingView;
        private string _voucherNo;
        private string _payRunNumber;
        private AccCompanyDetail accoutingCompanyDetails;
        private AccountingCompanyPreview _accCompPreview;
        private bool _isReversalEntry;
        private DateTime? _transactionDate;
        private JournalType? _entryType;
        private bool _isView = false;
        private LedgerAccount _account;
        private LedgerNotes _notes;
        private GeneralLedgerMemoMainViewModel _memo;
        private MemoEmail _email;
        private FrJournalVesDetRes _fundRequestDetail;
        private bool _isSuspenseRecoveryVoucher;
        private bool _isChildVoucher;

        private APSJournalVoucherBankFileDetails _apsBankFileReferenceDetails;

        private List<VesselVoucherDetailLine> _vesselVoucherLineExcelRequest;
        private bool _isConsolidatedGLView;
        /// <summary>
        /// Starts true, so an entity whose CallingView is never set, or is set to a view the rules
        /// do not match, stays editable.
        /// </summary>
        private bool _enableEdit = true;
        private string _titleName;
        private List<GeneralLedgerIntercoVoucherDetail> _generalLedgerIntercoVoucherDetail;

        public MainGridMenu CallingView
        {
            get { return _callingView; }
            // Setting the view immediately recomputes EnableEdit. Assigning the same view again
            // reruns the rules with the current values of the other properties.
            set
            {
                _callingView = value;
                SetRulesForCallingView();
            }
        }
        public string VoucherNo
        {
            get { return _voucherNo; }
            set { _voucherNo = value; }
        }
        public string PayRunNumber
        {
            get { return _payRunNumber; }
            set { _payRunNumber = value; }
        }
        public AccCompanyDetail AccoutingCompanyDetails
        {
            get { return accoutingCompanyDetails; }
            set { accoutingCompanyDetails = value; }
        }
        public AccountingCompanyPreview AccCompPreview
        {
            get { return _accCompPreview; }
            set { _accCompPreview = value; }
        }
        public bool IsReversalEntry
        {
            get { return _isReversalEntry; }
            set { _isReversalEntry = value; }
        }
        public DateTime? TransactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }
        public JournalType? EntryType
        {
            get { return _entryType; }
            set { _entryType = value; }
        }
        /// <summary>
        /// Lists the distinct management type descriptions of the previewed vessels in first-seen
        /// order. For example, Full, Crew, Full gives "Full\nCrew" on two lines, and a single
        /// distinct value is returned on its own. A missing preview, a missing collection or an
        /// empty collection yields an empty string.
        /// </summary>
        public string ManagementTypeDescription
        {
            get
            {
                if (AccCompPreview != null && AccCompPreview.VesselManagements != null)
                {
                    string[] descriptions = AccCompPreview.VesselManagements.GroupBy(vm => vm.ManagementTypeDescription)
                                            .Select(grp => grp.Key).ToArray();

                    if (descriptions.Length > 1)
                    {
                        return String.Join("\n", descriptions);
                    }
                    else if (AccCompPreview.VesselManagements.Any())
                    {
                        // Only one distinct description exists at this point, so the first
                        // vessel's value stands for all of them.
                        return AccCompPreview.VesselManagements[0].ManagementTypeDescription;
                    }
                }

                return string.Empty;
            }
        }


        public bool IsView
        {
            get { return _isView; }
            set { _isView = value; }
        }
        public bool EnableEdit
        {
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged,
                // because the setter calls RaisePropertyChanged directly instead of going through
                // Set.
                _enableEdit = value;
                RaisePropertyChanged(() => EnableEdit);
            }
            get
            {
                return _enableEdit;
            }
        }

        public bool ShowAddAttachment { get; set; }

        public LedgerAccount Account
        {
            get { return _account; }
            set { _account = value; }
        }
        public LedgerNotes Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
        public GeneralLedgerMemoMainViewModel Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        public MemoEmail Email
        {
            get { return _email; }
            set { _email = value; }
        }
        public bool HasInvoice { get; set; }
        public List<EntityVoucherDetailLine> ExcelRequest { get; set; }
        public bool HasImportLines { get; set; }
        public string VoucherCreatorId { get; set; }
        public FrJournalVesDetRes FundRequestDetail
        {
            get { return _fundRequestDetail; }
            set
            {
                Set(() => FundRequestDetail, ref _fundRequestDetail, value);
            }
        }
        public bool IsSuspenseRecoveryVoucher
        {
            get { return _isSuspenseRecoveryVoucher; }
            set { Set(() => IsSuspenseRecoveryVoucher, ref _isSuspenseRecoveryVoucher, value); }
        }

        public bool IsChildVoucher
        {
            get { return _isChildVoucher; }
            set { Set(() => IsChildVoucher, ref _isChildVoucher, value); }
        }

        public APSJournalVoucherBankFileDetails APSBankFileReferenceDetails
        {
            get { return _apsBankFileReferenceDetails; }
            set { Set(() => APSBankFileReferenceDetails, ref _apsBankFileReferenceDetails, value); }
        }

        public List<APSBankFileAlternativeExchangeRate> APSBankFileExchangeRate { get; set; }
        public bool IsAPSBankFileUserValid { get; set; }

        public List<VesselVoucherDetailLine> VesselVoucherLineExcelRequest
        {
            get { return _vesselVoucherLineExcelRequest; }
            set
            {
                Set(() => VesselVoucherLineExcelRequest, ref _vesselVoucherLineExcelRequest, value);
            }
        }

        public bool IsConsolidatedGLView
        {
            get { return _isConsolidatedGLView; }
            set { Set(() => IsConsolidatedGLView, ref _isConsolidatedGLView, value); }
        }

        public string TitleName
        {
            get { return _titleName; }
            set { Set(() => TitleName, ref _titleName, value); }
        }

        public List<GeneralLedgerIntercoVoucherDetail> GeneralLedgerIntercoVoucherDetail
        {
            get => _generalLedgerIntercoVoucherDetail;
            set => Set(() => GeneralLedgerIntercoVoucherDetail, ref _generalLedgerIntercoVoucherDetail, value);
        }

        public LedgerCustomEntity()
        {
        }
        /// <summary>
        /// Used For Memo view
        /// </summary>
        public static List<GeneralLedgerMemoMainViewModel> MemoList
              = new List<GeneralLedgerMemoMainViewModel>() {
                    new GeneralLedgerMemoMainViewModel()
                    {
                        // The sample memos are built once, when the type is first initialized, so
                        // DateTime.Now here is that moment and not the time a memo is displayed.
                        Date = DateTime.Now,
                        GeneralLedgerMemoId = "M1231",
                        FromUserName = "peter.lang",
                        ToUserName = "anna.berg",
                        Message = "Hi Anna,\n I request you to review the attached spider document for protype of Ledger.\n Kindly review and suggest modifications, wherever required."
                    },
                    new GeneralLedgerMemoMainViewModel()
                    {
                        Date = DateTime.Now,
                        GeneralLedgerMemoId = "M1232",
                        FromUserName = "peter.lang",
                        ToUserName = "carl.dunn",
                        Message = "Hi Carl,\n I request you to review the attached signature document for retreival of contacts under Account Maintenance module. .\n Kindly review and suggest modifications, wherever required."
                    },
                    new GeneralLedgerMemoMainViewModel()
                    {
                        Date = DateTime.Now,
                        GeneralLedgerMemoId = "M1233",
                        FromUserName = "peter.lang",
                        ToUserName = "eric.frost",
                        Message = "Hi Eric,\n I request you to approve my leave from 14th March to 25th march.\n"
                    }
                 };
        /// <summary>
        /// Appends to the static MemoList, so the memo becomes visible through every
        /// LedgerCustomEntity in the process. No duplicate check is made, so adding the same memo
        /// twice lists it twice.
        /// </summary>
        public static void AddMemoToList(GeneralLedgerMemoMainViewModel memo)
        {
            MemoList.Add(memo);
        }
        /// <summary>
        /// Chooses EnableEdit from the current CallingView; a view not listed here leaves the
        /// previous value untouched.
        /// </summary>
        private void SetRulesForCallingView()
        {
            if (CallingView == MainGridMenu.CopyVoucher)
            {
                EnableEdit = true;
            }
            else if (CallingView == MainGridMenu.EditVoucher)
            {
                // Editing is blocked only for direct and uploaded cash vouchers; a null EntryType,
                // or any other type, leaves the voucher editable.
                EnableEdit = (EntryType == JournalType.DirectCashVoucher || EntryType == JournalType.UploadedCashVoucher) ? false : true;
            }
            else if (CallingView == MainGridMenu.UndoJournalEntry)
            {
                EnableEdit = true;
            }
            else if (CallingView == MainGridMenu.SearchForVoucher || CallingView == MainGridMenu.ViewVoucherForUndo)
            {
                // The search and view-for-undo screens are always read-only.
                EnableEdit = false;
            }
            else if (CallingView == MainGridMenu.RejectedVoucher)
            {
                EnableEdit = true;
            }
            else if (CallingView == MainGridMenu.RetrievePendingApprovalVouchers)
            {
                // For pending-approval vouchers the edit flag is the permission on a Ledger
                // security key from the module service. One key is used for the consolidated GL
                // view, and otherwise the key is chosen by company type.
                if (IsConsolidatedGLView)
                {
                    EnableEdit = VMService.ModuleService.GetSecurityKey("Ledger", "57F05BB7-D9B8-4300-9833-C918C7046211").Permission;
                }
                else
                {
                    // When company details are missing or their CoyCoyType is the enum's default
                    // value, the first key decides; any other company type uses the second key.
                    EnableEdit = AccoutingCompanyDetails == null || AccoutingCompanyDetails.CoyCoyType == default(AccountingCompanyType)
                                     ? VMService.ModuleService.GetSecurityKey("Ledger", "A2BB893F-6266-4954-8828-46E5C2D20F9C").Permission
                                     : VMService.ModuleService.GetSecurityKey("Ledger", "23F5F7D8-E731-435D-B242-38739D5284A1").Permission;
                }
            }
            else if (CallingView == MainGridMenu.CreatePreviousYearJournalEntry ||
                     CallingView == MainGridMenu.CreatePreviousYearReversalEntry)
                EnableEdit = VoucherNo != null ? false : true;
        }

        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares Account, Notes, Memo,
            // Email, the lists and every other referenced object with the original. A change made
            // to one of those objects through either copy shows in both.
            object newObject = this.MemberwiseClone();
            return newObject;
        }
    }
}
