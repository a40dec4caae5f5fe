/*
 * Backs the ledger's "DATA ENTRY" tab, where general-ledger vouchers are entered. It exposes the
 * entry collection, transaction lines, attachments, currency data and parent/child company details
 * as bindable properties that raise change notifications through MVVM Light's Set. Commands for
 * save, draft save, cancel, adding documents, auxiliary lookup, navigation, summary toggling and
 * export are built lazily on first access and call handler methods defined elsewhere in the
 * partial class. The runtime constructor stores callbacks from the owner, subscribes to messenger
 * tokens and to the notification service's queue responses, builds the vessel lookup and registers
 * validation. The parameterless constructor fills sample data only when running in a designer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using Formatting = Newtonsoft.Json.Formatting;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;


namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<LedgerViewModel>
    {
        #region Fields..

        private Common.Model.Finance.ConsolidatedGLVoucherMappingResponse _mappingResponse = null;

        private bool _IsExportFromDialog;
        private bool _isExport;
        private string _newVoucherNo;
        private LedgerCloudDocumentData _attachment;
        private GeneralLedgerAddEditCollectionViewModel _dataEntry;
        private bool _isSaveAsDraftVisible;


        private GeneralLedgerVoucherHeaderViewModel _voucher;
        private bool _summaryVisible;
        private bool _savingAsDraft;
        private bool _savingAsApproved;
        private bool _savingAsRejected;
        /// <summary>
        /// Both are nullable, so "no status known" stays distinct from every GLVoucherStatus value.
        /// </summary>
        private GLVoucherStatus? _oldStatus;
        private GLVoucherStatus? _currentStatus;
        /// <summary>
        /// These four callbacks come only from the runtime constructor and let this tab notify its
        /// owner. The design-time constructor leaves them null.
        /// </summary>
        private Action<GeneralLedgerVoucherHeaderViewModel, bool> _isBusyStatusChanged;
        private Action _commandStatusChanges;
        private Action<LedgerCustomEntity> _refreshAfterSave;
        private Action _changeTabsVisibility;

        private CultureInfo _cultureToRestore;
        private bool _isGettingAuxiliaryValues;
        private string _saveCommandContent;
        /// <summary>
        /// Assigned only by SetDocumentForNewVoucher when a "HeaderDocumentToken" message arrives.
        /// </summary>
        private SpecialisedObservableCollection<LedgerCloudDocumentWrapper> _newVoucherDocList;
        private bool _showAddVoucherDocument;
        private bool _cutoffIsRefreshed;
        private GeneralLedgerVoucherDetailCollectionViewModel _gLTransactionLines;
        private bool _isPFDataLoy;
        private bool _isDraftSave = false;

        /// <summary>
        /// The currency fields and the nullable totals start as null until other code assigns them.
        /// </summary>
        private List<EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail> _currHistoryList = null;
        private string _debitCurrId = null;
        private string _baseCurrId = null;
        private DateTime _dateTime;
        private decimal? _totalAmt = null;
        private decimal? _totalOrignalAmt = null;

        /// <summary>
        /// Created in the runtime constructor with VesselLookup_SelectedItemChanged as its
        /// selection callback.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Backing fields for the child and parent company details. Of the matching properties,
        /// only ChildCoyId marks the tab dirty and refreshes commands when it changes.
        /// </summary>
        private string _childCoyId;
        private string _childCHHId;
        private string _childWELNERENOwner;
        private string _childCoyCurr;
        private string _parentCHHId;
        private string _parentWELNERENOwner;
        private string _parentCoyCurr;
        private string _parentCoyId;
        private string _loanToAndFromVesselLable;
        private bool _isChildVoucher;
        private bool _isInterVesselVoucher;
        private bool _flag;
        private bool _isInterVesselCoyChanges;


        private AccCompanyDetail _acccompanyEntity;
        /// <summary>
        /// Supplied by the runtime constructor. The design-time constructor passes this field to
        /// the sample entries while it is still unassigned.
        /// </summary>
        private AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper;
        #endregion

        #region Properties

        public LedgerCloudDocumentData Attachment
        {
            get { return _attachment; }
            set { Set(() => Attachment, ref _attachment, value); }
        }

        public GeneralLedgerAddEditCollectionViewModel DataEntry
        {
            get { return _dataEntry; }
            set { Set(() => DataEntry, ref _dataEntry, value); }
        }

        public bool IsSaveAsDraftVisible
        {
            get => _isSaveAsDraftVisible;
            set => Set(() => IsSaveAsDraftVisible, ref _isSaveAsDraftVisible, value);
        }

        public bool SummaryVisible
        {
            get => _summaryVisible;
            set => Set(() => SummaryVisible, ref _summaryVisible, value);
        }

        public string SaveCommandContent
        {
            get => _saveCommandContent;
            set => Set(() => SaveCommandContent, ref _saveCommandContent, value);
        }

        /// <summary>
        /// Computed on every read and has no backing field, so this getter raises no change
        /// notification itself. Saving is shown when there is no parameter or entity, and otherwise
        /// follows the entity's EnableEdit flag.
        /// </summary>
        public bool IsSaveVisible
        {
            get => (Parameter == null || Parameter.Entity == null || Parameter.Entity.EnableEdit);
        }

        public bool ShowAddVoucherDocument
        {
            get => _showAddVoucherDocument;
            set => Set(() => ShowAddVoucherDocument, ref _showAddVoucherDocument, value);
        }

        /// <summary>
        /// Plain auto-property, so assigning it raises no PropertyChanged event.
        /// </summary>
        public string VoucherCreateRequestId
        {
            get;
            set;
        }

        public GeneralLedgerVoucherDetailCollectionViewModel GLTransactionLines
        {
            get { return _gLTransactionLines; }
            set { Set(() => GLTransactionLines, ref _gLTransactionLines, value); }
        }

        public bool IsPFDataLoy
        {
            get { return _isPFDataLoy; }
            set { Set(() => IsPFDataLoy, ref _isPFDataLoy, value); }
        }

        public List<EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail> CurrHistoryList
        {
            get => _currHistoryList;
            set => Set(() => CurrHistoryList, ref _currHistoryList, value);
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }
        public string ChildCoyId
        {
            get => _childCoyId;
            set
            {
                // Set returns true only when the value actually differs. Because of this,
                // AddIsDirty and RaiseCommandChanges run only on a real change, and re-assigning
                // the same id does not mark the tab dirty.
                if (Set(() => ChildCoyId, ref _childCoyId, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public string ChildCHHId
        {
            get => _childCHHId;
            set => Set(() => ChildCHHId, ref _childCHHId, value);
        }
        public string ChildWELNERENOwner
        {
            get => _childWELNERENOwner;
            set => Set(() => ChildWELNERENOwner, ref _childWELNERENOwner, value);
        }
        public string ChildCoyCurr
        {
            get => _childCoyCurr;
            set => Set(() => ChildCoyCurr, ref _childCoyCurr, value);
        }
        public string ParentCHHId
        {
            get => _parentCHHId;
            set => Set(() => ParentCHHId, ref _parentCHHId, value);
        }
        public string ParentWELNERENOwner
        {
            get => _parentWELNERENOwner;
            set => Set(() => ParentWELNERENOwner, ref _parentWELNERENOwner, value);
        }
        public string ParentCoyCurr
        {
            get => _parentCoyCurr;
            set => Set(() => ParentCoyCurr, ref _parentCoyCurr, value);
        }
        public string ParentCoyId
        {
            get => _parentCoyId;
            set => Set(() => ParentCoyId, ref _parentCoyId, value);
        }
        public string LoanToAndFromVesselLable
        {
            get => _loanToAndFromVesselLable;
            set => Set(() => LoanToAndFromVesselLable, ref _loanToAndFromVesselLable, value);
        }
        public bool IsChildVoucher
        {
            get => _isChildVoucher;
            set => Set(() => IsChildVoucher, ref _isChildVoucher, value);
        }
        public bool IsInterVesselVoucher
        {
            get => _isInterVesselVoucher;
            set => Set(() => IsInterVesselVoucher, ref _isInterVesselVoucher, value);
        }

        public AccCompanyDetail AcccompanyEntity
        {
            get => _acccompanyEntity;
            set => Set(() => AcccompanyEntity, ref _acccompanyEntity, value);
        }

        #endregion

        #region Command                       

        private RelayCommand _saveAsDraftCommand;
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                // Built once and then cached. The async lambda starts SaveAsDraft without blocking
                // the caller, and CanSaveAsDraft decides whether the command is enabled.
                return _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(async () => await SaveAsDraft(), CanSaveAsDraft));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Cached like the draft command. CanSave controls enablement and Save runs
                // asynchronously.
                return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel is synchronous, and CanCancel gates it.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        private RelayCommand _addVoucherDocumentCommand;
        public RelayCommand AddVoucherDocumentCommand
        {
            get
            {
                return _addVoucherDocumentCommand ?? (_addVoucherDocumentCommand = new RelayCommand(AddVoucherDocument, CanAddVoucherDocument));
            }
        }

        private RelayCommand<GeneralLedgerVoucherAccount> _getDebitAuxiliariesCommand;
        public RelayCommand<GeneralLedgerVoucherAccount> GetDebitAuxiliariesCommand
        {
            get
            {
                // The debit and credit auxiliary commands share CanGetAuxiliariesDescriptions but
                // call different handlers, each taking the clicked GeneralLedgerVoucherAccount.
                return _getDebitAuxiliariesCommand ?? (_getDebitAuxiliariesCommand = new RelayCommand<GeneralLedgerVoucherAccount>(GetDebitAuxiliaryDescriptions, CanGetAuxiliariesDescriptions));
            }
        }

        private RelayCommand<GeneralLedgerVoucherAccount> _getCreditAuxiliariesCommand;
        public RelayCommand<GeneralLedgerVoucherAccount> GetCreditAuxiliariesCommand
        {
            get
            {
                return _getCreditAuxiliariesCommand ?? (_getCreditAuxiliariesCommand = new RelayCommand<GeneralLedgerVoucherAccount>(GetCreditAuxiliaryDescriptions, CanGetAuxiliariesDescriptions));
            }
        }

        private RelayCommand<GeneralLedgerAddEditViewModel> _navigateTransactionCommand;
        public RelayCommand<GeneralLedgerAddEditViewModel> NavigateTransactionCommand
        {
            get
            {
                // No can-execute predicate is given, so this command is always enabled.
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(NavigateToLedger));
            }
        }

        private RelayCommand _isSummaryVisible;
        public RelayCommand IsSummaryVisible
        {
            get
            {
                // This is a command, despite its name. It runs UpdateSummaryVisibility and is
                // separate from the SummaryVisible flag.
                return _isSummaryVisible ?? (_isSummaryVisible = new RelayCommand(UpdateSummaryVisibility));
            }
        }

        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get => _cloudEntityExtensionDetails;
            set => Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value);
        }


        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // Like navigation, export has no can-execute predicate and is always enabled.
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportDataEntryList));
            }
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// The setter and getter below follow the attached-property accessor pattern for storing a
        /// VGridView on any dependency object through VGridViewProperty. They are static so XAML
        /// can use them as an attached property.
        /// </summary>
        public static void SetDataGrid(System.Windows.DependencyObject element, EvraTo.Framework.Resource.Controls.VGridView value)
        {
            element.SetValue(DataEntryTabViewModel.VGridViewProperty, value);
        }

        public static EvraTo.Framework.Resource.Controls.VGridView GetDataGrid(System.Windows.DependencyObject element)
        {
            return (EvraTo.Framework.Resource.Controls.VGridView)element.GetValue(DataEntryTabViewModel.VGridViewProperty);
        }
        #endregion

        #region Static(s)

        /// <summary>
        /// Property-changed callback. The "as" cast stores null when the object is not a VGridView.
        /// The field it writes is static, so it is shared by every instance of this view model.
        /// </summary>
        public static void OnDataGridChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            _dataGrid = obj as EvraTo.Framework.Resource.Controls.VGridView;
        }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Runtime constructor. The base call sets the tab title "DATA ENTRY". The callbacks are
        /// stored before any subscription, so handlers that fire early can already use them.
        /// </summary>
        public DataEntryTabViewModel(INavigationContext context, Action<GeneralLedgerVoucherHeaderViewModel, bool> isBusyChanged, Action commandStatusChanged, Action<LedgerCustomEntity> refreshAfterSave, Action changeTabsVisibility, AccCompanyCurrencyRateHelper accCompanyCurrencyRateHelper) : base(context, "DATA ENTRY", true, true)
        {
            _commandStatusChanges = commandStatusChanged;
            _isBusyStatusChanged = isBusyChanged;
            _refreshAfterSave = refreshAfterSave;
            _changeTabsVisibility = changeTabsVisibility;
            _showAddVoucherDocument = false;

            _accCompanyCurrencyRateHelper = accCompanyCurrencyRateHelper;

            // Each registration uses a token, so only messages sent with that exact token reach
            // these handlers, and the recipient is this instance.
            Messenger.Default.Register<LedgerCloudDocumentWrapper>(this, "LineLevelDocumentBusyIndicator", VoucherDocumentBusyStatusChanged);
            Messenger.Default.Register<string>(this, "SendRequestId", SendRequestIdForNotification);
            Messenger.Default.Register<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this, "HeaderDocumentToken", SetDocumentForNewVoucher);

            // The notification service keeps a reference to this instance through the
            // AfterVoucherSaved handler.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += AfterVoucherSaved;

            // Built after the base constructor, so NavigationContext is already available to the
            // lookup.
            VesselLookup = new VesselLookupControlViewModel(base.NavigationContext, VesselLookup_SelectedItemChanged,false);

            // Registered last, after VesselLookup and the callbacks are in place.
            AddValidationRule();
        }

        /// <summary>
        /// Adds one rule for ChildCoyId. It reports an error only when a voucher is loaded, its
        /// type is JournalType.Child, and the id is null, empty or whitespace. For example, a Child
        /// voucher with ChildCoyId "  " yields "Vessel name is missing.", while a Compound voucher
        /// with an empty id yields null, meaning valid.
        /// </summary>
        private void AddValidationRule()
        {
            AddPropertyValidation(() => ChildCoyId, () =>
            {                
                if (_voucher != null && _voucher.VoucherType == JournalType.Child && string.IsNullOrWhiteSpace(ChildCoyId))
                {
                    return "Vessel name is missing.";
                }
                return null;
            });
        }

        /// <summary>
        /// The first message adopts the sent collection instance. Later messages keep that same
        /// instance but replace its contents with Clear and then AddRange, so anything already
        /// bound to it sees the new items.
        /// </summary>
        private void SetDocumentForNewVoucher(SpecialisedObservableCollection<LedgerCloudDocumentWrapper> docList)
        {
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = docList;
            }
            else
            {
                _newVoucherDocList.Clear();
                _newVoucherDocList.AddRange(docList);
            }
        }

        /// <summary>
        /// Design-time constructor. The base receives a design navigation context and the same
        /// title. Outside design mode it returns right after declaring the sample numbers, so
        /// DataEntry stays null and SummaryVisible stays false.
        /// </summary>
        public DataEntryTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DATA ENTRY", false)
        {
            int amount = 100;
            int rate = 70;
            if (!IsInDesignMode)
                return;

            // Builds a single sample entry: a Compound, Draft voucher dated now. Amount and
            // AmountBase are both 100, AlternateRate is 70, and it has one debit and one credit
            // account. Its lookups preselect an account, it has 3 debit and 2 credit auxiliaries,
            // and its currency is USD.
            DataEntry = new GeneralLedgerAddEditCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                new List<GeneralLedgerAddEditViewModel>
                    {
                        new GeneralLedgerAddEditViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "160005ID", JournalType.Compound,
                                GLVoucherStatus.Draft, null, null, null, new GeneralLedgerVoucherDetailViewModel
                                {
                                    TransactionDate = DateTime.Now,
                                    Amount = amount,
                                    AmountBase = amount,
                                    Remarks = "Test Data",
                                    Reference = "Test",
                                    LinkVoucher = "112956",
                                    AlternateRate = rate,
                                    DebitAccount = new GeneralLedgerVoucherAccountViewModel
                                    {
                                        AccountId = "6547755",
                                        IsDebit = true
                                    },
                                    CreditAccount = new GeneralLedgerVoucherAccountViewModel { AccountId = "7685888" },
                                }, Parameter.Entity.EnableEdit, null, null, _accCompanyCurrencyRateHelper)
                        {
                            DebitAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),null, "DEBIT")
                             {
                                SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "160031ID", }, NavigationContext)

                            },

                            CreditAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),null, "CREDIT")
                            {
                                SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "160031ID", }, NavigationContext)
                            },

                            DebitAuxiliaryCount = 3,
                            CreditAuxiliaryCount = 2,
                            CurrencyId = "USD",
                            Enable = true
                        }
                    }
                    
                , new AccCompanyDetail(), null, null, _accCompanyCurrencyRateHelper, true);
            // Shows the summary in the designer so its layout can be seen.
            SummaryVisible = true;
        }
        #endregion    
    }
}
