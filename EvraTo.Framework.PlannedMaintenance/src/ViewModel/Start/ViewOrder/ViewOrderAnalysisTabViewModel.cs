/*
 * Builds a supplier quote comparison for one purchase order. It loads the suppliers that quoted,
 * the order's lines and each supplier's per-line quote, then joins them and flags lowest prices
 * and min/max ranges for display. Refresh clears the previous state and starts RefreshAsync, which
 * runs three data-service loaders in sequence and then SetSupplierQuoteAnalysisData, which needs
 * all three collections filled. Each supplier quote carries an IsVisible flag, and its
 * VisibilityChanged handler recomputes lowest-price flags, the visible count and the select-all
 * state over visible quotes. The cleanup helpers detach that handler and drop the collections so
 * the next refresh starts empty.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Helpers.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
#endregion NameSpaces

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    public class ViewOrderAnalysisTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region Private Variables
        /// <summary>
        /// Keys for every data-service request; each loader does nothing when the company id or
        /// order number is null or whitespace.
        /// </summary>
        private string _accountingCompanyId;
        private string _orderNumber;
        private string _componentId;
        /// <summary>
        /// Only its OrderStage is read, to choose between ordered and enquired quantity for each
        /// line.
        /// </summary>
        private ViewOrderParamters _parameter;
        /// <summary>
        /// Raw order lines gathered page by page before being wrapped into OrderLines.
        /// </summary>
        private List<OrderLineDetail> _orderLinesDetail;
        /// <summary>
        /// Raw per-line supplier quotes gathered page by page before being wrapped into
        /// SupplierOrderLines.
        /// </summary>
        private List<SupplierOrderLineQuoteDetail> _supplierOrderLineQuotationDetail;
        #endregion
        #region Public Properties
        /// <summary>
        /// One entry per supplier quote on the order; their IsVisible flags decide which quotes
        /// take part in the lowest-price calculations.
        /// </summary>
        private SpecialisedObservableCollection<SupplierOrderDetailViewModel> _supplierQuotes;
        public SpecialisedObservableCollection<SupplierOrderDetailViewModel> SupplierQuotes 
        {
            get
            {
                return this._supplierQuotes;
            }
            set
            {
                Set(() => this.SupplierQuotes, ref this._supplierQuotes, value);

            }
        }

        private SpecialisedObservableCollection<OrderLineDetailViewModel> _orderLines;
        public SpecialisedObservableCollection<OrderLineDetailViewModel> OrderLines
        {
            get
            {
                return this._orderLines;
            }
            set
            {
                Set(() => this.OrderLines, ref this._orderLines, value);

            }
        }

        private SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel> _supplierOrderLines;
        public SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel> SupplierOrderLines
        {
            get
            {
                return this._supplierOrderLines;
            }
            set
            {
                Set(() => this.SupplierOrderLines, ref this._supplierOrderLines, value);

            }
        }

        /// <summary>
        /// Mirrors whether every quote is visible. The loaders and the visibility handler write the
        /// field directly and raise the notification themselves, so SelectAllAction does not run
        /// and overwrite individual choices.
        /// </summary>
        private bool _isSelectAll;
        public bool IsSelectAll
        {
            get
            {
                return this._isSelectAll;
            }
            set
            {
                // Set returns true only on a real change, so assigning the current value does not
                // re-run SelectAllAction.
                if (Set(() => this.IsSelectAll, ref this._isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        private SupplierQuoteViewModel _selectedQuote;
        public SupplierQuoteViewModel SelectedQuote
        {
            get
            {
                return this._selectedQuote;
            }
            set
            {
                // Only a real change calls OnSelectedQuoteChanged, which forces the newly selected
                // quote visible.
                if (this.Set(() => this.SelectedQuote, ref this._selectedQuote, value))
                {
                    OnSelectedQuoteChanged();
                }
            }
        }

        private SupplierQuoteViewModel _preferredSupplierQuote;
        public SupplierQuoteViewModel PreferredSupplierQuote
        {
            get
            {
                return this._preferredSupplierQuote;
            }
            set
            {
                this.Set(() => this.PreferredSupplierQuote, ref this._preferredSupplierQuote, value);
            }
        }

        private decimal _budgetTotal;
        public decimal BudgetTotal
        {
            get
            {
                return this._budgetTotal;
            }
            set
            {
                this.Set(() => this.BudgetTotal, ref this._budgetTotal, value);
            }
        }

        private decimal _budgetActual;
        public decimal BudgetActual
        {
            get
            {
                return this._budgetActual;
            }
            set
            {
                this.Set(() => this.BudgetActual, ref this._budgetActual, value);
            }
        }

        /// <summary>
        /// Lowest and highest values across quotes with a positive base total, filled by UpdateKPI
        /// and reset to zero by CleanupTotals.
        /// </summary>
        private decimal _minBaseTotal;
        public decimal MinBaseTotal
        {
            get
            {
                return this._minBaseTotal;
            }
            set
            {
                this.Set(() => this.MinBaseTotal, ref this._minBaseTotal, value);
            }
        }

        private decimal _minBaseFreight;
        public decimal MinBaseFreight
        {
            get
            {
                return this._minBaseFreight;
            }
            set
            {
                this.Set(() => this.MinBaseFreight, ref this._minBaseFreight, value);
            }
        }

        private int _minExWorks;
        public int MinExWorks
        {
            get
            {
                return this._minExWorks;
            }
            set
            {
                this.Set(() => this.MinExWorks, ref this._minExWorks, value);
            }
        }

        private decimal _maxBaseTotal;
        public decimal MaxBaseTotal
        {
            get
            {
                return this._maxBaseTotal;
            }
            set
            {
                this.Set(() => this.MaxBaseTotal, ref this._maxBaseTotal, value);
            }
        }

        private decimal _maxBaseFreight;
        public decimal MaxBaseFreight
        {
            get
            {
                return this._maxBaseFreight;
            }
            set
            {
                this.Set(() => this.MaxBaseFreight, ref this._maxBaseFreight, value);
            }
        }

        private int _maxExWorks;
        public int MaxExWorks
        {
            get
            {
                return this._maxExWorks;
            }
            set
            {
                this.Set(() => this.MaxExWorks, ref this._maxExWorks, value);
            }
        }

        private int _totalSuppliers;
        public int TotalSuppliers
        {
            get
            {
                return this._totalSuppliers;
            }
            set
            {
                this.Set(() => this.TotalSuppliers, ref this._totalSuppliers, value);
            }
        }

        /// <summary>
        /// Number of quotes with IsVisible set, recomputed on each visibility change.
        /// </summary>
        private double _visibleSuppliers;
        public double VisibleSuppliers
        {
            get
            {
                return this._visibleSuppliers;
            }
            set
            {
                this.Set(() => this.VisibleSuppliers, ref this._visibleSuppliers, value);
            }
        }

        private bool _showDiscount;
        public bool ShowDiscount
        {
            get
            {
                return this._showDiscount;
            }
            set
            {
                this.Set(() => this.ShowDiscount, ref this._showDiscount, value);
            }
        }

        private bool _showTotals;
        public bool ShowTotals
        {
            get
            {
                return this._showTotals;
            }
            set
            {
                this.Set(() => this.ShowTotals, ref this._showTotals, value);
            }
        }
        
        /// <summary>
        /// These three properties return fixed SupplierContractType members, never change and raise
        /// no notification.
        /// </summary>
        public SupplierContractType Belvito
        {
            get
            {
                return SupplierContractType.Belvito;
            }
        }

        public SupplierContractType Preferred
        {
            get
            {
                return SupplierContractType.Preferred;
            }
        }

        public SupplierContractType Contract
        {
            get
            {
                return SupplierContractType.Contract;
            }
        }

        /// <summary>
        /// Taken from the first loaded quote's BaseCurrency.
        /// </summary>
        private string _vesselCurrency;
        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }
            set
            {
                this.Set(() => this.VesselCurrency, ref this._vesselCurrency, value);
            }
        }

        /// <summary>
        /// Has no setter; Refresh and NavigateRefresh write the field and raise the notification
        /// themselves.
        /// </summary>
        private string _sparePartTypeLabel;
        public string SparePartTypeLabel 
        {
            get
            {
                return this._sparePartTypeLabel;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the request keys and parameter; nothing loads until Refresh is called.
        /// </summary>
        public ViewOrderAnalysisTabViewModel(INavigationContext navigationContext, bool canChangeTabOnDirty, string accountingCompanyId, string orderNumber, string componentId, ViewOrderParamters parameter)
                : base(navigationContext, "ANALYSIS", canChangeTabOnDirty)
        {
            this._accountingCompanyId = accountingCompanyId;
            this._orderNumber = orderNumber;
            this._componentId = componentId;
            this._parameter = parameter;
        }
        #endregion
        
        #region DesignTime ViewModel
        /// <summary>
        /// Parameterless constructor for the designer; outside design mode every total and flag
        /// keeps its default.
        /// </summary>
        public ViewOrderAnalysisTabViewModel() : base(NavigationContext.DesignContext(), "", false)
        {
            if (this.IsInDesignMode)
            {
                ShowTotals = true;
            }
        }
        #endregion

        #region Public Methods
        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Resets state synchronously, then starts loading. It returns while RefreshAsync is still
        /// running, and the loaded collections appear later through their setters.
        /// </summary>
        public override void Refresh(ViewOrderParamters parameter)
        {
            if (this.PreferredSupplierQuote != null)
            {
                this.PreferredSupplierQuote = null;
            }
            // Cleanup runs before loading so old quotes lose their VisibilityChanged subscriptions
            // and old KPI values do not mix with new ones.
            CleanupOrderLines();
            CleanupQuotes();
            CleanupTotals();
            this.VesselCurrency = null;
            // CleanupTotals sets ShowDiscount to false, so these assignments must come after it to
            // turn both displays back on.
            ShowDiscount = true;
            ShowTotals = true;

            if (parameter != null)
            {
                // Consumable orders get the quality wording; every other order type gets the spare
                // part wording.
                this._sparePartTypeLabel = parameter.OrderType == PurchaseOrderType.Consumable ? "Consumable Quality" : "Spare Part Type";
                RaisePropertyChanged(() => this.SparePartTypeLabel);

                // The tab is hidden while the order is at either initiation stage and shown at
                // every other stage.
                this.IsVisible = parameter.OrderStage != PurchaseOrderStage.InitiationStage && parameter.OrderStage != PurchaseOrderStage.InitiationPRStage;
            }

            Task task = RefreshAsync(parameter);
        }

        /// <summary>
        /// Applies the same label and visibility rules as Refresh to a navigation parameter,
        /// ignoring parameters of any other type, then defers to the base implementation.
        /// </summary>
        public override void NavigateRefresh(object parameter)
        {
            ViewOrderParamters viewOrderParamter = parameter as ViewOrderParamters;
            if (viewOrderParamter != null)
            {
                this._sparePartTypeLabel = viewOrderParamter.OrderType == PurchaseOrderType.Consumable ? "Consumable Quality" : "Spare Part Type";
                RaisePropertyChanged(() => this.SparePartTypeLabel);

                this.IsVisible = viewOrderParamter.OrderStage != PurchaseOrderStage.InitiationStage && viewOrderParamter.OrderStage != PurchaseOrderStage.InitiationPRStage;
            }
            base.NavigateRefresh(parameter);
        }
        #endregion
        #region Actions

        /// <summary>
        /// Pushes the select-all state onto every quote, iterating a copy of the collection; a null
        /// SupplierQuotes makes it a no-op.
        /// </summary>
        private void SelectAllAction()
        {
            if (this.SupplierQuotes == null)
            {
                return;
            }
            if (this.IsSelectAll)
            {
                this.SupplierQuotes.ToList().ForEach(x => x.IsVisible = true);

                this.IsSelectAll = true;
            }
            else
            {
                this.SupplierQuotes.ToList().ForEach(x => x.IsVisible = false);
            }
        }

        /// <summary>
        /// Selecting a hidden quote makes it visible again; SupplierQuoteOnVisiblityChanged clears
        /// the selection in the opposite case.
        /// </summary>
        private void OnSelectedQuoteChanged()
        {
            if (this._selectedQuote != null)
            {
                this._selectedQuote.IsVisible = true;
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Order matters: SetSupplierQuoteAnalysisData joins lines to quotes by SupplierOrderId and
        /// OrderLineId, so it must run after all three loads finish. A null parameter skips loading
        /// entirely, leaving the tab empty after Refresh cleared it.
        /// </summary>
        private async Task RefreshAsync(ViewOrderParamters parameter)
        {
            if (parameter != null)
            {
                var orderPreview = parameter;

                if (orderPreview != null)
                {
                        await GetSupplierListByPurchaseOrder();
                        await GetOrderLineList();
                        await GetSupplierOrderLineList();
                        SetSupplierQuoteAnalysisData();
                }

            }
            
        }

        /// <summary>
        /// Releases the previous shared cancellation token and creates a new one for this call. A
        /// cancelled call is swallowed and leaves supplierList null, so nothing is assigned.
        /// </summary>
        private async Task GetSupplierListByPurchaseOrder()
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                // The busy count is released in finally, so the indicator clears even when the
                // request throws.
                AddIsBusy();
                List<SupplierOrderDetail> supplierList = null;
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                try
                {
                    supplierList = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierListByPurchaseOrder(new SupplierPurchaseOrderRequest() { OrderNumber = this._orderNumber, AccountingCompanyId = this._accountingCompanyId }, token);
                }
                catch (OperationCanceledException ex) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty result leaves SupplierQuotes unassigned, so after Refresh it
                // stays null and the later analysis steps skip quotes.
                if (supplierList != null && supplierList.Any())
                {
                    this.SupplierQuotes = new SpecialisedObservableCollection<SupplierOrderDetailViewModel>(this.NavigationContext, (supplierList.Select(x => new SupplierOrderDetailViewModel(x, NavigationContext))).ToList()); 
                    // FirstOrDefault cannot return null here because the Any check above
                    // guarantees at least one quote.
                    VesselCurrency = this.SupplierQuotes.FirstOrDefault().BaseCurrency;
                    foreach (var supplierQuote in this.SupplierQuotes)
                    {
                        supplierQuote.VisibilityChanged += this.SupplierQuoteOnVisiblityChanged;
                        // Quotes with a null or zero base total, or a declined status, start
                        // hidden; all others start visible. Example: totals 250, 0 and 180 with
                        // the 180 declined leave only the 250 visible.
                        if (supplierQuote.BaseTotalCost.GetValueOrDefault() == 0 || supplierQuote.SupplierOrderStatus == PurchaseOrderStatus.Decline)
                        {
                            supplierQuote.IsVisible = false;
                        }
                        else
                        {
                            supplierQuote.IsVisible = true;
                        }
                    }
                    // Continuing the example: TotalSuppliers 3, VisibleSuppliers 1, and
                    // IsSelectAll false because some quote is hidden.
                    TotalSuppliers = this.SupplierQuotes.Count;
                    VisibleSuppliers = this.SupplierQuotes.Count(x => x.IsVisible == true);
                    this._isSelectAll = !this.SupplierQuotes.Any(x => x.IsVisible == false);
                    RaisePropertyChanged(()=>IsSelectAll);
                }
            }
        }

        /// <summary>
        /// Predicate for counting visible quotes; null entries count as hidden.
        /// </summary>
        private bool Filter(SupplierOrderDetailViewModel item)
        {
            return item != null && item.IsVisible;
        }

        /// <summary>
        /// Recomputes item-level, then supplier-level lowest prices over visible quotes, then the
        /// visible count and select-all state; the selected quote is dropped once it becomes
        /// hidden. UpdateKPI is not re-run here, so min/max ranges still cover every quote with a
        /// positive total.
        /// </summary>
        private void SupplierQuoteOnVisiblityChanged(object sender, EventArgs eventArgument)
        {
            CalculateMinPriceForitem();
            CalculateMinPriceForSupplier();
            VisibleSuppliers = this.SupplierQuotes.Count(Filter);
            this._isSelectAll = !this.SupplierQuotes.Any(x => x.IsVisible == false);
            RaisePropertyChanged(() => IsSelectAll);
            if (this.SelectedQuote != null && !this.SelectedQuote.IsVisible)
            {
                this.SelectedQuote = null;
            }
        }

        private async Task GetOrderLineList()
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                _orderLinesDetail = new List<OrderLineDetail>();

                AddIsBusy();
                // With CancellationToken.None the IsCancellationRequested test stays false, so
                // only the page count or an empty response ends the loop.
                CancellationToken token = CancellationToken.None;
                try
                {
                    int? totalPages = default(int?);
                    var pageRequest = new PagedRequest { PageNumber = 1, PageSize = 600 };
                    do
                    {
                        var request = new GetOrderLineListRequest
                        {
                            AccountingCompanyId = this._accountingCompanyId,
                            OrderNumber = this._orderNumber,
                        };
                        var corePagedRequest = new CorePagedRequest<GetOrderLineListRequest>(pageRequest, request);
                        var result = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderLineList(corePagedRequest, token);
                        if (result != null && result.Result != null)
                        {
                            this._orderLinesDetail.AddRange(result.Result);
                            if (!totalPages.HasValue)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }
                        pageRequest.PageNumber += 1;

                    } while (totalPages != null && pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);
                }
                catch (OperationCanceledException ex) { }
                finally
                {
                    RemoveIsBusy();
                }

                // OrderLines stays null when no line came back, which makes
                // SetSupplierQuoteAnalysisData skip the join and UpdateKPI skip the per-line
                // ranges.
                if (this._orderLinesDetail != null && this._orderLinesDetail.Any())
                {
                    this.OrderLines = new SpecialisedObservableCollection<OrderLineDetailViewModel>(NavigationContext,
                        this._orderLinesDetail.Select(x => new OrderLineDetailViewModel(x, NavigationContext, false)));
                }
            }
        }

        /// <summary>
        /// Same paging scheme as GetOrderLineList, collecting quoted lines for every supplier order
        /// on this purchase order; the join later splits them by SupplierOrderId.
        /// </summary>
        private async Task GetSupplierOrderLineList()
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                this._supplierOrderLineQuotationDetail = new List<SupplierOrderLineQuoteDetail>();

                AddIsBusy();
                CancellationToken token = CancellationToken.None;
                try
                {
                    int? totalPages = default(int?);
                    var pageRequest = new PagedRequest { PageNumber = 1, PageSize = 600 };
                    do
                    {
                        var request = new GetSupplierOrderLineListRequest
                        {
                            AccountingCompanyId = this._accountingCompanyId,
                            OrderNumber = this._orderNumber,
                        };
                        var corePagedRequest = new CorePagedRequest<GetSupplierOrderLineListRequest>(pageRequest, request);
                        var result = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierOrderLineList(corePagedRequest, token);
                        if (result != null && result.Result != null)
                        {
                            this._supplierOrderLineQuotationDetail.AddRange(result.Result);
                            if (!totalPages.HasValue)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }
                        pageRequest.PageNumber += 1;

                    } while (totalPages != null && pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);
                }
                catch (OperationCanceledException ex) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (this._supplierOrderLineQuotationDetail != null && this._supplierOrderLineQuotationDetail.Any())
                {
                    this.SupplierOrderLines = new SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel>(NavigationContext,
                        this._supplierOrderLineQuotationDetail.Select(x => new SupplierOrderLineQuoteDetailViewModel(x, NavigationContext, false)));
                }
            }
        }

        /// <summary>
        /// For each supplier quote, gathers its lines by SupplierOrderId, fills in item number and
        /// quantities from the matching order line, and counts unpriced lines. Quotes with no
        /// matching lines keep Items unassigned. UpdateKPI must run after this loop because it
        /// reads the HasQuoted flags set here.
        /// </summary>
        private void SetSupplierQuoteAnalysisData()
        {
            if (this.OrderLines != null && this.OrderLines.Any() && this.SupplierOrderLines != null && this.SupplierOrderLines.Any() && this.SupplierQuotes != null && this.SupplierQuotes.Any())
            {
                foreach (var supplierQuote in this.SupplierQuotes)
                {
                    var quotedSupplierOrderLines = this.SupplierOrderLines.Where(orderLine => orderLine != null && orderLine.Entity != null && supplierQuote != null && supplierQuote.Entity != null && orderLine.Entity.SupplierOrderId == supplierQuote.Entity.SupplierOrderId).ToList();
                    if (quotedSupplierOrderLines != null && quotedSupplierOrderLines.Any())
                    {
                        // Items is rebuilt from an empty collection on each analysis, so lines
                        // never accumulate across refreshes.
                        supplierQuote.Items = new SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel>();
                        if (quotedSupplierOrderLines != null && quotedSupplierOrderLines.Any())
                        {
                            foreach (var orderLine in this.OrderLines)
                            {
                                // Matched by OrderLineId; an order line this supplier did not
                                // quote is skipped, and a supplier line with no matching order
                                // line keeps its defaults but still lands in Items.
                                var supplierOrderLine = quotedSupplierOrderLines.FirstOrDefault(x => orderLine != null && orderLine.Entity != null && x.OrderLineId == orderLine.Entity.OrderLineId);
                                if (supplierOrderLine != null && orderLine != null && orderLine.Entity != null)
                                {
                                    supplierOrderLine.ItemNo = orderLine.Entity.SequenceNumber;
                                    supplierOrderLine.QuantityEnquired = orderLine.Entity.QuantityEnquired;
                                    // At the ordered stage the compared quantity is what was
                                    // ordered; at every other stage, or with no parameter, it is
                                    // what was enquired.
                                    supplierOrderLine.OrderLineQuantity = (this._parameter != null && this._parameter.OrderStage == PurchaseOrderStage.OrderedStage) ? orderLine.Entity.QuantityOrdered : orderLine.Entity.QuantityEnquired;

                                    // Map not quoted information.
                                    supplierOrderLine.HasQuoted = supplierOrderLine.UnitPrice > 0;
                                }
                            }
                            // A line counts as not quoted when its unit price is null or zero but
                            // a quantity was enquired; lines with nothing enquired are not
                            // counted.
                            supplierQuote.IsItemsNotQuoted = quotedSupplierOrderLines.Any(x => x.UnitPrice.GetValueOrDefault() == 0 && x.QuantityEnquired > 0);
                            supplierQuote.NotQuotedItemsCount = quotedSupplierOrderLines.Count(x => x.UnitPrice.GetValueOrDefault() == 0 && x.QuantityEnquired > 0);
                            // Sorted by item number so Items follows the order-line sequence.
                            quotedSupplierOrderLines = quotedSupplierOrderLines.OrderBy(line => line.ItemNo).ToList();
                        }
                        supplierQuote.Items.AddRange(quotedSupplierOrderLines);
                        if (supplierQuote.Items != null && supplierQuote.Items.Any() && supplierQuote.BaseTotalCost != null)
                        {
                            // Sum of line base subtotals, compared with the header total only when
                            // positive.
                            supplierQuote.SupplierOrderLineSubTotal = supplierQuote.Items.Sum(x => x.BaseSubTotal);
                            if (supplierQuote.SupplierOrderLineSubTotal != null && supplierQuote.SupplierOrderLineSubTotal > 0)
                            {
                                // Flags a mismatch when the header total and the summed line
                                // subtotals, each rounded to 2 places, differ by more than 0.05.
                                // Example: header 100.00 against lines summing 99.94 gives 0.06
                                // and flags; 99.96 gives 0.04 and does not.
                                supplierQuote.IsBaseTotalNotMatched = Math.Abs(Math.Round((double)supplierQuote.BaseTotalCost.Value, 2) - Math.Round((double)supplierQuote.Items.Sum(x => x.BaseSubTotal), 2)) > 0.05;
                            }
                        }
                    }
                }
            }
            // UpdateKPI sets IsLowestPrice from all positive quotes, then
            // CalculateMinPriceForSupplier overwrites it using visible quotes only, whenever any
            // visible quote has a positive total.
            UpdateKPI();
            this.CalculateMinPriceForSupplier();
            this.CalculateMinPriceForitem();
        }
        
        /// <summary>
        /// Flags each quote whose base total equals the smallest positive total among visible
        /// quotes, so ties are all flagged. Example: visible 120 and 95 with a hidden 80 gives 95
        /// as lowest, and the hidden 80 is not flagged. When no visible quote has a positive total,
        /// existing flags are left as they are.
        /// </summary>
        private void CalculateMinPriceForSupplier()
        {
            if (this.SupplierQuotes != null && this.SupplierQuotes.Any())
            {
                IEnumerable<SupplierOrderDetailViewModel> notCanceledQuotes = this.SupplierQuotes.Where(x => x.IsVisible == true && x.BaseTotalCost > 0);
                if (notCanceledQuotes != null && notCanceledQuotes.Any())
                {
                    var minSupplierQuoteTotal = notCanceledQuotes.Select(x => x.BaseTotalCost).Min();
                    foreach (var supplierQuote in this.SupplierQuotes)
                    {
                        // Every quote is assigned, hidden ones included, so a hidden quote whose
                        // total equals the minimum is flagged too.
                        supplierQuote.IsLowestPrice = supplierQuote.BaseTotalCost == minSupplierQuoteTotal;
                    }
                }
            }
        }

        /// <summary>
        /// For each order line, collects the matching line from each visible quote and flags those
        /// whose base subtotal equals the smallest positive one. Example: subtotals 0, 40 and 35
        /// give 35 as lowest; the zero line is excluded from the minimum and not flagged. Lines
        /// belonging to hidden quotes keep their previous flag.
        /// </summary>
        private void CalculateMinPriceForitem()
        {
            if (this.OrderLines != null && this.OrderLines.Any() && this.SupplierQuotes != null && this.SupplierQuotes.Any())
            {
                foreach (var orderLine in this.OrderLines)
                {
                    var orderLines = new SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel>();
                    foreach (var quote in this.SupplierQuotes)
                    {
                        if(quote != null && quote.IsVisible && quote.Items != null && quote.Items.Any())
                        {
                            var orderLineQuote = quote.Items.FirstOrDefault(x => x != null && orderLine != null && orderLine.Entity != null && x.OrderLineId == orderLine.Entity.OrderLineId);
                            if (orderLineQuote != null)
                            {
                                orderLines.Add(orderLineQuote);
                            }
                        }
                    }
                    if(orderLines != null && orderLines.Any())
                    {
                        // Casting to decimal? makes Min return null instead of throwing when no
                        // subtotal is positive; comparing against null is then false, so no line
                        // is flagged.
                        var minSubTotal = orderLines.Where(x => x.BaseSubTotal > 0)
                                                .Select(x => (decimal?)x.BaseSubTotal)
                                                .Min();
                        foreach (var supplierOrderLine in orderLines)
                        {
                            supplierOrderLine.IsLowestPrice = (supplierOrderLine.BaseSubTotal == minSubTotal);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Min fields start at int.MaxValue and max fields at 0 so the first qualifying quote
        /// replaces both; if no quote has a positive base total, the min fields stay at
        /// int.MaxValue. A missing freight or ex-works value counts as 0, which pulls that minimum
        /// down to 0.
        /// </summary>
        private void UpdateKPI()
        {
            MinBaseTotal = int.MaxValue;
            MinBaseFreight = int.MaxValue;
            MinExWorks = int.MaxValue;
            MaxBaseTotal = 0;
            MaxBaseFreight = 0;
            MaxExWorks = 0;
            if (this.SupplierQuotes != null && this.SupplierQuotes.Any())
            {
                foreach (var quote in this.SupplierQuotes)
                {
                    if (quote != null && quote.BaseTotalCost > 0)
                    {
                        MinBaseTotal = Math.Min(quote.BaseTotalCost ?? 0, MinBaseTotal);
                        MinBaseFreight = Math.Min(quote.BaseFreightCost ?? 0, MinBaseFreight);
                        MinExWorks = Math.Min(quote.ExWorkDays ?? 0, MinExWorks);

                        MaxBaseTotal = Math.Max(quote.BaseTotalCost ?? 0, MaxBaseTotal);
                        MaxBaseFreight = Math.Max(quote.BaseFreightCost ?? 0, MaxBaseFreight);
                        MaxExWorks = Math.Max(quote.ExWorkDays ?? 0, MaxExWorks);
                    }
                }
                foreach (var item in this.SupplierQuotes)
                {
                    // A null total never equals the minimum, and tied totals are all flagged.
                    item.IsLowestPrice = MinBaseTotal == item.BaseTotalCost;
                }
            }
            // Per order line, marks the cheapest and dearest subtotals across all supplier lines
            // with HasQuoted set, hidden quotes included.
            if (this.OrderLines != null && this.OrderLines.Any() && this.SupplierOrderLines != null && this.SupplierOrderLines.Any())
            {
                foreach (var orderLine in this.OrderLines)
                {
                    decimal cheapestSubTotal = decimal.MaxValue;
                    decimal dearestSubTotal = decimal.MinValue;
                    var quotedSupplierOrderLine = this.SupplierOrderLines.Where(supplierOrderLine => orderLine != null && orderLine.Entity != null
                    && supplierOrderLine != null && supplierOrderLine.Entity != null
                    && supplierOrderLine.Entity.OrderLineId == orderLine.Entity.OrderLineId
                    && supplierOrderLine.HasQuoted == true).ToList();
                    if(quotedSupplierOrderLine != null && quotedSupplierOrderLine.Any())
                    {
                        foreach (var supplierOrderLine in quotedSupplierOrderLine)
                        {
                            if (supplierOrderLine.Entity != null)
                            {
                                cheapestSubTotal = Math.Min(cheapestSubTotal, supplierOrderLine.BaseSubTotal);
                                dearestSubTotal = Math.Max(dearestSubTotal, supplierOrderLine.BaseSubTotal);
                            }
                        }

                        // Equality uses a 0.0001 tolerance; lines without an Entity are compared
                        // as 0.
                        var minSubTotalItems = quotedSupplierOrderLine.Where(x => Math.Abs((x == null || x.Entity == null ? 0M : x.BaseSubTotal) - cheapestSubTotal) < 0.0001M);
                        if (minSubTotalItems != null && minSubTotalItems.Any())
                        {
                            foreach (var minSubTotalItem in minSubTotalItems)
                            {
                                if (minSubTotalItem != null)
                                {
                                    minSubTotalItem.SubTotalKPI = KPI.Min;
                                }
                            }
                        }

                        // Max is assigned after Min, so when all quoted subtotals for a line are
                        // equal, for example a single supplier at 50, those lines end with
                        // KPI.Max.
                        var maxSubTotalItems = quotedSupplierOrderLine.Where(x => Math.Abs((x == null || x.Entity == null ? 0M : x.BaseSubTotal) - dearestSubTotal) < 0.0001M);
                        if (maxSubTotalItems != null && maxSubTotalItems.Any())
                        {
                            foreach (var maxSubTotalItem in maxSubTotalItems)
                            {
                                if (maxSubTotalItem != null)
                                {
                                    maxSubTotalItem.SubTotalKPI = KPI.Max;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cleans the preferred and selected quotes, then the collections and totals, and finally
        /// the base state.
        /// </summary>
        public override void Cleanup()
        {
            if (this.PreferredSupplierQuote != null)
            {
                this.PreferredSupplierQuote.Cleanup();
                this.PreferredSupplierQuote = null;
            }
            if (this.SelectedQuote != null)
            {
                this.SelectedQuote.Cleanup();
                this.SelectedQuote = null;
            }
            CleanupOrderLines();
            CleanupQuotes();
            CleanupTotals();
            base.Cleanup();
        }

        /// <summary>
        /// Zeroes every total and count; ShowTotals stays true while ShowDiscount becomes false.
        /// </summary>
        private void CleanupTotals()
        {
            this.BudgetTotal = 0.0m;
            this.BudgetActual = 0.0m;
            this.MinBaseTotal = 0.0m;
            this.MinBaseFreight = 0.0m;
            this.MinExWorks = 0;
            this.MaxBaseTotal = 0.0m;
            this.MaxBaseFreight = 0.0m;
            this.MaxExWorks = 0;
            this.TotalSuppliers = 0;
            this.VisibleSuppliers = 0;
            this.ShowDiscount = false;
            this.ShowTotals = true;
        }

        /// <summary>
        /// Writes the backing fields directly, so no change notification is raised for OrderLines.
        /// </summary>
        private void CleanupOrderLines()
        {
            if (this._orderLines != null)
            {
                this._orderLines.Cleanup();
                this._orderLines = null;
            }
            if (this._orderLinesDetail != null)
            {
                this._orderLinesDetail.Clear();
                this._orderLinesDetail = null;
            }
        }

        /// <summary>
        /// Handlers are detached before the collection is cleaned so a later visibility change on
        /// an old quote cannot trigger recalculation here. Backing fields are written directly,
        /// raising no change notification.
        /// </summary>
        private void CleanupQuotes()
        {
            if (this._supplierQuotes != null)
            {
                foreach (var supplierQuote in this._supplierQuotes)
                {
                    supplierQuote.VisibilityChanged -= this.SupplierQuoteOnVisiblityChanged;
                }
                this._supplierQuotes.Cleanup();
                this._supplierQuotes = null;
            }
            if (this._supplierOrderLines != null)
            {
                this._supplierOrderLines.Cleanup();
                this._supplierOrderLines = null;
            }
            if (this._supplierOrderLineQuotationDetail != null)
            {
                this._supplierOrderLineQuotationDetail.Clear();
                this._supplierOrderLineQuotationDetail = null;
            }
        }
        #endregion
    }
}
