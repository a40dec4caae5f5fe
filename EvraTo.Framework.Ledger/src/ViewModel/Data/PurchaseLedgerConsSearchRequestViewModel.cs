/*
 * Holds the parameters of a purchase ledger invoice search as bindable properties. Each edit is
 * written through to a PurchaseLedgerInvConsSearchRequest entity, and then a callback supplied by
 * the owner is invoked. The chosen status category drives the rest: it decides which date fields
 * are visible, resets the dates to their defaults, and picks which loaded status codes
 * ShowClientInvoiceStatusDetails keeps. Two account lookups feed the from and to account codes.
 * The constructor starts an unawaited load of the company hierarchy for the given accounting
 * company, and Cleanup tears down the lists, the lookups and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PurchaseLedgerConsSearchRequestViewModel : BaseWrapper<PurchaseLedgerInvConsSearchRequest>
    {
        /// <summary>
        /// Callback from the owner, called after status, date and supplier changes. It may be null,
        /// and each setter checks it before calling.
        /// </summary>
        private Action SearchParameterChanged;
        /// <summary>
        /// Cache of the status code rows from the accounts service. It is fetched only while null
        /// and read by ShowClientInvoiceStatusDetails.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;
        /// <summary>
        /// Fixed at construction and only read by IsAccountCodeSearchParameterApplicable.
        /// </summary>
        private bool _headerIsVisible;
        private string _chartHeaderId;
        private string _accountingCompanyId;
        /// <summary>
        /// Every InvoiceStatusViewCategory value, filled once in the constructor. Being readonly,
        /// Cleanup can only empty it.
        /// </summary>
        private readonly List<EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory> _clientInvoiceStatusList;
        public List<EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory> ClientInvoiceStatusList
        {
            get { return _clientInvoiceStatusList; }
        }

        private EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory? _selectedClientInvoiceStatus;
        /// <summary>
        /// A null value does not clear the category: it falls back to AccountCode, storing the
        /// field directly and raising the change itself. AtDateLabel is updated only on the
        /// non-null path. On both paths the dates are reset, the three visibility flags are
        /// re-raised and the callback runs, so picking a category discards any dates the user
        /// typed.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory? SelectedClientInvoiceStatus
        {
            get { return _selectedClientInvoiceStatus; }
            set
            {
                if (value != null)
                {
                    Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
                    // The cast reads back the value just stored, so Entity always gets the same
                    // category as the property.
                    Entity.StatusCategory = (EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory)SelectedClientInvoiceStatus;
                    // Only ConsNonPaidToDate uses the posted-date label; every other non-null
                    // category gets "As At Date".
                    if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ConsNonPaidToDate)
                        AtDateLabel = "As At Posted Date";
                    else
                        AtDateLabel = "As At Date";
                }
                else
                {
                    Entity.StatusCategory = InvoiceStatusViewCategory.AccountCode;
                    _selectedClientInvoiceStatus = InvoiceStatusViewCategory.AccountCode;
                    RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }

                // SetDefaultDates goes through the From, As At and To setters, and each of them
                // calls the callback. Together with the call below, one category change invokes
                // the callback four times.
                SetDefaultDates();
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);
                RaisePropertyChanged(() => IsAccountCodeSearchParameterApplicable);
                if (SearchParameterChanged != null)
                    SearchParameterChanged();
            }
        }

        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;
        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get { return _selectedclientInvoiceStatusCategoryList; }
            set
            {
                Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value);
            }
        }

        /// <summary>
        /// True for InvoiceDate, LastPayment, All, Zero and Variance. IsAtDateVisible covers four
        /// other categories, so a category named in neither getter, such as SOACode, Registered,
        /// OnHold or Cancelled, shows no date field.
        /// </summary>
        public bool AreFromToDatesVisible
        {
            get
            {
                return SelectedClientInvoiceStatus == InvoiceStatusViewCategory.InvoiceDate
                    || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.LastPayment
                    || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.All || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Zero ||
                    SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Variance;
            }
        }

        /// <summary>
        /// Stores only the date part. A From whose day is later than To's day shows an alert and
        /// clears From instead of keeping the previous value, while equal days pass. For example,
        /// with To on day D, a From on D+1 leaves From null, and a From on D at 10:30 is stored as
        /// D at midnight.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity.FromEffectiveDate;
            }
            set
            {
                if (value != null)
                {
                    // The ToDate getter's 23:59:59 is dropped by .Date, so only calendar days are
                    // compared.
                    if (ToDate != null && value.Value.Date > ToDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "From Date should be less than or equal to To Date.");
                        Entity.FromEffectiveDate = null;
                    }
                    else
                    {
                        Entity.FromEffectiveDate = value.Value.Date;
                    }
                }
                else
                    Entity.FromEffectiveDate = value;
                
                if (SearchParameterChanged != null)
                    SearchParameterChanged();
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// The getter adds 23:59:59 to the stored day so that the range covers the whole end day: a
        /// stored D reads as D 23:59:59. The setter stores only the date part and mirrors
        /// FromDate's check, clearing To when its day falls before From's day.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return (Entity.ToEffectiveDate != null)
                    ? Entity.ToEffectiveDate.Value.Add(new TimeSpan(23, 59, 59))
                    : Entity.ToEffectiveDate;
            }
            set
            {
                if (value != null)
                {
                    if (FromDate != null && value.Value.Date < FromDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "To Date should be greater than or equal to From Date.");
                        Entity.ToEffectiveDate = null;
                    }
                    else
                        Entity.ToEffectiveDate = value.Value.Date;
                }
                else
                    Entity.ToEffectiveDate = value;
                RaisePropertyChanged(() => ToDate);
                if (SearchParameterChanged != null)
                    SearchParameterChanged();
            }
        }

        /// <summary>
        /// True for ConsNonPaidFromDate, AllAboveVarianceOrPositiveInvoices, ConsNonPaidToDate and
        /// AccountCode. AccountCode is the fallback category, so the at-date field is shown after a
        /// reset.
        /// </summary>
        public bool IsAtDateVisible
        {
            get
            {
                return SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ConsNonPaidFromDate || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AllAboveVarianceOrPositiveInvoices
                    || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ConsNonPaidToDate || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AccountCode;
            }
        }

        private string _atDateLabel;
        public string AtDateLabel
        {
            get { return _atDateLabel; }
            set { Set(() => AtDateLabel, ref _atDateLabel, value); }
        }

        /// <summary>
        /// Passed through with its time of day, unlike From and To, which are cut to the day.
        /// SetDefaultDates sets it to the current moment.
        /// </summary>
        public DateTime? AsAtDate
        {
            get
            {
                return Entity.AsAtDate;
            }
            set
            {
                Entity.AsAtDate = value;
                RaisePropertyChanged(() => AsAtDate);
                if (SearchParameterChanged != null)
                    SearchParameterChanged();
            }
        }

        /// <summary>
        /// Written straight to Entity with no check. SetDefaultParameters sets it to an empty
        /// string rather than null.
        /// </summary>
        public string SupplierName
        {
            get
            {
                return Entity.SupplierName;
            }
            set
            {
                Entity.SupplierName = value;
                RaisePropertyChanged(() => SupplierName);
                if (SearchParameterChanged != null)
                    SearchParameterChanged();
            }
        }

        /// <summary>
        /// False when the category is SOACode or when the owner built this model with
        /// headerIsVisible false. The status setter re-raises it, and that is the only place its
        /// inputs change after construction.
        /// </summary>
        public bool IsAccountCodeSearchParameterApplicable
        {
            get { return !(SelectedClientInvoiceStatus == InvoiceStatusViewCategory.SOACode) && _headerIsVisible; }
        }

        private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        public ChartDetailAccountLookupControlViewModel HavingAccountLookup
        {
            get { return _havingAccountLookup; }
            set { Set(() => HavingAccountLookup, ref _havingAccountLookup, value); }
        }

        private ChartDetailAccountLookupControlViewModel _toAccountLookup;
        public ChartDetailAccountLookupControlViewModel ToAccountLookup
        {
            get { return _toAccountLookup; }
            set { Set(() => ToAccountLookup, ref _toAccountLookup, value); }
        }

        /// <summary>
        /// Null until the hierarchy load starts. It is an empty list while the load runs or after a
        /// cancellation, and afterwards holds whatever the service returned.
        /// </summary>
        private List<AccCompanyHierarchyResponse> _parentChildCoyList;
        public List<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set { Set(() => ParentChildCoyList, ref _parentChildCoyList, value); }
        }

        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;
        /// <summary>
        /// Setting this does not write to Entity. SetDefaultParameters and Cleanup clear it.
        /// </summary>
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get { return _selectedAccountingCompanyId; }
            set
            {
                Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
            }
        }

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _showClientInvoiceStatusDetailsCommand;
        /// <summary>
        /// Created on first read. Cleanup drops the reference, so a later read builds a new
        /// command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ShowClientInvoiceStatusDetailsCommand { get { return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowClientInvoiceStatusDetails)); } }
        #endregion

        #region Constructor
        /// <summary>
        /// The callback is stored before the status is set, so the owner's callback already runs
        /// four times during construction. The lookups are built after that. The company load is
        /// started last without being awaited, so the constructor returns before it finishes.
        /// </summary>
        public PurchaseLedgerConsSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId, Action searchParameterChanged, bool headerIsVisible)
            : base(context)
        {

            this.Entity = new PurchaseLedgerInvConsSearchRequest();
            SearchParameterChanged = searchParameterChanged;
            _headerIsVisible = headerIsVisible;
            _chartHeaderId = chartHeaderId;
            _accountingCompanyId = accountingCompanyId;
            // Sorted by the key value EnumsHelper returns for each category.
            _clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().OrderBy(x => EnumsHelper.GetKeyValue<InvoiceStatusViewCategory>(x)).ToList();
            SelectedClientInvoiceStatus = InvoiceStatusViewCategory.AccountCode;
            
            InitializeLookups();
            GetParentChildCoyIds();
        }

        /// <summary>
        /// Declared async void so the constructor can start it without awaiting. It is skipped when
        /// no accounting company id was given, which leaves ParentChildCoyList null.
        /// </summary>
        private async void GetParentChildCoyIds()
        {
            if (_accountingCompanyId != null)
                await GetParentChildCoyListAsync();
        }

        private async Task GetParentChildCoyListAsync()
        {
            // Set before the call so that bindings see an empty list while loading; after a
            // cancellation it stays empty.
            ParentChildCoyList = new List<AccCompanyHierarchyResponse>();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // RemoveIsBusy in finally keeps AddIsBusy paired with it even on cancellation. Only
            // OperationCanceledException is caught here.
            AddIsBusy();
            try
            {
                ParentChildCoyList = await VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(_accountingCompanyId, true, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Skipped when the service returned null or an empty list. Otherwise DisplayText
            // becomes "CoyId - VesselName"; for example, id A1 and vessel X give "A1 - X".
            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }
        }

        /// <summary>
        /// Loads the status codes on first use, then rebuilds the selection from scratch. All and
        /// Zero keep every row. Each other listed category keeps the rows whose StatusCategory
        /// equals the key value of one of its InvoiceStatusCategory members; for example,
        /// Registered keeps Registered and PartPaid rows. A category with no branch, such as
        /// SOACode, leaves the selection null, and so does a failed or empty load.
        /// </summary>
        private async void ShowClientInvoiceStatusDetails()
        {
            await GetClientInvoiceStatusDetails();
            // Cleared first, so a category with no matching branch never shows the previous
            // selection.
            SelectedclientInvoiceStatusCategoryList = null;
            if (_clientInvoiceStatusCategoryList != null)
            {
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.All)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Zero)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Variance)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.VarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceNotApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.FullyPaidVarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PaymentPosted)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Registered)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Registered)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartPaid)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.OnHold)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.OnHold)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartPaid)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.InvoiceDate)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.VarianceApproved)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AllAboveVarianceOrPositiveInvoices)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.FullyPaidVarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PaymentPosted)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceNotApproved)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.LastPayment)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.VarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceNotApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.FullyPaidVarianceApproved)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ConsNonPaidToDate)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.FullyPaidVarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceNotApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PaymentPosted)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceApproved)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AccountCode)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Approved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.OnHold)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.FullyPaidVarianceNotApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.FullyPaidVarianceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PaymentPosted)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartialPaidVarianceNotApproved)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ConsNonPaidFromDate)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Approved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.OnHold)).Select(x => x).ToList();
                }
                else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Cancelled)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Cancelled)).Select(x => x).ToList();
                }
            }
        }

        /// <summary>
        /// Fetches only while the cache is null. A cancelled, null or empty result leaves it null,
        /// so the next call tries again. It uses the same release-then-get token calls as the
        /// company load.
        /// </summary>
        private async Task GetClientInvoiceStatusDetails()
        {
            if (_clientInvoiceStatusCategoryList == null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                List<InvoiceLedgerStatusCode> entity = null;
                try
                {
                    entity = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (entity != null && entity.Any())
                {
                    _clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, NavigationContext)).ToList());
                }
            }
        }
        #endregion

        /// <summary>
        /// Both lookups use the same filter: postable accounts of the chart header passed to the
        /// constructor, not limited to paying or active accounts. Their selection callbacks write
        /// the chosen account id into Entity. The null checks keep existing lookups from being
        /// replaced.
        /// </summary>
        private void InitializeLookups()
        {
            if (HavingAccountLookup == null)
            {
                HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, HavingAccountLookupSelectedItemChanged, "LEDGER");
                HavingAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = _chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Postable),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }

            if (ToAccountLookup == null)
            {
                ToAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, ToAccountLookupSelectedItemChanged, "LEDGER");
                ToAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = _chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Postable),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// A null item sets FromAccountCode to null.
        /// </summary>
        private void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            Entity.FromAccountCode = item?.AccountId;
        }

        private void ToAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            Entity.ToAccountCode = item?.AccountId;
        }

        /// <summary>
        /// The null status falls back to AccountCode and already resets the dates, and
        /// SetDefaultDates runs again after the supplier is cleared. The lookup selections are
        /// cleared only when the lookups exist, which they no longer do after Cleanup.
        /// </summary>
        public void SetDefaultParameters()
        {
            SelectedClientInvoiceStatus = null;
            SupplierName = string.Empty;
            SetDefaultDates();
            if (HavingAccountLookup != null)
                HavingAccountLookup.SelectedItem = null;
                        
            if (ToAccountLookup != null)
                ToAccountLookup.SelectedItem = null;
            SelectedAccountingCompanyId = null;
        }

        private void SetDefaultDates()
        {
            // The default range runs from January 1 of the current year to today. For example, on
            // 2020-03-15 From is 2020-01-01 and To reads 2020-03-15 23:59:59. The stored To is
            // cleared first, so the check of From never sees the old To.
            Entity.ToEffectiveDate = null;
            FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            AsAtDate = DateTime.Now;
            // Each of these three setters calls the owner's callback when one is set.
            ToDate = DateTime.Now;
        }

        #region Cleanup
        public override void Cleanup()
        {

            if (_clientInvoiceStatusCategoryList != null)
            {
                _clientInvoiceStatusCategoryList.Clear();
                _clientInvoiceStatusCategoryList = null;
            }
            if (_selectedclientInvoiceStatusCategoryList != null)
            {
                _selectedclientInvoiceStatusCategoryList.Clear();
                _selectedclientInvoiceStatusCategoryList = null;
            }
            if (_showClientInvoiceStatusDetailsCommand != null)
                _showClientInvoiceStatusDetailsCommand = null;

            // The lookup fields are nulled directly, so no property change is raised for
            // HavingAccountLookup or ToAccountLookup.
            if (_havingAccountLookup != null)
            {
                _havingAccountLookup.Cleanup();
                _havingAccountLookup = null;
            }

            if (_toAccountLookup != null)
            {
                _toAccountLookup.Cleanup();
                _toAccountLookup.Clear();
                _toAccountLookup = null;
            }

            if (_clientInvoiceStatusList != null)
            {
                _clientInvoiceStatusList.Clear();
                // This runs the full status setter, which falls back to AccountCode, resets the
                // dates and calls the callback. The callback is dropped only further down, so the
                // owner's callback still runs during Cleanup.
                SelectedClientInvoiceStatus = null;
            }

            if (SearchParameterChanged != null)
                SearchParameterChanged = null;
            if (_selectedAccountingCompanyId != null)
            {
                _selectedAccountingCompanyId = null;
            }
            // Base cleanup comes last, after the status setter has used Entity and raised its
            // changes.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
