/*
 * Drives a customer-selection screen for scheduling sales invoices. Users search companies by
 * type, management type, office and text, then move them between a result list and a selected list
 * held in the shared SalesInvoiceScheduleCreateRequestViewModel. Event handlers on both lists
 * re-run one grouping decision, which sets IsGrouped, reports through the supplied callback and
 * refreshes the commands' enabled state. Master invoice lines and header values, loaded from the
 * service or handed in locally, feed the auxiliary-code dialog for the selected customers.
 * Customers can also be bulk-loaded from an xlsx sheet of company ids, and a routing department is
 * picked from entity defaults or a template whenever CoyId changes.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Formatting.FormatStrings;
using System.Data;
using System.Diagnostics;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesselManagementType = EvraTo.Contracts.Custom.Vessel.VesselManagementType;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// Holds its own filter and routing state but writes customer lists into ScheduleRequest, which
    /// it receives from its creator and releases in Cleanup.
    /// </summary>
    public class CustomerListViewModel : BaseViewModel
    {
        #region Private Variables

        /// <summary>
        /// Action for notifying customerlist commands
        /// </summary>
        private Action<bool> CustomerListCommandsChanged;

        /// <summary>
        /// Reference to the main level invoice detail ViewModel
        /// </summary>
        private List<InvoiceDetailTemporaryMain> _masterInvoiceDetail;

        /// <summary>
        /// Reference to the AccountingCompanyId property value of the Master Invoice
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// Reference that holds the invoice currency
        /// </summary>
        private string _invoiceHeaderCurrency;

        /// <summary>
        /// Reference to the Supplier Company Id of the Parent Invoice
        /// </summary>
        private string _parentInvoiceSupplierId;

        /// <summary>
        /// Reference that holds the collection of Table Attributes
        /// </summary>
        private List<TableAttribute> _attributes;

        /// <summary>
        /// Reference that holds the collection of Schedule Days
        /// </summary>
        private List<Intervals> _scheduleDay;

        /// <summary>
        /// Reference that holds the collection of Schedule Week Counts
        /// </summary>
        private List<Intervals> _scheduleWeekCount;

        private string _searchText;
        /// <summary>
        /// The text is read only when Search or Clear builds a new CustomerCollectionViewModel;
        /// changing it alone starts no query.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        private CompanyTypeEnum? _selectedCompanyType;
        /// <summary>
        /// A real change runs OnSelectedCompanyTypeChanged, which resets VesselManagementType;
        /// assigning the same value again does nothing because Set returns false.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    OnSelectedCompanyTypeChanged();
                }
            }
        }

        private bool _canSelectManagemnetType;
        /// <summary>
        /// Turned on for VesselOperator by OnSelectedCompanyTypeChanged, and turned back on by
        /// Clear.
        /// </summary>
        public bool CanSelectManagementType
        {
            get
            {
                return _canSelectManagemnetType;
            }

            set
            {
                Set(() => CanSelectManagementType, ref _canSelectManagemnetType, value);
            }
        }

        private VesselManOffType? _vesselManagementType;
        /// <summary>
        /// Passed to the customer collection on Search; reset to null whenever a non-null company
        /// type is chosen.
        /// </summary>
        public VesselManOffType? VesselManagementType
        {
            get { return _vesselManagementType; }
            set
            {
                Set(() => VesselManagementType, ref _vesselManagementType, value);
            }
        }

        /// <summary>
        /// Created lazily by ScheduleInvoiceForEachCustomers and dropped by
        /// CompleteAuxCodeCollectionCleanup, so it is null until the first auxiliary-code run.
        /// </summary>
        public CompleteAuxCodeCollectionViewModel CompleteAuxCodeCollection { get; private set; }


        private SalesInvoiceScheduleCreateRequestViewModel _scheduleRequest;
        public SalesInvoiceScheduleCreateRequestViewModel ScheduleRequest
        {
            get
            {
                return _scheduleRequest;
            }

            set
            {
                Set(ref _scheduleRequest, value, nameof(ScheduleRequest));
            }
        }

        /// <summary>
        /// Readonly property that checks if any of the Master Line contains auxiliaries
        /// </summary>
        public bool DoesInvoiceHasAuxiliaries
        {
            get
            {
                if (_masterInvoiceDetail != null && _masterInvoiceDetail.Any())
                {
                    // Example: two lines, one with only IsVessel true and one with no flags set,
                    // give counts 1 and 0, so the property is true.
                    return _masterInvoiceDetail.Any(x => GetAuxCount(x) > 0);
                }
                else return false;
            }
        }

        private List<VesselManOffType> _vesselManagementTypes;
        /// <summary>
        /// Set in the constructor to the two values ManagingOwner and Manager.
        /// </summary>
        public List<VesselManOffType> VesselManagementTypes
        {
            get { return _vesselManagementTypes; }
            set
            {
                Set(() => VesselManagementTypes, ref _vesselManagementTypes, value);
            }
        }

        private bool _isShowCoyId;

        /// <summary>
        /// Set by Search to true for VesselOperator and CrewAgent and to false for any other type,
        /// including null.
        /// </summary>
        public bool IsShowCoyId
        {
            get
            {
                return _isShowCoyId;
            }

            set
            {
                Set(() => IsShowCoyId, ref _isShowCoyId, value);
            }
        }

        private List<Lookup> _invoiceRouting;
        /// <summary>
        /// Filled by GetInvoiceRoutingList with departments sorted by Description.
        /// </summary>
        public List<Lookup> InvoiceRouting
        {
            get
            {
                return _invoiceRouting;
            }

            set
            {
                Set(() => InvoiceRouting, ref _invoiceRouting, value);
            }
        }

        private string _departmentId;
        /// <summary>
        /// Result of SetInvoiceRouting: a customer-type default, else the template's DepId, else
        /// null.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return _departmentId;
            }

            set
            {
                Set(() => DepartmentId, ref _departmentId, value);
            }
        }

        /// <summary>
        /// Per-customer-type default routings for the current CoyId; SetInvoiceRouting reads
        /// CustomerType and DefaultRouting from each entry.
        /// </summary>
        private List<EntSalesInvRoutingDetails> _defInvRoutingForEntity;

        private bool _routingVisibility;
        public bool RoutingVisibility
        {
            get { return _routingVisibility; }
            set
            {
                Set(() => RoutingVisibility, ref _routingVisibility, value);
            }
        }

        /// <summary>
        /// Template origin for the current CoyId; its DepId is the fallback routing when no
        /// customer-type default matches.
        /// </summary>
        private InvoiceAccCompanyApinhOriginMain _templateApinhOrigin;

        private string _coyId;
        /// <summary>
        /// A real change starts SetDefaultRouting without awaiting it, so DepartmentId updates
        /// later, after both lookups finish.
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set
            {
                if (Set(() => CoyId, ref _coyId, value))
                {
                    SetDefaultRouting();
                }
            }
        }

        private List<LookupViewModel> _officeList;
        public List<LookupViewModel> OfficeList
        {
            get
            {
                return _officeList;
            }

            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        private LookupViewModel _selectedOffice;
        /// <summary>
        /// Passed to the customer collection on Search; cleared when a type other than
        /// VesselOperator is chosen.
        /// </summary>
        public LookupViewModel SelectedOffice
        {
            get { return _selectedOffice; }
            set
            {
                Set(() => SelectedOffice, ref _selectedOffice, value);
            }
        }

        /// <summary>
        /// RestoreCulture puts this culture back on the current thread and then clears it.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #endregion

        #region Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Commands are built on first access and reused; Cleanup nulls some of the backing
            // fields, so a later access builds new ones.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        private RelayCommand _completeAuxCodeCommand;
        public RelayCommand CompleteAuxCodeCommand
        {
            // CanExecute results for the complete, add and remove commands are re-read when
            // RaiseCustomerListCommands or RaiseCustomerListCommandsImportCustomer calls
            // RaiseCanExecuteChanged.
            get { return _completeAuxCodeCommand ?? (_completeAuxCodeCommand = new RelayCommand(CompleteAuxCode, CanCompleteAuxCode)); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        private RelayCommand _removeCommand;
        public RelayCommand RemoveCommand
        {
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove)); }
        }

        private RelayCommand _importCustomerCommand;
        public RelayCommand ImportCustomerCommand
        {
            get { return _importCustomerCommand ?? (_importCustomerCommand = new RelayCommand(ImportCustomer, CanImportCustomer)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        #endregion

        #region Constructor        
        /// <summary>
        /// Hooks the shared lists first so selection and refresh events reach this object. Setting
        /// SelectedCompanyType runs OnSelectedCompanyTypeChanged, which enables management-type
        /// choice. Master invoice details load only when parentInvoiceId is not blank, though
        /// FillMasterInvoiceDetail reads ScheduleRequest.ParentInvoiceId. The routing list loads
        /// only when routingVisibility is true, and the office list always loads. None of these
        /// loads is awaited, so the constructor returns before they finish.
        /// </summary>
        public CustomerListViewModel(INavigationContext context, string parentInvoiceId, SalesInvoiceScheduleCreateRequestViewModel scheduleRequest, Action<bool> raiseCustomerListCommands, bool routingVisibility) : base(context)
        {
            _scheduleRequest = scheduleRequest;
            _scheduleRequest.CompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            _scheduleRequest.CompanyList.OnRefreshComplete += RaiseShowOnlyCustomersOnRefreshComplete;
            _scheduleRequest.SelectedCompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            SelectedCompanyType = CompanyTypeEnum.VesselOperator;
            IsShowCoyId = true;
            InitialiseAttributes();
            VesselManagementTypes = new List<VesselManOffType>() { VesselManOffType.ManagingOwner, VesselManOffType.Manager };

            if (!string.IsNullOrWhiteSpace(parentInvoiceId))
            {
                FillMasterInvoiceDetail();
            }
            CustomerListCommandsChanged = raiseCustomerListCommands;
            if (routingVisibility)
            {
                RoutingVisibility = routingVisibility;
                // A fresh cancellation token is created for the routing load; the Task.WhenAll
                // result is not awaited.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                Task.WhenAll(new Task<List<Lookup>>[] {
                    GetInvoiceRoutingList(token)});
            }
            GetOfficeListAsync();
        }

        /// <summary>
        /// Design-time constructor: builds an empty request with IsGrouped set, attaches no
        /// handlers and loads nothing.
        /// </summary>
        public CustomerListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            _scheduleRequest = new SalesInvoiceScheduleCreateRequestViewModel();
            _scheduleRequest.IsGrouped = true;
        }

        /// <summary>
        /// Removes the already selected customers from the company list after the refresh is completed
        /// </summary>
        private void RaiseShowOnlyCustomersOnRefreshComplete()
        {
            // Runs after each CompanyList refresh and removes from the results, by CompanyId, any
            // company already in SelectedCompanyList, so a company does not show in both lists.
            // For example, selected C1 and results C1, C2 leave only C2.
            if (_scheduleRequest.SelectedCompanyList != null && _scheduleRequest.SelectedCompanyList.Any())
            {
                foreach (CompanyLookupWrapper item in _scheduleRequest.SelectedCompanyList)
                {
                    CompanyLookupWrapper existingCmp = _scheduleRequest.CompanyList.FirstOrDefault(x => x.CompanyId == item.CompanyId);
                    if (existingCmp != null)
                    {
                        _scheduleRequest.CompanyList.Remove(existingCmp);
                    }
                }
            }
        }

        private void OnSelectedCompanyTypeChanged()
        {
            // A null type, as set by Clear, leaves CanSelectManagementType, SelectedOffice and
            // VesselManagementType untouched.
            if (SelectedCompanyType != null)
            {
                if (SelectedCompanyType == CompanyTypeEnum.VesselOperator)
                {
                    CanSelectManagementType = true;
                }
                else
                {
                    CanSelectManagementType = false;
                    SelectedOffice = null;
                }
                // Any non-null choice clears the management type, so Search uses a null management
                // type until one is picked again.
                VesselManagementType = null;
            }
            RaisePropertyChanged();
        }

        /// <summary>
        /// This method fills in the MasterInvoiceDetail collection with available data
        /// </summary>
        private async Task FillMasterInvoiceDetail()
        {
            // Uses the current shared token; a cancelled call leaves result null and keeps the
            // earlier master-line fields.
            CancellationToken token = GetCurrentCancellationToken();
            SalesInvoiceHeaderDetail result = null;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceHeaderDetail(_scheduleRequest.ParentInvoiceId, token);
            }
            catch (OperationCanceledException) { }

            if (result != null)
            {
                _parentInvoiceSupplierId = result.InvoiceTemporaryHeader.SupplierCompanyId;
                _masterInvoiceDetail = result.InvoiceTemporaryDetail;
                // Notified here because DoesInvoiceHasAuxiliaries is computed from
                // _masterInvoiceDetail and has no backing field of its own.
                RaisePropertyChanged(() => DoesInvoiceHasAuxiliaries);
                _accountingCompanyId = result.InvoiceTemporaryHeader.SupplierAccountingCompanyId;
                _invoiceHeaderCurrency = result.InvoiceTemporaryHeader.CurrencyId;
            }
            // Runs whether or not data arrived. The aux collection takes the accounting company
            // and currency only when it is built, so dropping it makes the next CompleteAuxCode
            // use the values just loaded.
            CompleteAuxCodeCollectionCleanup();
        }

        /// <summary>
        /// Takes master lines that are already in memory instead of loading them from the service.
        /// For each wrapper with both Entity and AccountFlag, it copies the eleven account flags
        /// onto the entity, changing the caller's entities, so GetAuxCount sees them. Wrappers
        /// lacking either keep their entity flags.
        /// </summary>
        public void FillMasterInvoiceDataLocally(SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel> masterInvoiceDetails, string accountingCompanyId, string invoiceHeaderCurrency, string companyId)
        {
            masterInvoiceDetails.ToList().ForEach(x =>
            {
                if (x.Entity != null && x.AccountFlag != null)
                {
                    x.Entity.IsVessel = x.AccountFlag.Vessel;
                    x.Entity.IsDepartment = x.AccountFlag.Department;
                    x.Entity.IsEmployee = x.AccountFlag.Employee;
                    x.Entity.IsProject = x.AccountFlag.Project;
                    x.Entity.IsGroup = x.AccountFlag.Group;
                    x.Entity.IsExpense = x.AccountFlag.Expense;
                    x.Entity.IsAux7 = x.AccountFlag.Aux7;
                    x.Entity.IsAux8 = x.AccountFlag.Aux8;
                    x.Entity.IsAux9 = x.AccountFlag.Aux9;
                    x.Entity.IsAuxHfmc1 = x.AccountFlag.Hfmc1;
                    x.Entity.IsAuxHfmc3 = x.AccountFlag.Hfmc3;
                }
            });

            _parentInvoiceSupplierId = companyId;
            // Stores the entities, not the wrappers; null entities stay in the list, and
            // GetAuxCount counts 0 for them.
            _masterInvoiceDetail = masterInvoiceDetails.Select(x => x.Entity).ToList();
            _accountingCompanyId = accountingCompanyId;
            _invoiceHeaderCurrency = invoiceHeaderCurrency;
        }

        /// <summary>
        /// This method initialises all the collections that needs to be dynamically updated
        /// </summary>
        private void InitialiseAttributes()
        {
            // Seven weekday values and five week-of-month positions used for schedule intervals.
            _scheduleDay = new List<Intervals>() { Intervals.Monday, Intervals.Tuesday, Intervals.Wednesday, Intervals.Thursday, Intervals.Friday, Intervals.Saturday, Intervals.Sunday };
            _scheduleWeekCount = new List<Intervals>() { Intervals.First, Intervals.Second, Intervals.Third, Intervals.Fourth, Intervals.Last };

            // Adds one TableAttribute per Intervals member, with its description as the name and
            // its key value parsed as a long bit value. long.Parse throws if any key value is not
            // a whole number, which would fail the constructor.
            var enumArray = Enum.GetValues(typeof(Intervals));
            _attributes = new List<TableAttribute>();
            foreach (var value in enumArray)
            {
                _attributes.Add(new TableAttribute { AttributeName = ((Intervals)value).GetDescription(), BitValue = long.Parse(((Intervals)value).GetKeyValue()) });
            }
        }

        private void Search()
        {
            // Only VesselOperator and CrewAgent show the company id column.
            if (SelectedCompanyType == CompanyTypeEnum.VesselOperator || SelectedCompanyType == CompanyTypeEnum.CrewAgent)
            {
                IsShowCoyId = true;
            }
            else
            {
                IsShowCoyId = false;
            }
            // The old result list is cleaned up and replaced rather than re-queried, so the
            // handlers are attached again to the new instance.
            if (_scheduleRequest.CompanyList != null)
            {
                _scheduleRequest.CompanyList.Cleanup();
            }
            // The filters used are the current SearchText, company type, management type and
            // office. Refresh starts the query, and RaiseShowOnlyCustomersOnRefreshComplete trims
            // the results afterwards.
            _scheduleRequest.CompanyList = new CustomerCollectionViewModel(SearchText, _scheduleRequest.CompanyTypeList, SelectedCompanyType, VesselManagementType, SelectedOffice);
            _scheduleRequest.CompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            _scheduleRequest.CompanyList.OnRefreshComplete += RaiseShowOnlyCustomersOnRefreshComplete;
            _scheduleRequest.CompanyList.Refresh();
            _scheduleRequest.SelectedCompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            // Default routing is chosen again for the searched company type, from data already
            // loaded for CoyId.
            SetInvoiceRouting(SelectedCompanyType);
        }

        #region CompleteAuxCode Methods
        private bool CanCompleteAuxCode()
        {
            // Needs master lines from the parent invoice and at least one selected customer;
            // CompanyList must also exist, though CompleteAuxCode does not use it.
            return ScheduleRequest != null && ScheduleRequest.CompanyList != null && _masterInvoiceDetail != null && _masterInvoiceDetail.Any() && ScheduleRequest.SelectedCompanyList != null && ScheduleRequest.SelectedCompanyList.Any();
        }

        private void CompleteAuxCode()
        {
            // Prepares the collection first so the dialog opens with the current selection and
            // master lines.
            ScheduleInvoiceForEachCustomers();
            VMService.ModuleNavigationService.SalesInvoicing.CompleteAuxCodeDialog(NavigationContext, CompleteAuxCodeCollection);
        }

        public void ScheduleInvoiceForEachCustomers()
        {
            // Pairs each selected customer's CompanyId with its CompanyName; an empty or null
            // selected list gives an empty list.
            List<KeyValuePair<string, string>> companyList = new List<KeyValuePair<string, string>>();

            if (ScheduleRequest.SelectedCompanyList != null)
                ScheduleRequest.SelectedCompanyList.ToList().ForEach(x => companyList.Add(new KeyValuePair<string, string>(x.Entity.CompanyId, x.Entity.CompanyName)));

            if (CompleteAuxCodeCollection == null)
            {
                // Built once, with the accounting company and currency known at that moment; later
                // runs reuse it and only replace the company list and master lines before
                // refreshing.
                CompleteAuxCodeCollection = new CompleteAuxCodeCollectionViewModel(NavigationContext, _accountingCompanyId, _invoiceHeaderCurrency);
            }
            CompleteAuxCodeCollection.CompanyList = companyList;
            CompleteAuxCodeCollection.MasterLines = _masterInvoiceDetail;
            CompleteAuxCodeCollection.RefreshCustomerAux();
        }
        #endregion

        /// <summary>
        /// Method to raise the Commands defined inside the CustomerList tabS
        /// </summary>
        private void RaiseCustomerListCommands()
        {
            // A selected search result that equals the parent invoice's supplier blocks the
            // grouping decision: only an error is shown and IsGrouped keeps its value. Otherwise
            // IsGrouped follows the IsAPValid flags of the selected results: some true and some
            // not gives true, all true gives true, and none true gives false.
            if (ScheduleRequest != null && ScheduleRequest.CompanyList != null && ScheduleRequest.CompanyList.SelectedItems != null && ScheduleRequest.CompanyList.SelectedItems.Any(x => x.Entity != null && x.Entity.CompanyId == _parentInvoiceSupplierId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Customer and Supplier cannot be same.");
            }
            else
            {
                // Example: selections with IsAPValid true, null and false hit this mixed branch.
                // An empty selection skips it and hits the next branch, since All is true on an
                // empty list, so IsGrouped becomes true.
                if (ScheduleRequest != null && ScheduleRequest.CompanyList != null && ScheduleRequest.CompanyList.SelectedItems != null && ScheduleRequest.CompanyList.SelectedItems.Any(x => x.IsAPValid != null && x.IsAPValid == true) && ScheduleRequest.CompanyList.SelectedItems.Any(x => x.IsAPValid == null || x.IsAPValid == false))
                {
                    if (ScheduleRequest != null)
                    {
                        ScheduleRequest.IsGrouped = true;
                        CustomerListCommandsChanged(true);
                    }
                }
                else if (ScheduleRequest != null && ScheduleRequest.CompanyList != null && ScheduleRequest.CompanyList.SelectedItems != null && ScheduleRequest.CompanyList.SelectedItems.All(x => x.IsAPValid != null && x.IsAPValid == true))
                {
                    ScheduleRequest.IsGrouped = true;
                    CustomerListCommandsChanged(true);
                }
                else if (ScheduleRequest != null && ScheduleRequest.CompanyList != null && ScheduleRequest.CompanyList.SelectedItems != null && ScheduleRequest.CompanyList.SelectedItems.All(x => x.IsAPValid == null || x.IsAPValid == false))
                {
                    ScheduleRequest.IsGrouped = false;
                    CustomerListCommandsChanged(false);
                }
            }


            // Re-evaluated in every case, including after the supplier error, so the button states
            // follow the new selection.
            if (_completeAuxCodeCommand != null)
                _completeAuxCodeCommand.RaiseCanExecuteChanged();

            if (_addCommand != null)
                _addCommand.RaiseCanExecuteChanged();

            if (_removeCommand != null)
                _removeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Applies the same grouping rules as RaiseCustomerListCommands, but to the imported
        /// companies instead of the search-result selection, and with no supplier check; a null
        /// list leaves IsGrouped as it is. Example: imported companies with IsAPValid true and
        /// false give IsGrouped true, and all null give false.
        /// </summary>
        private void RaiseCustomerListCommandsImportCustomer(SpecialisedObservableCollection<CompanyLookupWrapper> companyList)
        {
            if (companyList != null && companyList.Any(x => x.IsAPValid != null && x.IsAPValid == true) && companyList.Any(x => x.IsAPValid == null || x.IsAPValid == false))
            {
                if (ScheduleRequest != null)
                {
                    ScheduleRequest.IsGrouped = true;
                    CustomerListCommandsChanged(true);
                }
            }
            else if (companyList != null && companyList.All(x => x.IsAPValid != null && x.IsAPValid == true))
            {
                ScheduleRequest.IsGrouped = true;
                CustomerListCommandsChanged(true);
            }
            else if (companyList != null && companyList.All(x => x.IsAPValid == null || x.IsAPValid == false))
            {
                ScheduleRequest.IsGrouped = false;
                CustomerListCommandsChanged(false);
            }

            if (_completeAuxCodeCommand != null)
                _completeAuxCodeCommand.RaiseCanExecuteChanged();

            if (_addCommand != null)
                _addCommand.RaiseCanExecuteChanged();

            if (_removeCommand != null)
                _removeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// This method returns the auxiliaries count
        /// </summary>
        public int GetAuxCount(InvoiceDetailTemporaryMain invoiceDetail)
        {
            // Counts how many of the eleven dimension flags are true, with null counting as not
            // set. Example: IsVessel and IsDepartment true, IsEmployee false and the rest null
            // gives 2. The range is 0 to 11, and a null line gives 0.
            int count = 0;
            if (invoiceDetail != null)
            {
                if (invoiceDetail.IsAux7 != null && invoiceDetail.IsAux7 != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsAux8 != null && invoiceDetail.IsAux8 != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsAux9 != null && invoiceDetail.IsAux9 != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsAuxHfmc1 != null && invoiceDetail.IsAuxHfmc1 != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsAuxHfmc3 != null && invoiceDetail.IsAuxHfmc3 != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsDepartment != null && invoiceDetail.IsDepartment != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsEmployee != null && invoiceDetail.IsEmployee != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsExpense != null && invoiceDetail.IsExpense != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsGroup != null && invoiceDetail.IsGroup != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsProject != null && invoiceDetail.IsProject != false)
                {
                    count += 1;
                }
                if (invoiceDetail.IsVessel != null && invoiceDetail.IsVessel != false)
                {
                    count += 1;
                }
            }

            return count;
        }
        #endregion Public Methods

        #region Transferring from iOwner and vice versa
        private void Add()
        {
            // Moves the chosen search results into the selected list and out of the results;
            // CanAdd ensures CompanyList exists and has a selection. The grouping decision and
            // command states are then refreshed for the new lists.
            if (ScheduleRequest.SelectedCompanyList != null)
            {
                ScheduleRequest.SelectedCompanyList.AddRange(ScheduleRequest.CompanyList.SelectedItems);
                ScheduleRequest.CompanyList.RemoveRange(ScheduleRequest.CompanyList.SelectedItems);
            }
            RaiseCustomerListCommands();
        }

        private bool CanAdd()
        {
            // Enabled only when at least one search result is selected.
            return ScheduleRequest != null && ScheduleRequest.CompanyList != null && ScheduleRequest.CompanyList.SelectedItemCount > 0;
        }

        private void Remove()
        {
            // Reverse of Add: the chosen selected customers go back into the search results.
            if (ScheduleRequest.SelectedCompanyList != null)
            {
                ScheduleRequest.CompanyList.AddRange(ScheduleRequest.SelectedCompanyList.SelectedItems);
                ScheduleRequest.SelectedCompanyList.RemoveRange(ScheduleRequest.SelectedCompanyList.SelectedItems);
            }
            RaiseCustomerListCommands();
        }

        private bool CanRemove()
        {
            return ScheduleRequest != null && ScheduleRequest.SelectedCompanyList != null && ScheduleRequest.SelectedCompanyList.SelectedItemCount > 0;
        }

        private bool CanClear()
        {
            // Any set filter enables Clear. An empty SearchText counts as set because only null is
            // tested, so "" with no type still gives true.
            return (SelectedCompanyType != null || VesselManagementType != null || SearchText != null);
        }
        private void Clear()
        {
            // Setting the type to null skips the management-type logic in
            // OnSelectedCompanyTypeChanged, so CanSelectManagementType is set back to true here.
            SelectedCompanyType = null;
            SearchText = null;
            VesselManagementType = null;
            CanSelectManagementType = true;
            IsShowCoyId = true;
            if (_scheduleRequest.CompanyList != null)
            {
                _scheduleRequest.CompanyList.Cleanup();
            }
            // Rebuilds the results with every filter empty and no office; the SelectedOffice
            // property itself keeps its value.
            _scheduleRequest.CompanyList = new CustomerCollectionViewModel(SearchText, _scheduleRequest.CompanyTypeList, SelectedCompanyType, VesselManagementType, null);
            _scheduleRequest.CompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            _scheduleRequest.CompanyList.OnRefreshComplete += RaiseShowOnlyCustomersOnRefreshComplete;
            _scheduleRequest.CompanyList.Refresh();
            _scheduleRequest.SelectedCompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
        }
        #endregion

        #region InvoiceRouting
        private async Task<List<Lookup>> GetInvoiceRoutingList(CancellationToken token)
        {
            // Busy markers are paired through finally, so the busy state clears even when the
            // request is cancelled or fails. A cancellation keeps the previous InvoiceRouting.
            AddIsBusy();
            try
            {
                InvoiceRouting = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsValidForEntity = true }, false, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (InvoiceRouting != null && InvoiceRouting.Any())
            {
                // Reassigned after sorting by Description so the change notice fires for the
                // sorted list.
                InvoiceRouting = InvoiceRouting.OrderBy(x => x.Description).ToList();
            }
            return InvoiceRouting;
        }

        private void SetInvoiceRouting(CompanyTypeEnum? companyType)
        {
            // Starts from null, then takes the last default whose CustomerType equals the type's
            // key value, because later matches overwrite earlier ones. Example: defaults for types
            // A and B with type B selected give B's DefaultRouting.
            DepartmentId = null;
            if (_defInvRoutingForEntity != null && _defInvRoutingForEntity.Any() && companyType != null)
            {
                foreach (EntSalesInvRoutingDetails defRouting in _defInvRoutingForEntity)
                {
                    if (defRouting.CustomerType == companyType.Value.GetKeyValue())
                    {
                        DepartmentId = defRouting.DefaultRouting;
                    }
                }
            }
            // When no default matches, the template's DepId is the fallback, even when defaults
            // exist for other types.
            if (_templateApinhOrigin != null && DepartmentId == null)
            {
                DepartmentId = _templateApinhOrigin.DepId;
            }
            else if (_defInvRoutingForEntity == null && _templateApinhOrigin == null)
            {
                // Keeps DepartmentId null when neither source has been loaded.
                DepartmentId = null;
            }
        }

        /// <summary>
        /// Stores the result in _defInvRoutingForEntity for SetInvoiceRouting instead of returning
        /// it; a cancellation keeps the previous list.
        /// </summary>
        public async Task GetDefaultInvoiceRoutingForEntity(string coyId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _defInvRoutingForEntity = await VMService.DataService.SSFinanceAPI.GetEntSalesInvRoutingByCoyId(coyId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Also stores the template in _templateApinhOrigin; after a cancellation the previous
        /// template is returned.
        /// </summary>
        public async Task<InvoiceAccCompanyApinhOriginMain> GetTemplateApinhOrigin(string coyId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _templateApinhOrigin = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAPOriginByCoy(coyId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            return _templateApinhOrigin;
        }

        /// <summary>
        /// A new token is created for each CoyId change. Both lookups run in parallel, and routing
        /// is chosen only after both complete.
        /// </summary>
        private async Task SetDefaultRouting()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(new Task[]{
                GetDefaultInvoiceRoutingForEntity(CoyId, token),
                GetTemplateApinhOrigin(CoyId, token)});
            SetInvoiceRouting(SelectedCompanyType);
        }
        #endregion

        #region Office

        private async Task GetOfficeListAsync()
        {
            // A new empty list is assigned first, then filled in place after the request returns;
            // a cancellation leaves it empty.
            OfficeList = new List<LookupViewModel>();
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { (CompanyTypeEnum)12, (CompanyTypeEnum)14 }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                OfficeList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        #endregion

        #region ImportCustomer

        private bool CanImportCustomer()
        {
            // Enabled whenever a navigation context exists, whatever the selection.
            return NavigationContext != null;
        }

        private void ImportCustomer()
        {
            // Starts the import without awaiting it; ImportCustomerData shows its own errors as
            // alerts.
            Task task = ImportCustomerData();
        }

        private async Task ImportCustomerData()
        {
            // Path chosen in an open-file dialog. It is read inside the try, so file errors end in
            // the catch below.
            string file = SharedFunctions.ValidateOpenFileDialog();
            AddIsBusy();
            List<CompanyLookupWrapper> importCustomerMasterInvoices = new List<CompanyLookupWrapper>();
            List<CompanyDetailsResponse> cmpResponse = null;
            List<AccountingCompanyDetails> accCompanyResponse = null;
            try
            {
                byte[] reader = File.ReadAllBytes(file);
                // Nothing is imported until the accounting company is known;
                // FillMasterInvoiceDetail or FillMasterInvoiceDataLocally sets it.
                if (_accountingCompanyId != null)
                {
                    DataTable data = new DataTable();
                    string error = "";
                    Workbook workbook = new Workbook();
                    using (Stream stream = File.OpenRead(file))
                    {
                        var provider = new XlsxFormatProvider();
                        workbook = provider.Import(stream);
                    }
                    // Only the first worksheet is read. An empty sheet or unreadable cells come
                    // back as error text, not as an exception.
                    data = ConvertExcelToDataTable(workbook.Worksheets[0], out error);

                    // The import goes on only with no error and at least one column and one data
                    // row.
                    if (data != null && String.IsNullOrWhiteSpace(error))
                    {
                        if (data.Columns != null && data.Columns.Count > 0 && data.Rows.Count > 0)
                        {
                            List<string> inputFileColumnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                            bool validColumnNames = false;

                            // Every header must be exactly "Supplier Customer Id". The first
                            // header that differs shows an error and stops the import, so the file
                            // is expected to hold that one column.
                            foreach (string name in inputFileColumnNames)
                            {
                                validColumnNames = "Supplier Customer Id" == name;
                                if (!validColumnNames)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error");
                                    RemoveIsBusy();
                                    return;
                                }
                            }
                            List<string> cmpIds = new List<string>();
                            foreach (DataRow dr in data.Rows)
                            {
                                // Rows where every cell is blank are skipped, and repeated ids are
                                // kept once, in first-seen order. Example: rows C1, blank, C2, C1
                                // give ids C1, C2.
                                if (dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                                {
                                    string nameValue = string.Empty;
                                    nameValue = dr["Supplier Customer Id"].ToString();
                                    if (!cmpIds.Contains(nameValue))
                                        cmpIds.Add(nameValue);
                                }
                            }

                            if (cmpIds != null && cmpIds.Any())
                            {
                                //Remove Existing Customers
                                SpecialisedObservableCollection<CompanyLookupWrapper> existingCompany = new SpecialisedObservableCollection<CompanyLookupWrapper>();
                                List<string> removedCompanies = new List<string>();
                                // Ids already in the search results reuse those wrappers, with
                                // their IsAPValid values, instead of a service lookup.
                                foreach (string cmpId in cmpIds)
                                {
                                    CompanyLookupWrapper company = ScheduleRequest.CompanyList.Where(x => x.CompanyId == cmpId).FirstOrDefault();
                                    if (company != null)
                                    {
                                        existingCompany.Add(company);
                                        removedCompanies.Add(cmpId);
                                    }
                                }

                                //Add new Customers                                    
                                List<string> result = cmpIds.Where(item => !removedCompanies.Contains(item))?.ToList();
                                if (result != null && result.Any())
                                {
                                    AddIsBusy();
                                    try
                                    {
                                        cmpResponse = await VMService.DataService.CompanyAPI.GetCompanyDetails(new CompanyDetailsRequest() { CompanyIDs = result }, GetCurrentCancellationToken());
                                        if (cmpResponse != null && cmpResponse.Any())
                                        {
                                            accCompanyResponse = await VMService.DataService.AccountServiceOMNI.GetAccCompanyDetails(cmpResponse.Select(x => x.CoyId).ToList(), GetCurrentCancellationToken());
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Within this lookup only the exception with this HResult
                                        // gets an alert. Any other failure is passed over without
                                        // a message, and the import continues with whatever
                                        // responses were already set.
                                        if (ex != null && ex.HResult == -2147024864)
                                        {
                                            VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                                        }
                                    }
                                    finally { RemoveIsBusy(); }
                                    if (cmpResponse != null && cmpResponse.Any())
                                    {
                                        foreach (CompanyDetailsResponse item in cmpResponse)
                                        {
                                            // Wraps each fetched company with its name, id and
                                            // accounting company id so it matches the
                                            // search-result entries.
                                            CompanyLookupWrapper companyResponse = new CompanyLookupWrapper(NavigationContext, new CompanySearchResponse
                                            {
                                                CompanyName = item.Name,
                                                CompanyId = item.CmpId,
                                                AccountingCompanyId = item.CoyId
                                            });
                                            importCustomerMasterInvoices.Add(companyResponse);
                                        }
                                    }

                                    if (accCompanyResponse != null && accCompanyResponse.Any())
                                    {
                                        // IsAPValid is copied from the accounting details with the
                                        // same CoyId; wrappers with no match keep their default.
                                        foreach (CompanyLookupWrapper invoice in importCustomerMasterInvoices)
                                        {
                                            var accCompanyDetail = accCompanyResponse.Where(ac => ac.CoyId == invoice.Entity.AccountingCompanyId).FirstOrDefault();
                                            if (accCompanyDetail != null)
                                            {
                                                invoice.IsAPValid = accCompanyDetail.CoyEntityAPValid;
                                            }
                                        }
                                    }
                                }
                                if (importCustomerMasterInvoices != null && importCustomerMasterInvoices.Any())
                                {
                                    // Fetched companies join the reused ones; Distinct relies on
                                    // the wrapper's own equality.
                                    existingCompany.AddRange(importCustomerMasterInvoices.Distinct());
                                }

                                if (existingCompany != null && existingCompany.Any())
                                {
                                    //Remove if parent and import customer are same
                                    if (existingCompany.Any(x => x.Entity.CompanyId == _parentInvoiceSupplierId))
                                    {
                                        List<CompanyLookupWrapper> parentCmp = existingCompany.Where(x => x.Entity.CompanyId == _parentInvoiceSupplierId).ToList();
                                        existingCompany.RemoveRange(parentCmp);
                                        VMService.DialogService.AlertOnUI(MessageType.Error, "Customer and Supplier cannot be same.");
                                    }

                                    //Remove Duplicate Customers
                                    List<string> alreadySelectedCmpIds = ScheduleRequest.SelectedCompanyList.Select(x => x.Entity.CompanyId).Distinct().ToList();
                                    List<CompanyLookupWrapper> newCompanies = existingCompany.Where(x => !alreadySelectedCmpIds.Contains(x.Entity.CompanyId)).ToList();
                                    List<CompanyLookupWrapper> duplicateCompanies = existingCompany.Where(x => alreadySelectedCmpIds.Contains(x.Entity.CompanyId)).ToList();
                                    if (duplicateCompanies.Any())
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Error, "Some customers are already selected.");
                                    }
                                    if (newCompanies.Any())
                                    {
                                        ScheduleRequest.SelectedCompanyList.AddRange(newCompanies);
                                        ScheduleRequest.CompanyList.RemoveRange(newCompanies);
                                    }
                                    // The grouping decision uses all imported companies, including
                                    // those skipped as already selected.
                                    RaiseCustomerListCommandsImportCustomer(existingCompany);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This HResult value picks the file-in-use message; any other error shows its own
                // message. The return still runs the finally block.
                if (ex != null && ex.HResult == -2147024864)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Can not import file, \r\nbecause it is being used by another process.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads row 0 as column names from raw cell values, and each later row as the cells'
        /// formatted text, over the used cell range. Errors are not thrown: errorsInImport is null
        /// on success and holds a message otherwise, and a DataTable, possibly partly filled, is
        /// always returned.
        /// </summary>
        private DataTable ConvertExcelToDataTable(Worksheet worksheet, out string errorsInImport)
        {
            DataTable dataTable = new DataTable();

            string excelFileLockedByAnotherUser = "Can not import file \r\nbecause it is being used by another process.";
            string invalidExcelFormat = "Import failed";

            errorsInImport = null;
            try
            {
                if (worksheet != null && worksheet.Rows != null && worksheet.Rows.Count > 0)
                {
                    for (int col = 0; col < worksheet.UsedCellRange.ColumnCount; col++)
                    {
                        CellSelection currentCell = worksheet.Cells[0, col];
                        // Duplicate header texts make Columns.Add throw, which lands in the catch
                        // as an import failure.
                        string cellInfo = currentCell.GetValue().Value.RawValue.ToString();
                        dataTable.Columns.Add(cellInfo);
                    }

                    for (int row = 1; row < worksheet.UsedCellRange.RowCount; row++)
                    {
                        object[] items = new object[worksheet.UsedCellRange.ColumnCount];
                        for (int col = 0; col < worksheet.UsedCellRange.ColumnCount; col++)
                        {
                            CellSelection currentCell = worksheet.Cells[row, col];
                            ICellValue cellValue = currentCell.GetValue().Value;
                            CellValueFormat currentFormat = currentCell.GetFormat().Value;
                            // Uses the formatted text, so values read as the sheet displays them,
                            // for example an id typed as a number keeps its displayed form.
                            CellValueFormatResult cellValueFormatResult = currentFormat.GetFormatResult(cellValue);

                            string cellInfos = cellValueFormatResult.InfosText;


                            items[col] = cellInfos;
                        }
                        dataTable.Rows.Add(items);
                    }
                }
                else
                {
                    errorsInImport = "Can not read file";
                    // The catch below replaces this text, so callers get one of its two messages.
                    throw new System.IO.FileNotFoundException(errorsInImport);
                }
            }
            catch (Exception ex)
            {
                // The same HResult check as in the import picks the file-in-use text; anything
                // else gives "Import failed".
                if (ex != null && ex.HResult == -2147024864)
                {
                    errorsInImport = excelFileLockedByAnotherUser;
                }
                else
                {
                    errorsInImport = invalidExcelFormat;
                }
            }
            return dataTable;
        }


        /// <summary>
        /// Writes an xlsx listing failed customers and opens it once downloaded. The error table
        /// copies the columns of data, which must include "Supplier Customer Id", and adds an empty
        /// Error column. It then adds one row per wrapper in validationErrors, holding that
        /// wrapper's AccountingCompanyId. When an accounting company is known, validationErrors
        /// must be a List of CompanyLookupWrapper. Callers cannot await this async void method;
        /// export errors are logged, not rethrown.
        /// </summary>
        public async void ConvertDataToExcelAndDownLoad(object validationErrors, DataTable data)
        {
            DataTable errorTable = new DataTable();
            errorTable = data.Copy();
            errorTable.Clear();
            errorTable.Columns.Add("Error", typeof(string));

            if (_accountingCompanyId != null)
            {
                foreach (CompanyLookupWrapper row in validationErrors as List<CompanyLookupWrapper>)
                {
                    DataRow newOrder = errorTable.NewRow();
                    newOrder["Supplier Customer Id"] = row.Entity.AccountingCompanyId;

                    errorTable.Rows.Add(newOrder);
                }
            }
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Workbook workbookOutput = new Workbook();
                    Worksheet worksheet = workbookOutput.Worksheets.Add();
                    // History is turned off so the sheet edits below are not recorded for undo.
                    workbookOutput.History.IsEnabled = false;

                    List<string> columnList = new List<string>()
                    {
                        "Supplier Customer Id"
                    };

                    // The header row is 32 points, about 42.67 pixels after PointToPixelConverter.
                    worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));
                    CellStyle cellStyle = workbookOutput.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                    cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);

                    // Formats only the named columns; the Error column gets its own width of 200
                    // below.
                    SetFormatForColumn(worksheet, columnList.Count());

                    for (int i = 0; i < columnList.Count; i++)
                    {
                        worksheet.Cells[0, i].SetValue(columnList[i]);
                        worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
                    }
                    // The Error header sits right after the named columns, at index
                    // columnList.Count, here 1.
                    worksheet.Cells[0, columnList.Count].SetValue("Error");
                    worksheet.Cells[0, columnList.Count].SetStyleName("GridHeaderRowStyle");
                    worksheet.Columns[columnList.Count].SetWidth(new Telerik.Windows.Documents.Spreadsheet.Model.ColumnWidth(200, true));

                    // Data starts at row 1 under the header. Cells follow the error table's column
                    // order, so the header labels match only while that order is Supplier Customer
                    // Id, then Error.
                    for (int i = 0; i < errorTable.Rows.Count; i++)
                    {
                        for (int j = 0; j < errorTable.Columns.Count; j++)
                        {
                            worksheet.Cells[i + 1, j].SetValue(errorTable.Rows[i].ItemArray[j].ToString());
                        }
                    }

                    formatProvider.Export(workbookOutput, stream);
                    // Rewinds the stream so the download reads the workbook from its start.
                    stream.Seek(0, SeekOrigin.Begin);

                    ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
                    response.ByteStream = stream;
                    string[] strExtensions = formatProvider.SupportedExtensions;

                    // The file name gets the provider's first supported extension.
                    response.Identifier = "Import File Template With Errors" + strExtensions.First();
                    var path = await VMService.DataService.DocumentService.ProcessDocumentDownload(
                                                                     response,
                                                                     new ProgressIndicator(),
                                                                     new CustomQueueRequest
                                                                     {
                                                                         HideDownloadedDocumentOnUI = false
                                                                     });
                    RemoveIsBusy();
                    RestoreCulture();
                    // A non-empty path means the download succeeded; the file is then opened with
                    // its default program.
                    if (!string.IsNullOrEmpty(path))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully");
                        Process.Start(path);
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Restores at most once: the saved culture is cleared after use, and nothing happens when
        /// none was saved.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Example: 8 points becomes a font size of 10.67 pixels, and 60 points a width of 80
        /// pixels. Columns are also wrapped, locked and set to Arial.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columnCount)
        {
            ThemableFontFamily defaultFont = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columnCount; i++)
            {
                worksheet.Columns[i].SetFontFamily(defaultFont);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetIsLocked(true);
                worksheet.Columns[i].SetWidth(new Telerik.Windows.Documents.Spreadsheet.Model.ColumnWidth(PointToPixelConverter(60), false));
            }
        }

        /// <summary>
        /// Converts points to pixels at 0.75 points per pixel, so 32 gives about 42.67.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// Releases the lists, the shared ScheduleRequest, the office data and the aux collection,
        /// and calls the base cleanup last; most fields are null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_attributes != null)
            {
                _attributes.Clear();
                _attributes = null;
            }
            if (_scheduleRequest != null)
            {
                // Cleans up the request passed in by the creator, so the creator must not reuse it
                // after this object is cleaned up.
                _scheduleRequest.Cleanup();
                _scheduleRequest = null;
            }

            if (_scheduleDay != null)
            {
                _scheduleDay.Clear();
                _scheduleDay = null;
            }

            if (_scheduleWeekCount != null)
            {
                _scheduleWeekCount.Clear();
                _scheduleWeekCount = null;
            }

            if (_masterInvoiceDetail != null)
            {
                _masterInvoiceDetail.Clear();
                _masterInvoiceDetail = null;
            }

            _completeAuxCodeCommand = null;
            _searchCommand = null;
            // The callback is dropped so this object no longer calls back into its creator.
            CustomerListCommandsChanged = null;
            if (_selectedCompanyType != null)
                _selectedCompanyType = null;

            if (_vesselManagementType != null)
                _vesselManagementType = null;

            if (_invoiceRouting != null)
            {
                _invoiceRouting.Clear();
                _invoiceRouting = null;
            }

            if (_defInvRoutingForEntity != null)
            {
                _defInvRoutingForEntity.Clear();
                _defInvRoutingForEntity = null;
            }
            if (_templateApinhOrigin != null)
            {
                _templateApinhOrigin = null;
            }
            if (OfficeList != null)
            {
                OfficeList.Clear();
                OfficeList = null;
            }
            if (SelectedOffice != null)
            {
                SelectedOffice.Cleanup();
                SelectedOffice = null;
            }
            CompleteAuxCodeCollectionCleanup();
            // Commands
            _addCommand = null;
            _removeCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// This method calls the Cleanup method inside the CompleteAuxCodeCollection
        /// </summary>
        private void CompleteAuxCodeCollectionCleanup()
        {
            // Dropping the collection makes ScheduleInvoiceForEachCustomers build a new one with
            // the accounting company and currency current at that time.
            if (CompleteAuxCodeCollection != null)
            {
                CompleteAuxCodeCollection.Cleanup();
                CompleteAuxCodeCollection = null;
            }
        }
        #endregion
    }
}
