/*
 * A view model for a ledger data entry tab, holding the state of one voucher while it is entered,
 * including the vessel and company details used by consolidated vouchers. Each command is created
 * once on first read and bound to a handler method with an optional can-execute check. The main
 * constructor keeps four callbacks from its caller, subscribes to three messenger tokens and the
 * notification queue, builds the vessel lookup, and adds a validation rule. The parameterless
 * constructor fills sample rows only in the designer. A static attached property lets a grid in
 * the view hand itself to the view model.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.View.Start.DataEntry;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Core;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Conversion;
using EvraTo.Framework.Common;
using EvraTo.Framework.Ledger.View.Start;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Private Fields
        private bool _IsExportFromDialog;
        private bool _isExport;
        private string _newVoucherNo;
        private CultureInfo _cultureToRestore;
        private LedgerCloudDocumentData _attachment;
        private ConsGeneralLedgerAddEditCollectionViewModel _dataEntry;
        private bool _isSaveAsDraftVisible;
        private GeneralLedgerVoucherHeaderViewModel _voucher;
        private bool _summaryVisible;
        private bool _savingAsDraft;
        private bool _savingAsApproved;
        private bool _savingAsRejected;
        private GLVoucherStatus? _oldStatus;
        private GLVoucherStatus? _currentStatus;
        /// <summary>
        /// Caller-supplied callbacks, kept by the main constructor so that busy state, command
        /// state, refresh after save and tab visibility can be reported back to the owning screen.
        /// </summary>
        private Action<GeneralLedgerVoucherHeaderViewModel, bool> _isBusyStatusChanged;
        private Action _commandStatusChanges;
        private Action<LedgerCustomEntity> _refreshAfterSave;
        private Action _changeTabsVisibility;
        private bool _isGettingAuxiliaryValues;
        private string _saveCommandContent;
        /// <summary>
        /// Filled by SetDocumentForNewVoucher from "HeaderDocumentToken" messages; once set, this
        /// same instance is kept and only its contents are replaced.
        /// </summary>
        private SpecialisedObservableCollection<LedgerCloudDocumentWrapper> _newVoucherDocList;
        private bool _showAddVoucherDocument;
        private bool _cutoffIsRefreshed;
        private GeneralLedgerVoucherDetailCollectionViewModel _gLTransactionLines;
        private bool _isPFDataLoy = false;
        private bool _isDraftSave = false;
        private List<CurrencyHistoryDetail> _currHistoryList;
        #region Props
        private string _debitCurrId;
        private string _baseCurrId;
        private DateTime _dateTime;
        private decimal? _totalAmt;
        private decimal? _totalOrignalAmt;
        #endregion

        #region ConsVoucherPopup
        private VesselLookupControlViewModel _vesselLookup;
        private string _childCoyId;
        private string _childCHHId;
        private string _childWELNERENOwner;
        private string _childCoyCurr;
        private string _parentCHHId;
        private string _parentWELNERENOwner;
        private string _parentCoyCurr;
        private string _parentCoyId;

        private string _loanToAndFromVesselLable;
        private bool _isChildVoucher = false;
        private bool _isInterVesselVoucher = false;
        private bool _flag = false;
        #endregion
        #region IC_AUDIT_CHANGES
        private bool _isInterVesselCoyChanges;
        #endregion
        #region Command
        private RelayCommand _saveAsDraftCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _addVoucherDocumentCommand;
        private RelayCommand<GeneralLedgerVoucherAccount> _getDebitAuxiliariesCommand;
        private RelayCommand<GeneralLedgerVoucherAccount> _getCreditAuxiliariesCommand;
        private RelayCommand<GeneralLedgerAddEditViewModel> _navigateTransactionCommand;
        private RelayCommand _isSummaryVisible;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        #endregion

        #endregion

        #region Properties
        public LedgerCloudDocumentData Attachment
        {
            get
            {
                return _attachment;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs from the old one, and the same holds for every property setter
                // below that uses it.
                Set(() => Attachment, ref _attachment, value);
            }
        }

        public ConsGeneralLedgerAddEditCollectionViewModel DataEntry
        {
            get
            {
                return _dataEntry;
            }

            set
            {
                Set(() => DataEntry, ref _dataEntry, value);
            }
        }
        public bool IsSaveAsDraftVisible
        {
            get
            {
                return _isSaveAsDraftVisible;
            }
            set
            {
                Set(() => IsSaveAsDraftVisible, ref _isSaveAsDraftVisible, value);
            }
        }

        public bool SummaryVisible
        {
            get
            {
                return _summaryVisible;
            }
            set
            {
                Set(() => SummaryVisible, ref _summaryVisible, value);
            }
        }

        public string SaveCommandContent
        {
            get
            {
                return _saveCommandContent;
            }
            set
            {
                Set(() => SaveCommandContent, ref _saveCommandContent, value);
            }
        }

        /// <summary>
        /// Read-only and computed on each read, so the view only sees a new value when a change
        /// notification for this name is raised.
        /// </summary>
        public bool IsSaveVisible
        {
            get
            {
                // Save is shown when there is no parameter or entity yet (a new voucher) or the
                // entity allows editing; for example, a loaded entity with EnableEdit false hides
                // it.
                return Parameter == null || Parameter.Entity == null || Parameter.Entity.EnableEdit;
            }
        }

        public bool ShowAddVoucherDocument
        {
            get
            {
                return _showAddVoucherDocument;
            }
            set
            {
                Set(() => ShowAddVoucherDocument, ref _showAddVoucherDocument, value);
            }
        }
        /// <summary>
        /// A plain auto-property, so assigning it raises no change notification to the view.
        /// </summary>
        public string VoucherCreateRequestId { get; set; }
        public GeneralLedgerVoucherDetailCollectionViewModel GLTransactionLines
        {
            get
            {
                return _gLTransactionLines;
            }
            set
            {
                Set(() => GLTransactionLines, ref _gLTransactionLines, value);
            }
        }

        public bool IsPFDataLoy
        {
            get { return _isPFDataLoy; }
            set { Set(() => IsPFDataLoy, ref _isPFDataLoy, value); }
        }

        /// <summary>
        /// Replacing the list raises a notification, but adding to or removing from the existing
        /// List does not.
        /// </summary>
        public List<CurrencyHistoryDetail> CurrHistoryList
        {
            get { return _currHistoryList; }
            set { Set(() => CurrHistoryList, ref _currHistoryList, value); }
        }

        #region ConsVoucherPopup
        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public string ChildCoyId
        {
            get { return _childCoyId; }
            set
            {
                // Set returns true only when the value really changed, so assigning the same
                // company id again neither marks the tab dirty nor re-evaluates command states.
                if (Set(() => ChildCoyId, ref _childCoyId, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public string ChildCHHId
        {
            get { return _childCHHId; }
            set
            {
                Set(() => ChildCHHId, ref _childCHHId, value);
            }
        }

        public string ChildWELNERENOwner
        {
            get { return _childWELNERENOwner; }
            set
            {
                Set(() => ChildWELNERENOwner, ref _childWELNERENOwner, value);
            }
        }

        public string ChildCoyCurr
        {
            get
            {
                return _childCoyCurr;
            }
            set
            {
                Set(() => ChildCoyCurr, ref _childCoyCurr, value);
            }
        }
        public string ParentCHHId
        {
            get { return _parentCHHId; }
            set
            {
                Set(() => ParentCHHId, ref _parentCHHId, value); 
            }
        }

        public string ParentWELNERENOwner
        {
            get { return _parentWELNERENOwner; }
            set
            {
                Set(() => ParentWELNERENOwner, ref _parentWELNERENOwner, value);
            }
        }

        public string ParentCoyCurr
        {
            get
            {
                return _parentCoyCurr;
            }
            set
            {
                Set(() => ParentCoyCurr, ref _parentCoyCurr, value);
            }
        }

        public string ParentCoyId
        {
            get { return _parentCoyId; }
            set { Set(() => ParentCoyId, ref _parentCoyId, value); }
        }

        public string LoanToAndFromVesselLable
        {
            get
            {
                return _loanToAndFromVesselLable;
            }
            set
            {
                Set(() => LoanToAndFromVesselLable, ref _loanToAndFromVesselLable, value);
            }
        }

        public bool IsChildVoucher
        {
            get { return _isChildVoucher; }
            set { Set(() => IsChildVoucher, ref _isChildVoucher, value); }
        }
        public bool IsInterVesselVoucher
        {
            get { return _isInterVesselVoucher; }
            set { Set(() => IsInterVesselVoucher, ref _isInterVesselVoucher, value); }
        }
        #endregion
        #endregion

        #region Command      

        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                // The ?? assignment creates the command on first read and then returns that same
                // instance, so bindings and CanExecute re-evaluation always refer to one object.
                // The async lambda is passed as a plain Action, so the command returns at the
                // first await and the save continues in the background.
                return _saveAsDraftCommand ??
                  (_saveAsDraftCommand = new RelayCommand(async () => await SaveAsDraft(), CanSaveAsDraft));
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // Same lazy pattern as SaveAsDraftCommand, with CanSave deciding whether the
                // button is enabled.
                return _saveCommand ??
                  (_saveCommand = new RelayCommand(async () => await Save(), CanSave));
            }
        }
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel runs synchronously, unlike the two save commands.
                return _cancelCommand ??
                  (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        public RelayCommand AddVoucherDocumentCommand
        {
            get
            {
                return _addVoucherDocumentCommand ??
                  (_addVoucherDocumentCommand = new RelayCommand(AddVoucherDocument, CanAddVoucherDocument));
            }
        }

        public RelayCommand<GeneralLedgerVoucherAccount> GetDebitAuxiliariesCommand
        {
            get
            {
                // The debit and credit commands share CanGetAuxiliariesDescriptions as their
                // enable check and differ only in the handler that receives the account passed as
                // the command parameter.
                return _getDebitAuxiliariesCommand ??
                  (_getDebitAuxiliariesCommand = new RelayCommand<GeneralLedgerVoucherAccount>(GetDebitAuxiliaryDescriptions, CanGetAuxiliariesDescriptions));
            }
        }
        public RelayCommand<GeneralLedgerVoucherAccount> GetCreditAuxiliariesCommand
        {
            get
            {
                return _getCreditAuxiliariesCommand ??
                  (_getCreditAuxiliariesCommand = new RelayCommand<GeneralLedgerVoucherAccount>(GetCreditAuxiliaryDescriptions, CanGetAuxiliariesDescriptions));
            }
        }

        public RelayCommand<GeneralLedgerAddEditViewModel> NavigateTransactionCommand
        {
            get
            {
                // No can-execute delegate is given, so the command is always enabled.
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(NavigateToLedger));
            }
        }

        /// <summary>
        /// Shows/ Hides the Summary section
        /// </summary>
        public RelayCommand IsSummaryVisible
        {
            get
            {
                // Always enabled; UpdateSummaryVisibility decides how SummaryVisible changes.
                return _isSummaryVisible ?? (_isSummaryVisible = new RelayCommand(UpdateSummaryVisibility));
            }
        }

        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set { Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value); }
        }

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // Always enabled; the export runs through ExportDataEntryList.
                return _exportCommand ??
                  (_exportCommand = new RelayCommand(ExportDataEntryList));
            }
        }



        #endregion

        #region DependencyProperty

        //Setter for Dependency property
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            // The static Set/Get pair follows the WPF attached-property accessor convention, so
            // XAML can set DataGrid on an element and the value is stored under VGridViewProperty
            // on that element.
            element.SetValue(VGridViewProperty, value);
        }

        //Getter for Dependency Properties
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        //Handling the event when the data grid property changed
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            // The "as" cast leaves the field null when the target is not a VGridView. Because this
            // method is static, the field it writes is shared by every instance, so the grid
            // attached most recently is the one all instances see.
            _dataGrid = obj as VGridView;

        }

        #endregion
        #region ConsVoucher
        /// <summary>
        /// Item new view model.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="isBusyChanged"></param>
        /// <param name="commandStatusChanged"></param>
        /// <param name="refreshAfterSave"></param>
        /// <param name="changeTabsVisibility"></param>
        public ConsolidatedDataEntryTabViewModel(INavigationContext context, Action<GeneralLedgerVoucherHeaderViewModel, bool> isBusyChanged,
                    Action commandStatusChanged, Action<LedgerCustomEntity> refreshAfterSave, Action changeTabsVisibility)
                : base(context, "DATA ENTRY", true, true)
        {
            // The callbacks are stored before anything else so that later steps in construction
            // and any early message can already reach them.
            _commandStatusChanges = commandStatusChanged;
            _isBusyStatusChanged = isBusyChanged;
            _refreshAfterSave = refreshAfterSave;
            _changeTabsVisibility = changeTabsVisibility;

            ShowAddVoucherDocument = false;

            // Each registration uses a string token, so only messages sent with that same token
            // and payload type reach the handler; the view model itself is the recipient key for
            // these subscriptions.
            Messenger.Default.Register<LedgerCloudDocumentWrapper>(this, "LineLevelDocumentBusyIndicator", VoucherDocumentBusyStatusChanged);
            Messenger.Default.Register<string>(this, "SendRequestId", SendRequestIdForNotification);
            Messenger.Default.Register<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this, "HeaderDocumentToken", SetDocumentForNewVoucher);
            // AfterVoucherSaved runs whenever the notification service receives a queue response,
            // which ties save completion to the service's queue rather than to the save call
            // itself.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += AfterVoucherSaved;
            #region ConsVoucherPopup

            //Call back code to save the lookup selected value. Also this property will return the lookup's selected item     
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);

            #endregion

            // Added after the lookup is built. The rule reads _voucher when it is checked rather
            // than when it is added, so it reports no error until a voucher is set.
            AddValidationRule();
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="T:EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.ConsolidatedDataEntryTabViewModel"/> class.
        /// </summary>
        public ConsolidatedDataEntryTabViewModel()
                                    : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DATA ENTRY", false)
        {
            // Sample values for the designer preview only: the amount feeds both Amount and
            // AmountBase, and the rate feeds AlternateRate.
            int amount = 100;
            int exchangeRate = 70;
            // Outside design mode this constructor sets nothing beyond what the base constructor
            // does, so DataEntry stays null and SummaryVisible stays false.
            if (IsInDesignMode)
            {
                var source = new List<GeneralLedgerAddEditViewModel>
                        {
                            new GeneralLedgerAddEditViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "160005ID", JournalType.CashReceipt, GLVoucherStatus.Draft, null, null, null, new GeneralLedgerVoucherDetailViewModel()
                                                                {
                                                                    TransactionDate = DateTime.Now,
                                                                    Amount = amount,
                                                                    AmountBase = amount,
                                                                    Remarks = "Test Data",
                                                                    Reference = "Test",
                                                                    LinkVoucher = "112956",
                                                                    AlternateRate = exchangeRate,
                                                                    DebitAccount = new GeneralLedgerVoucherAccountViewModel()
                                                                    {
                                                                        AccountId = "6547755",
                                                                        IsDebit = true
                                                                    },
                                                                    CreditAccount = new GeneralLedgerVoucherAccountViewModel()
                                                                    {
                                                                        AccountId = "7685888"
                                                                    }
                                                                }, Parameter.Entity.EnableEdit, null, null, null, false)
                            {
                                DebitAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "DEBIT") { SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "160031ID" }, NavigationContext) },
                                CreditAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "CREDIT") { SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "160031ID" }, NavigationContext) },
                                DebitAuxiliaryCount = 3,
                                CreditAuxiliaryCount = 2,
                                CurrencyId = "USD",
                                Enable = true
                            }
                        };
                // Wraps the single sample row in a collection view model with an empty company
                // detail so the designer has one filled line to render, and shows the summary
                // section.
                DataEntry = new ConsGeneralLedgerAddEditCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), source, new AccCompanyDetail(), null, null, true);
                SummaryVisible = true;
            }
        }

        #region ConsVoucherPopup
        private void AddValidationRule()
        {
            // Registers a check that runs against ChildCoyId; a non-null return is the error
            // message shown for that property, and null means valid.
            AddPropertyValidation(() => ChildCoyId, () =>
            {
                // The vessel is required only for consolidated vouchers. For example, a
                // ConsolidatedVoucher with ChildCoyId "" or "  " yields the message, while a
                // CashReceipt voucher with an empty ChildCoyId passes.
                if (_voucher != null && _voucher.VoucherType == EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.ConsolidatedVoucher)
                {
                    if (string.IsNullOrWhiteSpace(ChildCoyId))
                    {
                        return "Vessel name is missing.";
                    }
                }
                return null;
            });

        }
        #endregion






        #region Save Document when clicked on OK Button
        /// <summary>
        /// Set the document from new voucher document to actual voucher model
        /// </summary>
        /// <param name="docList">Doc list.</param>
        private void SetDocumentForNewVoucher(SpecialisedObservableCollection<LedgerCloudDocumentWrapper> docList)
        {
            // The first message adopts the received collection itself, so anything already bound
            // to it sees later changes. A null payload on the first message leaves the field null,
            // and the next non-null message is adopted instead.
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = docList;
            }
            else
            {
                // Later messages copy their items into the kept collection instead of replacing
                // it, so the reference held by bindings stays valid and the sender's new
                // collection is not retained.
                _newVoucherDocList.Clear();
                _newVoucherDocList.AddRange(docList);
            }
        }

        #endregion

    }
}
