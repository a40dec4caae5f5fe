/*
 * Wraps an AgentLedgerDummyInvoiceSearchRequest as editable search criteria: a status category, a
 * from/to date range, an as-at date and an account chosen through a chart account lookup. Each
 * criterion setter writes straight into Entity and then invokes the SearchParameterChanged
 * callback passed to the constructor. Choosing a status resets all dates to defaults and refreshes
 * which date fields are visible. The constructor stores the callback and creates Entity before any
 * setter runs, so the callback already fires during construction.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    using AgentsStatusViewCategory = Enumerations.AgentsStatusViewCategory;

    /// <summary>
    /// Class represents the instance of <see cref="EvraTo.Framework.Ledger.ViewModel.Data.AgentsDummyRequestViewModel"/> model
    /// </summary>
    public class AgentsDummyRequestViewModel : BaseWrapper<AgentLedgerDummyInvoiceSearchRequest>
    {
        /// <summary>
        /// Search Parameter Action
        /// </summary>
        private System.Action SearchParameterChanged;

        /// <summary>
        /// Header is visible
        /// </summary>
        private bool _headerIsVisible;

        /// <summary>
        /// Filled once in the constructor with every value of the enumeration; the getter hands out
        /// this same list instance.
        /// </summary>
        readonly List<AgentsStatusViewCategory> _clientInvoiceStatusList;
        /// <summary>
        /// Get/Set Client Invoice Status List
        /// </summary>
        public List<AgentsStatusViewCategory> ClientInvoiceStatusList
        {
            get { return _clientInvoiceStatusList; }
        }

        /// <summary>
        /// Allows to show the Date/DateRange fields based Seached Paramter 
        /// </summary>
        public bool AreFromToDatesVisible
        {
            // Nothing stores this value, so the status setter raises its change itself. For
            // AdvancesMatchedWithInvoice, the fallback status, both this and IsAtDateVisible are
            // false.
            get
            {
                return
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.PaidAdvances ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.PaidAgentInvoices ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AdvancesPostedAndPaid ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AgentInvoicesPostedAndPaid ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AllAdvancesByInvoiceDate ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AllAgentInvoicesByInvoiceDate ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AllAdvancesByRecordedDate ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AllAgentInvoicesByInvoiceDate ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.AllAgentInvoicesByRecordedDate;
            }
        }

        private string _atDateLabel;
        /// <summary>
        /// Gets and Sets the AtDateLabel value
        /// </summary>
        public string AtDateLabel
        {
            get { return _atDateLabel; }
            set { Set(() => AtDateLabel, ref _atDateLabel, value); }
        }

        /// <summary>
        /// Allows to show the As At Date field based Searched Parameter
        /// </summary>
        public bool IsAtDateVisible
        {
            get
            {
                // None of these categories appears in AreFromToDatesVisible, so the two flags are
                // never true together.
                return
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.OpenAdvancesAwaitingFinalInvoice ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.UnpostedAdvances ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.UnpostedAgentInvoices ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.UnpaidAdvances ||
                    SelectedClientInvoiceStatus == AgentsStatusViewCategory.UnpaidAgentInvoices;
            }
        }

        private AgentsStatusViewCategory? _selectedClientInvoiceStatus;
        /// <summary>
        /// Selected Client Invoice Status
        /// </summary>
        public AgentsStatusViewCategory? SelectedClientInvoiceStatus
        {
            get { return _selectedClientInvoiceStatus; }
            set
            {
                // A real value is stored and copied into Entity.StatusCategory, and it also
                // chooses the label: OpenAdvancesAwaitingFinalInvoice gets the posted-date wording
                // and every other value gets the plain one.
                if (value.HasValue)
                {
                    Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
                    Entity.StatusCategory = SelectedClientInvoiceStatus.Value;
                    if(SelectedClientInvoiceStatus.Value == AgentsStatusViewCategory.OpenAdvancesAwaitingFinalInvoice)
                    {
                        AtDateLabel = "As At Posted Date";
                    }
                    else
                    {
                        AtDateLabel = "As At Date";
                    }
                }
                else
                {
                    // Null is not kept. It becomes AdvancesMatchedWithInvoice in both Entity and
                    // the field, with the change raised by hand, and AtDateLabel keeps whatever
                    // text it had.
                    Entity.StatusCategory = AgentsStatusViewCategory.AdvancesMatchedWithInvoice;
                    _selectedClientInvoiceStatus = AgentsStatusViewCategory.AdvancesMatchedWithInvoice;
                    RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }

                //Reinitialize date with Default Values;
                SetDefaultDates();
                // Any assignment, even of the same value, resets the dates first. The visibility
                // flags are then refreshed because they depend only on the status.
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);

                //Invoke the Search Parameters action if it is not null
                if (SearchParameterChanged != null)
                {
                    // SetDefaultDates goes through the FromDate, AsAtDate and ToDate setters, and
                    // each of those invokes the callback once. Counting this call, one status
                    // assignment invokes SearchParameterChanged four times.
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Gets and Sets the From Date
        /// </summary>
        public System.DateTime? FromDate
        {
            get { return Entity.FromEffectiveDate; }
            set
            {
                if (value != null)
                {
                    // Only calendar days are compared and stored. A From day later than the To day
                    // raises a warning, and the From date is cleared to null rather than kept at
                    // its earlier value.
                    if (ToDate != null && value.Value.Date > ToDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "From Date should be less than or equal to To Date.");
                        Entity.FromEffectiveDate = null;
                    }
                    else
                    {
                        Entity.FromEffectiveDate = value.Value.Date;
                    }
                }
                else
                {
                    Entity.FromEffectiveDate = value;
                }

                //Invoke the Search Parameters action if it is not null
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
                // The change is raised because the stored value can differ from the one assigned.
                // Here the callback runs before the raise, while ToDate and AsAtDate raise first.
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Gets and Sets the To Date
        /// </summary>
        public System.DateTime? ToDate
        {
            // The To day is stored at midnight, and reading adds 23:59:59 so the range covers the
            // whole last day. For example, a stored 00:00:00 reads back as 23:59:59 of the same
            // day. The setters compare only .Date, so the added time never affects validation.
            get { return Entity.ToEffectiveDate.HasValue ? Entity.ToEffectiveDate.Value.Add(new System.TimeSpan(23, 59, 59)) : Entity.ToEffectiveDate; }
            set
            {
                if (value != null)
                {
                    // This mirrors the FromDate check: a To day before the From day raises a
                    // warning and clears the To date to null.
                    if (FromDate != null && value.Value.Date < FromDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "To Date should be greater than or equal to From Date.");
                        Entity.ToEffectiveDate = null;
                    }
                    else
                    {
                        Entity.ToEffectiveDate = value.Value.Date;
                    }
                }
                else
                {
                    Entity.ToEffectiveDate = value;
                }

                RaisePropertyChanged(() => ToDate);

                //Invoke the Search Parameters action if it is not null
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Gets and Sets the As At Date
        /// </summary>
        public System.DateTime? AsAtDate
        {
            get { return Entity.AsAtDate; }
            set
            {
                // The value is stored as given, time of day included, with no check against the
                // range dates.
                Entity.AsAtDate = value;
                RaisePropertyChanged(() => AsAtDate);

                //Invoke the Search Parameters action if it is not null
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        #region [Having (Account)]

        private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        /// <summary>
        /// Gets and Sets Having Account Lookup
        /// </summary>
        public ChartDetailAccountLookupControlViewModel HavingAccountLookup
        {
            get { return _havingAccountLookup; }
            set { Set(() => HavingAccountLookup, ref _havingAccountLookup, value); }
        }

        /// <summary>
        /// Having Account Lookup Selected Item Changed Action
        /// </summary>
        /// <param name="item">Selected Item</param>
        private void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            // Passed to the lookup as its selection callback in BindData. It copies the chosen
            // AccountId into the request, a null item clears it, and unlike the other criteria it
            // does not invoke SearchParameterChanged.
            if (item != null)
            {
                Entity.AccountCode = item.AccountId;
            }
            else
            {
                Entity.AccountCode = null;
            }
        }

        #endregion


        /// <summary>
        /// BindData copies this into the lookup filter, so the constructor assigns it before
        /// calling BindData.
        /// </summary>
        private string _chartHeaderId;

        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;
        /// <summary>
        /// Gets and Sets the List of Selected Client Invoice Status
        /// </summary>
        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get { return _selectedclientInvoiceStatusCategoryList; }
            set { Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _showClientInvoiceStatusDetailsCommand;
        /// <summary>
        /// Gets Show Client Invoice Status Details Command
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ShowClientInvoiceStatusDetailsCommand
        {
            get
            {
                // The command is created on first read and cached, so every read returns the same
                // instance.
                return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand =
                    new GalaSoft.MvvmLight.Command.RelayCommand(ShowClientInvoiceStatusDetails));
            }
        }

        /// <summary>
        /// Constructor - Agents Dummy Request View Model
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="userMenuItem">User Menu Item</param>
        public AgentsDummyRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId, System.Action searchParameterChanged, UserMenuItem userMenuItem, bool headerIsVisible) : base(context)
        {
            SearchParameterChanged = searchParameterChanged;
            _headerIsVisible = headerIsVisible;
            Entity = new AgentLedgerDummyInvoiceSearchRequest();
            Entity.AccountingCompanyId = accountingCompanyId;
            // The menu item is attached only when the accounting company id is null or empty.
            if (string.IsNullOrEmpty(Entity.AccountingCompanyId))
            {
                Entity.MenuItem = userMenuItem;
            }
          
            _clientInvoiceStatusList = EnumsHelper.GetValues<AgentsStatusViewCategory>().ToList();
            // FirstOrDefault on an enum list always yields a non-null value, so this takes the
            // HasValue branch. SetDefaultParameters below then replaces it with
            // AdvancesMatchedWithInvoice, which is the status left after construction.
            SelectedClientInvoiceStatus = _clientInvoiceStatusList.FirstOrDefault();
            _chartHeaderId = chartHeaderId;
            BindData();
            SetDefaultParameters();
            ShowClientInvoiceStatusDetails();
        }

        /// <summary>
        /// Set Default Dates
        /// </summary>
        private void SetDefaultDates()
        {
            // ToEffectiveDate is cleared first so the FromDate setter has no To day to check
            // against. Otherwise a To day earlier than the first day of this year would make it
            // warn and clear the new From date. ToDate is then set to today, which is never before
            // that first day, so it passes its own check.
            Entity.ToEffectiveDate = null;
            FromDate = new System.DateTime(System.DateTime.Now.Year, 1, 1);
            // AsAtDate keeps the current time of day, while FromDate and ToDate store only the
            // day.
            AsAtDate = System.DateTime.Now;
            ToDate = System.DateTime.Now;
        }

        /// <summary>
        /// Binds required data
        /// </summary>
        private void BindData()
        {
            // The lookup is built once; later calls keep the existing instance and its filter.
            if (HavingAccountLookup == null)
            {
                HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, HavingAccountLookupSelectedItemChanged,"LEDGER");
                // Restricts choices to the given chart header and to accounts whose posting key is
                // that of AccountType.Financial, excluding paying accounts and including inactive
                // ones.
                HavingAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = _chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Financial),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// Set Default Parameters
        /// </summary>
        public void SetDefaultParameters()
        {
            // Null takes the fallback branch of the status setter, which already resets the dates,
            // so SetDefaultDates runs a second time here.
            SelectedClientInvoiceStatus = null;
            
            SetDefaultDates();
            if(HavingAccountLookup!=null) HavingAccountLookup.SelectedItem = null;           
        }

        /// <summary>
        /// Method to Show Client Invoice Status Details 
        /// </summary>
        private void ShowClientInvoiceStatusDetails()
        {
            
        }
    }
}
