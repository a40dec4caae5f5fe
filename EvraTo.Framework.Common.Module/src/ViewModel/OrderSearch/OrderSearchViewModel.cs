/*
 * Runs a purchase order search screen. The user fills a search request view model directly or
 * through the vessel, company, port and project lookups, and each lookup's selection callback
 * copies an identifier into that request and re-evaluates the commands. Search checks the filters,
 * builds a fresh request from either the basic fields only or, when advanced filtering is on, from
 * every field, and hands it to a new preview list that it refreshes. Picking a stage narrows the
 * status list through a stage-to-status map read from enum attributes. Initialise must run before
 * any search or stage selection because it creates the request and the lookups; RefreshAsync loads
 * countries and the project lookup, and Cleanup detaches and releases everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.OrderSearch
{
    /// <summary>
    /// The order search view model.
    /// </summary>
    public partial class OrderSearchViewModel : BaseNavigationViewModel
    {
        #region  fields

        /// <summary>
        /// The _project lookup control.
        /// </summary>
        private ProjectLookupControlViewModel _projectLookupControl;

        /// <summary>
        /// The status applicable for particular order stages.
        /// </summary>
        private readonly Dictionary<PurchaseOrderStage, List<PurchaseOrderStatus>> _stageStatuses;

        /// <summary>
        /// _order Searchs filter request
        /// </summary>
        private PurchaseOrderSearchRequestViewModel _orderSearchRequest;

        /// <summary>
        /// choses vessel lookup componet.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;

        /// <summary>
        /// Port look up control
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;

        /// <summary>
        /// The country list lookup.
        /// </summary>
        private List<Lookup> _countryList;

        /// <summary>
        /// selected vessel details
        /// </summary>
        private ManagementVesselDetail _selectedVessel;

        /// <summary>
        /// To hold the list of order types list
        /// </summary>
        private List<PurchaseOrderType> _orderTypeList;

        /// <summary>
        /// choses company lookup componet.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookupControl;

        /// <summary>
        /// order stage list
        /// </summary>
        private List<PurchaseOrderStage> _orderStageList;

        /// <summary>
        /// selected order stage
        /// </summary>
        private object _selectedOrderStage;

        /// <summary>
        /// order status list
        /// </summary>
        private List<PurchaseOrderStatus> _orderStatusList;

        /// <summary>
        /// selected order status 
        /// </summary>
        private object _selectedOrderStatus;

        /// <summary>
        /// list of orders
        /// </summary>
        private OrderSearchPreviewViewModel _orderList;

        /// <summary>
        /// Flag to indicate if advanced filter is applied 
        /// </summary>
        private bool _isAdvancedFilterApplied;

        /// <summary>
        /// search command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// clear command
        /// </summary>
        private RelayCommand _clearCommand;

        /// <summary>
        /// show advance command
        /// </summary>
        private RelayCommand _showHideAdvanceCommand;

        /// <summary>
        /// navigate order command
        /// </summary>
        private RelayCommand<BaseScrollItem<PurchaseOrderSearchResponseViewModel>> _navigateOrderCommand;

        /// <summary>
        /// Flag to indicate if the advanced section is shown
        /// </summary>
        private bool _isShowAdvance = false;

        /// <summary>
        /// Label shown on the advanced filter button
        /// </summary>
        private string _showHideLabel = "Show Advanced";

        /// <summary>
        /// export excel command.
        /// </summary>
        private RelayCommand<VGridView> _exportExcelCommand;

        /// <summary>
        /// clear filter command.
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderSearchViewModel"/> class.
        /// </summary>
        public OrderSearchViewModel()
            : base("Order Search", "Order Search", new ResourceIcon("SearchGeometry"))
        {
            // The stage-to-status map is built before anything else because GetAllApplicableStatus
            // and SetStatus index it by stage; being readonly, it can only be assigned in the
            // constructor.
            this._stageStatuses = this.InitialiseStageFilters();
            // Starts in basic mode, where CanSearch and Search consider only the company id, order
            // number and vessel until the flag is set.
            this._isAdvancedFilterApplied = false;
            // Only in design mode does the constructor build the lookups, lists, request and
            // result list itself with fixed values; at run time Initialise creates them instead.
            if (this.IsInDesignMode)
            {
                this._stageStatuses = this.InitialiseStageFilters();
                this.VesselLookupControl = new VesselLookupControlViewModel(this.NavigationContext, this.VesselLookupControl_SelectedItemChanged);
                // Restricts the company lookup to external, supplier and yard companies, with
                // currency shown and credit hidden, the same parameters Initialise passes.
                var companyParameters = new CompanyLookupParameters { CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.External, CompanyTypeEnum.Supplier, CompanyTypeEnum.Yard }, ShowCurrency = true, ShowCredit = false };
                this.CompanyLookupControl = new CompanyLookupControlViewModel(this.NavigationContext, companyParameters, this.CompanyLookupOnSelectedItemChanged);

                this.OrderTypeList = new List<PurchaseOrderType>();
                // Every order type is listed in enum declaration order here, whereas Initialise
                // sorts the types by their description text.
                foreach (PurchaseOrderType orderType in Enum.GetValues(typeof(PurchaseOrderType)))
                {
                    this.OrderTypeList.Add(orderType);
                }

                this.OrderStageList = new List<PurchaseOrderStage>();
                foreach (PurchaseOrderStage stage in Enum.GetValues(typeof(PurchaseOrderStage)))
                {
                    this.OrderStageList.Add(stage);
                }

                // Relies on the map built above holding an entry for every stage, because
                // GetAllApplicableStatus indexes it with each enum value and a missing key would
                // throw.
                this.GetAllApplicableStatus();
                this.OrderStatusList = new List<PurchaseOrderStatus>() { PurchaseOrderStatus.Received };
                this.OrderSearchRequest = new PurchaseOrderSearchRequestViewModel(new PurchaseOrderSearchRequest { CoyId = "3487", OrderNumber = "90032", OrderTitle = "Order Title", FromOrderDate = DateTime.Parse("04-08-2015"), ToOrderDate = DateTime.Parse("04-08-2016"), OrderType = default(PurchaseOrderType) }, this.NavigationContext);

                this.OrderList = new OrderSearchPreviewViewModel();
                // SupplierId is taken from the company lookup only when it has a selected entity;
                // otherwise it is null.
                this.OrderList.Input = new PurchaseOrderSearchRequest
                {
                    AccountCodeId = "5490100",
                    CoyId = "2636",
                    FromOrderDate = DateTime.Parse("04-08-2015"),
                    OrderNumber = this.OrderSearchRequest.OrderNumber,
                    OrderStatuses = new List<PurchaseOrderStatus>() { PurchaseOrderStatus.Received },
                    OrderTitle = "Test",
                    OrderType = default(PurchaseOrderType),
                    SupplierId = this.CompanyLookupControl != null && this.CompanyLookupControl.SelectedItem != null && this.CompanyLookupControl.SelectedItem.Entity != null ? this.CompanyLookupControl.SelectedItem.Entity.CompanyId : null,
                    ToOrderDate = DateTime.Parse("04-08-2016"),
                    VesselId = "GLAS00003224"
                };
                this.OrderList.Refresh();

                this.CompanyLookupControl.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = "123", CompanyName = "CompanyABC" });
                this.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "GLAS001", VesselName = "Lady Astrid", AccountingCompanyId = "2363" }));
                // Assigning the stage runs the SelectedOrderStage setter, which writes the stage
                // into the request, nulls the status and narrows OrderStatusList to that stage's
                // statuses, so the status picked on the next line comes from the narrowed list.
                this.SelectedOrderStage = PurchaseOrderStage.Rejected;
                this.SelectedOrderStatus = this.OrderStatusList.FirstOrDefault();
                this.ShowHideLabel = "Show Advance";
                this.IsShowAdvance = true;
            }
        }
        #endregion

        #region public property

        /// <summary>
        /// Gets or sets the ProjectLookupControl
        /// </summary>
        public ProjectLookupControlViewModel ProjectLookupControl
        {
            get
            {
                return this._projectLookupControl;
            }
            set
            {
                // Set raises PropertyChanged and returns true only when the new value differs from
                // the stored one; every property below uses the same pattern.
                this.Set(() => this.ProjectLookupControl, ref this._projectLookupControl, value);
            }
        }

        /// <summary>
        /// class  property to get and set order Filters.
        /// </summary>
        public PurchaseOrderSearchRequestViewModel OrderSearchRequest
        {
            get
            {
                return this._orderSearchRequest;
            }
            set
            {
                this.Set(() => this.OrderSearchRequest, ref this._orderSearchRequest, value);
            }
        }

        /// <summary>
        /// Gets choses vessel lookup componet.
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return this._vesselLookupControl;
            }

            set
            {
                this.Set(() => this.VesselLookupControl, ref this._vesselLookupControl, value);
            }
        }

        /// <summary>
        /// Gets or sets the PortLookupControl.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return this._portLookupControl;
            }

            set
            {
                this.Set(() => this.PortLookupControl, ref this._portLookupControl, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the CountryList
        /// </summary>
        public List<Lookup> CountryList
        {
            get
            {
                return this._countryList;
            }

            set
            {
                this.Set(() => this.CountryList, ref this._countryList, value);
            }
        }

        /// <summary>
        /// Gets or sets selected vessel
        /// </summary>
        public ManagementVesselDetail SelectedVessel
        {
            get
            {
                return this._selectedVessel;
            }
            set
            {
                this.Set(() => this.SelectedVessel, ref this._selectedVessel, value);
            }
        }

        /// <summary>
        /// Gets or sets the list of order types
        /// </summary>
        public List<PurchaseOrderType> OrderTypeList
        {
            get
            {
                return this._orderTypeList;
            }

            set
            {
                this.Set(() => this.OrderTypeList, ref this._orderTypeList, value);
            }
        }

        /// <summary>
        /// Gets the ChoseCompanyLookupComponet.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookupControl
        {
            get
            {
                return this._companyLookupControl;
            }

            set
            {
                this.Set(() => this.CompanyLookupControl, ref this._companyLookupControl, value);
            }
        }

        /// <summary>
        /// Gets or sets the order stage list
        /// </summary>
        public List<PurchaseOrderStage> OrderStageList
        {
            get
            {
                return this._orderStageList;
            }

            set
            {
                this.Set(() => this.OrderStageList, ref this._orderStageList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected order stage
        /// </summary>
        public object SelectedOrderStage
        {
            get
            {
                return this._selectedOrderStage;
            }

            set
            {
                // The side effects run only when Set reports a real change, so assigning the same
                // stage again leaves the chosen status untouched.
                if (this.Set(() => this.SelectedOrderStage, ref this._selectedOrderStage, value))
                {
                    // The boxed value is cast straight to a nullable stage, so a null selection
                    // clears the stage in the request; OrderSearchRequest must already exist,
                    // which Initialise guarantees.
                    this.OrderSearchRequest.OrderStage = (PurchaseOrderStage?)SelectedOrderStage;
                    // A previously chosen status may not belong to the new stage, so it is dropped
                    // before the status list is rebuilt.
                    this.SelectedOrderStatus = null;
                    // Rebuilds OrderStatusList for the new stage, or for all stages when the stage
                    // was set to null.
                    this.SetStatus();
                    // The stage counts towards CanSearch in advanced mode, so the search command's
                    // availability must be re-evaluated.
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the order status list
        /// </summary>
        public List<PurchaseOrderStatus> OrderStatusList
        {
            get
            {
                return this._orderStatusList;
            }

            set
            {
                this.Set(() => this.OrderStatusList, ref this._orderStatusList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected order status
        /// </summary>
        public object SelectedOrderStatus
        {
            get
            {
                return this._selectedOrderStatus;
            }

            set
            {
                if (this.Set(() => this.SelectedOrderStatus, ref this._selectedOrderStatus, value))
                {
                    // The status is one of the advanced fields CanSearch counts, so the search
                    // command is re-evaluated on every real change.
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of order
        /// </summary>
        public OrderSearchPreviewViewModel OrderList
        {
            get
            {
                return this._orderList;
            }

            set
            {
                this.Set(() => this.OrderList, ref this._orderList, value);
            }
        }

        /// <summary>
        /// Gets or sets a property to check whether the advanced section needs to be shown or hidden
        /// </summary>
        public bool IsShowAdvance
        {
            get
            {
                return this._isShowAdvance;
            }
            set
            {
                this.Set(() => this.IsShowAdvance, ref this._isShowAdvance, value);
            }
        }

        /// <summary>
        /// Gets or sets the label which needs to be Displayed on Advanced Filter button
        /// </summary>
        public string ShowHideLabel
        {
            get
            {
                return this._showHideLabel;
            }
            set
            {
                this.Set(() => this.ShowHideLabel, ref this._showHideLabel, value);
            }
        }

        /// <summary>
        /// Gets or Sets a flag to identify if advanced filter is applied or not
        /// </summary>
        public bool IsAdvancedFilterApplied
        {
            get
            {
                return this._isAdvancedFilterApplied;
            }

            set
            {
                if (this.Set(() => this.IsAdvancedFilterApplied, ref this._isAdvancedFilterApplied, value))
                {
                    // Switching modes changes which fields CanSearch counts, so the search command
                    // is re-evaluated, and OrderListCOm then refreshes the export and clear-filter
                    // commands.
                    this.RaiseCommandChanges();
                    this.OrderListCOm();
                }
            }
        }
        #endregion

        #region command

        /// <summary>
        /// Gets search command action.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created lazily on first read and cached in the field; CanSearch decides whether
                // it can execute, and Cleanup nulls the field so a later read would build a new
                // command.
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.Search, this.CanSearch));
            }
        }

        /// <summary>
        /// Gets clear command.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Clear has no can-execute check, so the command is always enabled.
                return this._clearCommand ?? (this._clearCommand = new RelayCommand(this.Clear));
            }
        }

        /// <summary>
        /// Gets show/ hide advance filters command.
        /// </summary>
        public RelayCommand ShowHideAdvanceCommand
        {
            get
            {
                return this._showHideAdvanceCommand ?? (this._showHideAdvanceCommand = new RelayCommand(this.ShowHideAdvanceFilters));
            }
        }

        /// <summary>
        /// Gets navigate order command.
        /// </summary>
        public RelayCommand<BaseScrollItem<PurchaseOrderSearchResponseViewModel>> NavigateOrderCommand
        {
            get
            {
                // Receives the grid row the user acts on and passes it to NavigateOrder.
                return this._navigateOrderCommand ?? (this._navigateOrderCommand = new RelayCommand<BaseScrollItem<PurchaseOrderSearchResponseViewModel>>(this.NavigateOrder));
            }
        }

        /// <summary>
        /// Gets the commands an object that invokes the export excel action.
        /// </summary>
        public RelayCommand<VGridView> ExportExcelCommand
        {
            get
            {
                // Export and clear-filter both take the grid as their parameter, and both are
                // enabled only while the grid holds at least one row.
                return this._exportExcelCommand ?? (this._exportExcelCommand = new RelayCommand<VGridView>(this.ExportExcel, this.CanExport));
            }
        }

        /// <summary>
        /// Gets the clear filters command an object that invokes the clear filters action.
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return this._clearFilterCommand ?? (this._clearFilterCommand = new RelayCommand<VGridView>(this.ClearFilters, this.CanClearFilters));
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Project code selection changed.
        /// </summary>
        /// <param name="selectedItem">
        ///   Selected record of project code look up.
        /// </param>
        private void ProjectCode_SelectionChanged(LookupViewModel selectedItem)
        {
            // The project lookup reports through this callback, wired in RefreshAsync; an empty
            // selection clears the project filter rather than leaving the previous number in the
            // request.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                this.OrderSearchRequest.OrderProjectNo = selectedItem.Entity.Identifier;
            }
            else
            {
                this.OrderSearchRequest.OrderProjectNo = null;
            }
            // The project filter is not one of the fields CanSearch checks, but commands are still
            // re-evaluated after every change.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The can execute search.
        /// </summary>
        /// <returns>
        /// boolean value based on models search condition .
        /// </returns>
        protected bool CanSearch()
        {
            // Needs a request with an entity and at least one basic field among company id, order
            // number and vessel; in advanced mode any one of title, stage, status, type, supplier,
            // account code or either date also suffices. For example, with only an order title
            // filled, search is enabled in advanced mode but disabled in basic mode. Receiving
            // port, country and project are not checked.
            bool canSearch = this.OrderSearchRequest != null && this.OrderSearchRequest.Entity != null &&
                               (!string.IsNullOrWhiteSpace(this.OrderSearchRequest.CoyId) || !string.IsNullOrWhiteSpace(this.OrderSearchRequest.OrderNumber) || !string.IsNullOrWhiteSpace(this.OrderSearchRequest.VesselId) ||
                                             (this.IsAdvancedFilterApplied &&
                                             (!string.IsNullOrWhiteSpace(this.OrderSearchRequest.OrderTitle) || this.SelectedOrderStage != null || this.SelectedOrderStatus != null || this.OrderSearchRequest.OrderType != null ||
                                             !string.IsNullOrWhiteSpace(OrderSearchRequest.SupplierId) || !string.IsNullOrWhiteSpace(this.OrderSearchRequest.AccountCodeId) || OrderSearchRequest.FromOrderDate != null || OrderSearchRequest.ToOrderDate != null)));

            return canSearch;
        }

        /// <summary>
        /// The search.
        /// </summary>
        protected void Search()
        {
            // The condition is checked again here, so a direct call with too few filters does
            // nothing at all.
            if (this.CanSearch())
            {
                // Any previous result list is cleaned up and released before a new one replaces
                // it, so each search starts with an empty list of its own.
                if (OrderList != null)
                {
                    OrderList.Cleanup();
                    OrderList = null;
                }
                this.OrderList = new OrderSearchPreviewViewModel();
                // When the new list finishes refreshing, OrderListCOm re-evaluates the export and
                // clear-filter commands, whose state depends on the rows.
                this.OrderList.OnRefreshComplete += this.OrderListCOm;

                if (this.OrderList != null)
                {
                    // The new list is reset before any input is assigned to it.
                    this.OrderList.Reset();
                    // An order number alone is refused: it needs a company id or a vessel with it,
                    // so the alert ends the search and leaves the new list empty.
                    if (!string.IsNullOrWhiteSpace(this.OrderSearchRequest.OrderNumber) && string.IsNullOrWhiteSpace(this.OrderSearchRequest.CoyId) && string.IsNullOrWhiteSpace(this.OrderSearchRequest.VesselId))
                    {
                        this.VMService.DialogService.Alert("Please add coy id or vessel name to search with order number.");
                        return;
                    }

                    // Advanced mode sends every filter; the basic branch below sends only company,
                    // order number and vessel and nulls the rest, so advanced values left in the
                    // request are ignored there.
                    if (_isAdvancedFilterApplied)
                    {
                        // An open-ended date range is closed at the current time, and the value is
                        // written back into the request itself, not only into the search input.
                        if (OrderSearchRequest.FromOrderDate != null && OrderSearchRequest.ToOrderDate == null)
                        {
                            OrderSearchRequest.ToOrderDate = DateTime.Now;
                        }
                        bool searchValidation = true;
                        // Account code counts as the sole key only when company, order number,
                        // vessel, supplier and title are all empty; only then is the date range
                        // enforced, since type, stage or status alone do not lift the check.
                        if (!string.IsNullOrWhiteSpace(OrderSearchRequest.AccountCodeId) && string.IsNullOrWhiteSpace(OrderSearchRequest.CoyId) && string.IsNullOrWhiteSpace(OrderSearchRequest.OrderNumber)
                           && string.IsNullOrWhiteSpace(OrderSearchRequest.VesselId) && string.IsNullOrWhiteSpace(OrderSearchRequest.SupplierId) && string.IsNullOrWhiteSpace(OrderSearchRequest.OrderTitle))
                        {
                            searchValidation = AccountCodeValidation();
                        }
                        if (searchValidation)
                        {
                            // The port id comes from the port lookup's current selection rather
                            // than from the request's ReceivedPortId, and a blank identifier
                            // leaves it null.
                            string receivingPort = null;
                            if (PortLookupControl != null && PortLookupControl.SelectedItem != null && PortLookupControl.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(PortLookupControl.SelectedItem.Entity.PortIdentifier))
                            {
                                receivingPort = PortLookupControl.SelectedItem.Entity.PortIdentifier;
                            }
                            // Company falls back to the selected vessel's accounting company when
                            // no company id is typed, so choosing a vessel alone supplies the
                            // company. The order number is trimmed only when non-blank. Statuses
                            // are the single chosen status if there is one, otherwise the stage's
                            // full list that SetStatus stored on the entity, otherwise null when
                            // no stage is set; for example, a stage with no status chosen sends
                            // every status of that stage.
                            this.OrderList.Input = new PurchaseOrderSearchRequest
                            {
                                AccountCodeId = this.OrderSearchRequest.AccountCodeId,
                                CoyId = !string.IsNullOrWhiteSpace(this.OrderSearchRequest.CoyId) ? this.OrderSearchRequest.CoyId : this.SelectedVessel != null ? this.SelectedVessel.AccountingCompanyId : null,
                                FromOrderDate = this.OrderSearchRequest.FromOrderDate,
                                OrderNumber = !string.IsNullOrWhiteSpace(OrderSearchRequest.OrderNumber) ? OrderSearchRequest.OrderNumber.Trim() : this.OrderSearchRequest.OrderNumber,
                                OrderStage = this.OrderSearchRequest.OrderStage,
                                OrderStatuses = this.SelectedOrderStatus != null ? new List<PurchaseOrderStatus> { (PurchaseOrderStatus)this.SelectedOrderStatus } : this.OrderSearchRequest.OrderStage == null ? null : this.OrderSearchRequest.Entity.OrderStatuses,
                                OrderTitle = this.OrderSearchRequest.OrderTitle,
                                OrderType = this.OrderSearchRequest.OrderType,
                                SupplierId = this.OrderSearchRequest.SupplierId,
                                ToOrderDate = this.OrderSearchRequest.ToOrderDate,
                                VesselId = this.OrderSearchRequest.VesselId,
                                ReceivedPortId = !string.IsNullOrWhiteSpace(receivingPort) ? receivingPort : null,
                                ReceivedPortCountry = !string.IsNullOrWhiteSpace(OrderSearchRequest.ReceivedPortCountry) ? OrderSearchRequest.ReceivedPortCountry : null,
                                OrderProjectNo = !string.IsNullOrWhiteSpace(OrderSearchRequest.OrderProjectNo) ? OrderSearchRequest.OrderProjectNo : null
                            };
                            // The search itself happens in the preview list's refresh, using the
                            // input just assigned.
                            this.OrderList.Refresh();
                        }
                    }
                    else
                    {
                        // Basic search uses the same company fallback from the selected vessel,
                        // but passes the order number untrimmed.
                        this.OrderList.Input = new PurchaseOrderSearchRequest
                        {
                            AccountCodeId = null,
                            CoyId = !string.IsNullOrWhiteSpace(OrderSearchRequest.CoyId) ? OrderSearchRequest.CoyId : this.SelectedVessel != null ? this.SelectedVessel.AccountingCompanyId : null,
                            FromOrderDate = null,
                            OrderNumber = OrderSearchRequest.OrderNumber,
                            OrderStage = null,
                            OrderStatuses = null,
                            OrderTitle = null,
                            OrderType = null,
                            SupplierId = null,
                            ToOrderDate = null,
                            VesselId = OrderSearchRequest.VesselId,
                            ReceivedPortId = null,
                            ReceivedPortCountry = null,
                            OrderProjectNo = null
                        };
                        this.OrderList.Refresh();
                        this.OrderList.OnRefreshComplete += this.OrderListCOm;
                    }                    
                    // After a search the commands are re-evaluated against the new state of the
                    // request and the result list.
                    this.RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Account code validation
        /// </summary>
        /// <returns>true or false based on order search request.</returns>
        private bool AccountCodeValidation()
        {
            // By the time Search calls this, a From date without a To date has already been closed
            // at the current time, so the cases left are both dates missing, only To present, or
            // both present; the first failing rule alerts and returns false.
            if (OrderSearchRequest.FromOrderDate == null && OrderSearchRequest.ToOrderDate == null)
            {
                this.VMService.DialogService.Alert("Please select From and To date to search with account code");
                return false;
            }
            else if (OrderSearchRequest.FromOrderDate == null && OrderSearchRequest.ToOrderDate != null)
            {
                this.VMService.DialogService.Alert("Please select From date to search with account code");
                return false;
            }
            else if (OrderSearchRequest.FromOrderDate != null && OrderSearchRequest.ToOrderDate != null && OrderSearchRequest.FromOrderDate.Value.AddYears(2) < OrderSearchRequest.ToOrderDate)
            {
                this.VMService.DialogService.Alert("Date range must be less than OR equal to 2 years to search with account code");
                return false;
            }
            return true;
        }
        /// <summary>
        /// clear the value of serch result.
        /// </summary>
        private void Clear()
        {
            if (this.OrderSearchRequest != null)
            {
                // Basic fields are always reset to empty strings, which IsNullOrWhiteSpace treats
                // the same as null in CanSearch and Search.
                this.OrderSearchRequest.CoyId = "";
                this.OrderSearchRequest.OrderNumber = "";
                // Advanced fields are cleared only in advanced mode, so in basic mode values
                // entered in the advanced section survive a clear.
                if (this.IsAdvancedFilterApplied)
                {
                    this.OrderSearchRequest.OrderTitle = "";
                    this.OrderSearchRequest.FromOrderDate = null;
                    this.OrderSearchRequest.ToOrderDate = null;
                    this.OrderSearchRequest.OrderType = null;
                    this.OrderSearchRequest.AccountCodeId = "";
                    this.OrderSearchRequest.ReceivedPortId = null;
                    this.OrderSearchRequest.ReceivedPortCountry = null;
                    this.OrderSearchRequest.OrderProjectNo = null;
                }
            }

            // The vessel and project lookups are cleared in both modes.
            if (this.VesselLookupControl != null)
            {
                this.VesselLookupControl.Clear();
            }
            if (this._projectLookupControl != null)
            {
                this._projectLookupControl.Clear();
            }
            // Resetting SelectedVessel stops its accounting company from filling in a missing
            // company id on the next search.
            this.SelectedVessel = null;
            // The company and port lookups are cleared and deselected only in advanced mode.
            if (this.IsAdvancedFilterApplied)
            {
                if (this.CompanyLookupControl != null)
                {
                    this.CompanyLookupControl.Clear();
                    this.CompanyLookupControl.SelectedItem = null;
                }

                if (this.PortLookupControl != null)
                {
                    this.PortLookupControl.Clear();
                    this.PortLookupControl.SelectedItem = null;
                }

                // Status is nulled first; setting the stage to null then writes a null stage into
                // the request and rebuilds the status list for all stages.
                this.SelectedOrderStatus = null;

                this.SelectedOrderStage = null;
            }

            if (this.OrderList != null)
            {
                // Reset is applied to the existing result list before deciding whether to search
                // again.
                this.OrderList.Reset();
            }

            // If filters still allow a search the search reruns; otherwise the list is cleaned up.
            // For example, in basic mode with company and order number now empty, the search
            // reruns only if the request still holds a vessel id.
            if (CanSearch())
            {
                SearchCommand.Execute(true);
            }
            else
            {
                if (this.OrderList != null)
                {
                    this.OrderList.Cleanup();
                }
            }
            // Commands are re-evaluated against the cleared request.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets available statuses based on each stage
        /// </summary>
        /// <returns>the dictionary </returns>
        private Dictionary<PurchaseOrderStage, List<PurchaseOrderStatus>> InitialiseStageFilters()
        {
            // Each stage's statuses come from the PurchaseStatusAttribute on that enum value and
            // are copied into a new list, so later edits do not touch the attribute's own list.
            var availableStageStatuses = new Dictionary<PurchaseOrderStage, List<PurchaseOrderStatus>>();
            var stages = EnumExtensions.GetEnumTypes<PurchaseOrderStage>();

            foreach (var stage in stages)
            {
                var statusFilter = stage.GetEnumMetadata<PurchaseOrderStage, PurchaseStatusAttribute>();
                // Stages without the attribute get no entry, and any later indexer lookup of such
                // a stage throws.
                if (statusFilter != null)
                {
                    availableStageStatuses[stage] = statusFilter.ValidStatusList.ToList();
                }
            }

            return availableStageStatuses;
        }

        /// <summary>
        /// choses vessel lookup componet.
        /// </summary>
        /// <param name="selectedItem">
        /// The selected item.
        /// </param>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // Reads the selection from the lookup itself rather than from the callback argument;
            // the vessel detail sits two Entity levels deep, wrapper then vessel, and a missing
            // level at any point yields null.
            this.SelectedVessel = (this.VesselLookupControl != null && this.VesselLookupControl.SelectedItem != null && this.VesselLookupControl.SelectedItem.Entity != null && this.VesselLookupControl.SelectedItem.Entity.Entity != null) ? this.VesselLookupControl.SelectedItem.Entity.Entity : null;
            // The request's vessel id follows the selection and clears on deselect, while
            // SelectedVessel also supplies Search's fallback company id.
            this.OrderSearchRequest.VesselId = this.SelectedVessel != null ? this.SelectedVessel.VesselId : null;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the stage and status picked, when the request loses its minimum filters.
        /// </summary>
        private void ClearSelectedOrderStageStatus()
        {
            // The stage setter already nulls the status when the stage changes; the second line
            // still nulls the status when the stage was already null and the setter did nothing.
            this.SelectedOrderStage = null;
            this.SelectedOrderStatus = null;
        }

        /// <summary>
        /// A change to the search request changes whether the search can run.
        /// </summary>
        private void OrderSearch_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property of the request, whatever its name, triggers the re-evaluation.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the receiving port filter from the port lookup; a cleared lookup clears it.
        /// </summary>
        private void PortLookup_SelectedItemChanged(PortLookupWrapper selectedItem)
        {
            // Search does not send this value; it reads the port lookup's selection directly, so
            // this id mainly affects the command state.
            this.OrderSearchRequest.ReceivedPortId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.PortIdentifier : null;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// choses company lookup on selected item changed .
        /// </summary>
        /// <param name="selectedItem">
        /// The selected item.
        /// </param>
        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // The supplier filter follows the company lookup, and it affects the search input only
            // in advanced mode.
            this.OrderSearchRequest.SupplierId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyId : null;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// show and hide advance filter
        /// </summary>
        private void ShowHideAdvanceFilters()
        {
            // The label always names the action the next click will take: hidden shows "Show
            // Advanced", shown shows "Hide Advanced".
            if (!this.IsShowAdvance)
            {
                this.IsShowAdvance = true;
                this.ShowHideLabel = "Hide Advanced";
            }
            else
            {
                this.IsShowAdvance = false;
                this.ShowHideLabel = "Show Advanced"; ;
            }
        }

        /// <summary>
        /// On double clicking the cell opening the purchase order.
        /// </summary>
        /// <param name="purchaseOrder">Order details for navigation</param>
        private void NavigateOrder(BaseScrollItem<PurchaseOrderSearchResponseViewModel> purchaseOrder)
        {
            // Navigation needs both the order number and the company id, so a row lacking either
            // is ignored.
            if (purchaseOrder != null && purchaseOrder.Entity != null && purchaseOrder.Entity.OrderNumber != null && purchaseOrder.Entity.CoyId != null)
            {
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(purchaseOrder.Entity.OrderNumber, purchaseOrder.Entity.CoyId);
            }
        }

        /// <summary>
        /// It loads the combo box .
        /// </summary>
        private void GetAllApplicableStatus()
        {
            // A null list gets a fresh one; otherwise the statuses are appended to whatever the
            // list already holds, and duplicates are removed below.
            if (OrderStatusList == null)
            {
                OrderStatusList = new List<PurchaseOrderStatus>();
            }
            // Indexes the map with every enum stage, so each stage must carry the status
            // attribute.
            foreach (var stage in Enum.GetValues(typeof(PurchaseOrderStage)).Cast<PurchaseOrderStage>())
            {
                OrderStatusList.AddRange(_stageStatuses[stage]);
            }
            // New is left out of the full status list, and the result is de-duplicated and sorted
            // by enum value; assigning the new list instance makes Set raise the change.
            OrderStatusList.Remove(PurchaseOrderStatus.New);
            OrderStatusList = OrderStatusList.Distinct().OrderBy(x => x).ToList();
        }

        /// <summary>
        /// FIlter List of status based on order stage.
        /// </summary>
        public void SetStatus()
        {
            // With a stage chosen, the list becomes a copy of that stage's statuses, so edits to
            // it leave the map untouched.
            if (SelectedOrderStage != null)
            {
                OrderStatusList = _stageStatuses[(PurchaseOrderStage)SelectedOrderStage].ToList();
                // For the New stage, the New status is removed from the choices.
                if ((PurchaseOrderStage)SelectedOrderStage == PurchaseOrderStage.New)
                {
                    OrderStatusList.Remove(PurchaseOrderStatus.New);
                    OrderStatusList = OrderStatusList.Distinct().ToList();
                }
                // The same list instance is stored on the request entity, and Search sends it when
                // a stage is set but no single status is chosen.
                OrderSearchRequest.Entity.OrderStatuses = OrderStatusList;
            }
            else
            {
                // With no stage the list shows the statuses of all stages; the entity's status
                // list is left unchanged, and Search ignores it while the request has no stage.
                GetAllApplicableStatus();
            }
        }

        /// <summary>
        /// The can export.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CanExport(VGridView dataGrid)
        {
            // Enabled only while the grid shows at least one row; OrderListCOm and
            // RaiseCommandChanges re-evaluate it as the results change.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// The export excel.
        /// </summary>
        /// <param name="dataGrid">
        /// The data grid.
        /// </param>
        private async void ExportExcel(VGridView dataGrid)
        {
            // RelayCommand takes an Action, so this handler is async void and only awaits
            // ExportAsync, where the work happens.
            await this.ExportAsync(dataGrid);
        }
        /// <summary>
        /// The export async.
        /// </summary>
        /// <param name="dataGrid">
        /// The data grid.
        /// </param>
        private async Task ExportAsync(VGridView dataGrid)
        {
            string header = string.Format("PURCHASE ORDER");
            // Slashes and backslashes in the culture's short date are replaced with hyphens so the
            // date can be part of a file name.
            string fileName = string.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            // Only bound columns are exported, and hidden ones are removed from the list below.
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();

            if (columns != null && columns.Any())
            {
                // Iterates a separate copy made by ToList, because removing items from the list
                // being enumerated would throw.
                columns.ToList().ForEach(x => { if (x.IsVisible == false) { columns.Remove(x); } });
            }

            // ExportGridHelper builds the workbook from the grid's rows, the header text and the
            // remaining visible columns.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so the download service reads the workbook from
            // its start.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The name is the header, the short date and the provider's extension, for example
            // "PURCHASE ORDER 10-03-2022.xlsx" under a day/month culture.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // Busy is raised only for the download, after the workbook is already built in memory.
            this.AddIsBusy();
            string path = null;
            try
            {
                // Any exception from the download is swallowed and leaves path null, so no success
                // message or file launch follows.
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });               
            }
            catch (Exception)
            { }
            // RemoveIsBusy runs after the try block, so the busy state is released whether or not
            // the download failed.
            this.RemoveIsBusy();
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Data exported successfully.");
                // Opens the saved file with the shell's default program for its extension.
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// The can clear filters.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <returns>The<see cref="bool"/>.</returns>
        private bool CanClearFilters(VGridView dataGrid)
        {
            // Uses the same rule as export: at least one row in the grid.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// The clear filters.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while every column's filters are cleared, so the
                // grid applies the change once on resume instead of after each column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Refreshes for coy id from vessel dash board.
        /// </summary>
        /// <param name="parameter">company id .</param>
        /// <returns>Task object.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A string parameter is taken as a company id and prefilled into the request; any
            // other parameter leaves the request unchanged.
            if (parameter != null && parameter is string)
            {
                string coyID = parameter.ToString();
                if (this.OrderSearchRequest != null)
                {
                    this.OrderSearchRequest.CoyId = coyID;
                }
            }

            // Each refresh creates a new project lookup with its selection wired to
            // ProjectCode_SelectionChanged, replacing the previous instance.
            this.ProjectLookupControl = new ProjectLookupControlViewModel(this.NavigationContext, this.ProjectCode_SelectionChanged);
            // The previous cancellation token is released and a new one created for this refresh's
            // country load.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                // A cancelled load is swallowed and leaves CountryList unchanged; any other
                // exception propagates after finally has cleared the busy state.
                this.CountryList = await this.VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Commands are re-evaluated after the company id and the lookups may have changed.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        protected override void Initialise()
        {
            // The request is created first, because the lookup callbacks and property setters
            // below write into it.
            OrderSearchRequest = new PurchaseOrderSearchRequestViewModel(new PurchaseOrderSearchRequest(), this.NavigationContext);
            // The request can ask for the stage and status to be cleared through this event, which
            // lands in ClearSelectedOrderStageStatus.
            this.OrderSearchRequest.ResetSelectedOrderStageStatus += ClearSelectedOrderStageStatus;
            // Every request property change re-evaluates the commands through
            // OrderSearch_PropertyChanged.
            this.OrderSearchRequest.PropertyChanged += this.OrderSearch_PropertyChanged;

            VesselLookupControl = new VesselLookupControlViewModel(this.NavigationContext, this.VesselLookupControl_SelectedItemChanged);
            PortLookupControl = new PortLookupControlViewModel(this.NavigationContext, null, null, this.PortLookup_SelectedItemChanged);

            // Same company restrictions as in design mode: external, supplier and yard companies,
            // with currency shown and credit hidden.
            CompanyLookupControl = new CompanyLookupControlViewModel(this.NavigationContext, new CompanyLookupParameters { CompanyType = null, SelectedItem = null, CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.External,CompanyTypeEnum.Supplier,CompanyTypeEnum.Yard }, ShowCurrency = true, ShowCredit = false }, this.CompanyLookupOnSelectedItemChanged);
            var orderTypes = EnumsHelper.GetValues<PurchaseOrderType>();
            this.OrderTypeList = new List<PurchaseOrderType>();
            if (orderTypes != null && orderTypes.Any())
            {
                this.OrderTypeList.AddRange(orderTypes);
                // Order types are sorted by their description text, not by numeric value.
                this.OrderTypeList = this.OrderTypeList.OrderBy(x => x.GetDescription()).ToList();
            }

            this.OrderStageList = new List<PurchaseOrderStage>();
            foreach (var stage in Enum.GetValues(typeof(PurchaseOrderStage)).Cast<PurchaseOrderStage>())
            {
                this.OrderStageList.Add(stage);
            }

            // OrderStatusList starts empty so that GetAllApplicableStatus fills it only from the
            // stage map.
            OrderStatusList = new List<PurchaseOrderStatus>();
            this.OrderSearchRequest.Validate();
            this.GetAllApplicableStatus();

            // An empty result list exists before the first search, with its completion handler
            // attached; Search later replaces it.
            this.OrderList = new OrderSearchPreviewViewModel();
            this.OrderList.OnRefreshComplete += this.OrderListCOm;
            // The base initialisation runs last, once this class's state is in place.
            base.Initialise();
        }

        /// <summary>
        /// Re-evaluates only the export and clear-filter commands, whose state depends on the grid
        /// rows rather than the filters; a null field means that command was never read and needs
        /// no update.
        /// </summary>
        private void OrderListCOm()
        {
            if (this._exportExcelCommand != null)
            {
                this._exportExcelCommand.RaiseCanExecuteChanged();
            }            
            if (this._clearFilterCommand != null)
            {
                this._clearFilterCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Raises the command Changed events
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // SearchCommand is read through its property, which creates it if needed, while export
            // and clear-filter are touched only once they exist.
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }
            if (this._exportExcelCommand != null)
            {
                this._exportExcelCommand.RaiseCanExecuteChanged();
            }
            if (this._clearFilterCommand != null)
            {
                this._clearFilterCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();            
        }

        /// <summary>
        /// Cleans up the control.
        /// </summary>
        public override void Cleanup()
        {
            // Commands are dropped, lookups and the result list are cleaned up before release, and
            // lists are emptied and then nulled.
            if (this._exportExcelCommand != null)
            {
                this._exportExcelCommand = null;
            }
            if (this._clearCommand != null)
            {
                this._clearCommand = null;
            }
            if (this.VesselLookupControl != null)
            {
                this.VesselLookupControl.Cleanup();
                this.VesselLookupControl = null;
            }

            if (this.CompanyLookupControl != null)
            {
                this.CompanyLookupControl.Cleanup();
                this.CompanyLookupControl = null;
            }

            if (this._portLookupControl != null)
            {
                this._portLookupControl.Cleanup();
                this._portLookupControl = null;
            }

            if (this._countryList != null)
            {
                this._countryList.Clear();
                this._countryList = null;
            }

            if (this._searchCommand != null)
            {
                this._searchCommand = null;
            }

            if (this._clearCommand != null)
            {
                this._clearCommand = null;
            }

            if (this._showHideAdvanceCommand != null)
            {
                this._showHideAdvanceCommand = null;
            }

            if (this.OrderTypeList != null)
            {
                this.OrderTypeList.Clear();
                this.OrderTypeList = null;
            }

            if (this.OrderStageList != null)
            {
                this.OrderStageList.Clear();
                this.OrderStageList = null;
            }

            // Setting the stage to null runs its setter, which writes into OrderSearchRequest and
            // rebuilds the statuses from the map and the status list, so this must run while all
            // three still exist, before they are cleared and released below.
            if (this.SelectedOrderStage != null)
            {
                this.SelectedOrderStage = null;
            }

            if (this.OrderStatusList != null)
            {
                this.OrderStatusList.Clear();
                this.OrderStatusList = null;
            }

            if (this.SelectedOrderStatus != null)
            {
                this.SelectedOrderStatus = null;
            }

            if (this._stageStatuses != null)
            {
                // The map is emptied but kept, because the field is readonly and cannot be nulled.
                this._stageStatuses.Clear();
            }

            if (this.OrderList != null)
            {
                // The completion handler is detached before the list is cleaned up and released.
                this.OrderList.OnRefreshComplete -= this.OrderListCOm;
                this.OrderList.Cleanup();
                this.OrderList = null;
            }
            
            if (this._projectLookupControl != null)
            {
                this._projectLookupControl.Clear();
                this._projectLookupControl = null;
            }

            if (this._navigateOrderCommand != null)
            {
                this._navigateOrderCommand = null;
            }
            if (this.OrderSearchRequest != null)
            {
                // The stage-reset handler is detached before the request is cleaned up and
                // released, after the stage setter above has finished using it.
                this.OrderSearchRequest.ResetSelectedOrderStageStatus -= ClearSelectedOrderStageStatus;
                this.OrderSearchRequest.Cleanup();
                this.OrderSearchRequest = null;
            }
            // The selected vessel is reset last, before the base cleanup runs.
            this.SelectedVessel = null;

            base.Cleanup();
        }
        #endregion
    }
}
