/*
 * Builds and manages the supplier-quote list for one step of a vessel requisition wizard, using
 * either marketplace supplier records or catalog supplier responses and matching each supplier to
 * the non-deleted order lines in the shared requisition. The host calls SetMarketPlaceSuppliers or
 * SetCatalogSuppliers. Each one builds supplier view models with one quote per order line, sorts
 * them by total cost, restores the preferred supplier held in SharedData, wires the preferred and
 * visibility callbacks, and flags the lowest prices. Visibility changes keep the visible count and
 * the select-all checkbox in step. GoNext writes the suppliers, their quotes and the preferred
 * supplier's item costs back into the shared request.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// All step state that outlives this step goes through SharedData, the requisition wrapper
    /// handed to the constructor and shared with the other wizard steps.
    /// </summary>
    public class AddSupplierDetailsWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Data Members

        /// <summary>
        /// Snapshot of the non-deleted order lines, rebuilt on every CalculateMinPriceForItem call.
        /// </summary>
        private List<VesselInventoryResponseWrapper> _localPartList;
        /// <summary>
        /// The last list given to SetMarketPlaceSuppliers, kept as passed, so it may be null.
        /// </summary>
        private List<BelvitoSupplierDetail> _marketPlaceSuppliers;

        private PartDetailViewModel _partDetail;
        /// <summary>
        /// The collection the view binds to; loading suppliers replaces it with a new instance
        /// instead of editing it in place.
        /// </summary>
        private SpecialisedObservableCollection<BelvitoSupplierDetailViewModel> _supplierDetails;
        private BelvitoSupplierDetailViewModel _selectedSupplier;
        /// <summary>
        /// Written directly in several places so the checkbox can be refreshed without running
        /// SelectAllAction.
        /// </summary>
        private bool _isSelectAll;
        /// <summary>
        /// Count of all loaded suppliers; with 5 suppliers of which 2 are hidden, this is 5 and
        /// VisibleSuppliers is 3.
        /// </summary>
        private int _totalSuppliers;
        private int _visibleSuppliers;

        #endregion

        #region Properties

        public PartDetailViewModel PartDetail
        {
            get
            {
                return _partDetail;
            }
            set
            {
                Set(() => PartDetail, ref _partDetail, value);
            }
        }

        public SpecialisedObservableCollection<BelvitoSupplierDetailViewModel> SupplierDetails
        {
            get
            {
                return _supplierDetails;
            }
            set
            {
                Set(() => SupplierDetails, ref _supplierDetails, value);
            }
        }

        public BelvitoSupplierDetailViewModel SelectedSupplier
        {
            get
            {
                return _selectedSupplier;
            }
            set
            {
                Set(() => SelectedSupplier, ref _selectedSupplier, value);
            }
        }

        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                // Set returns true only when the value really changes, so re-assigning the same
                // value does not touch supplier visibility.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        public int TotalSuppliers
        {
            get
            {
                return _totalSuppliers;
            }
            set
            {
                Set(() => TotalSuppliers, ref _totalSuppliers, value);
            }
        }

        public int VisibleSuppliers
        {
            get
            {
                return _visibleSuppliers;
            }
            set
            {
                Set(() => VisibleSuppliers, ref _visibleSuppliers, value);
            }
        }

        public String SparePartTypeLabel
        {
            get
            {
                // The label depends on the order type: vessel consumable orders show "Consumable
                // Quality", all other types show "Spare Part Type".
                return SharedData.OrderType == PurchaseOrderType.VesselConsumable ? "Consumable Quality" : "Spare Part Type";
            }
        }

        public DateTime SupplierOrderValidTillDate
        {
            get
            {
                // Recomputed on every read from the current local time, so it moves forward while
                // the step stays open.
                return DateTime.Now.AddDays(30);
            }
        }

        #endregion

        #region Commands

        private RelayCommand<string> _getVesselPartDetailCommand;
        public RelayCommand<string> GetVesselPartDetailCommand
        {
            get
            {
                // Created on first use and cached until Cleanup clears the field, after which the
                // next read creates a new command.
                return _getVesselPartDetailCommand ?? (_getVesselPartDetailCommand = new RelayCommand<string>(GetVesselPartDetail));
            }
        }

        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion

        #region Constructors

        public AddSupplierDetailsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, int index)
            : base(context, "Supplier Details", raiseCommandChangesAction, sharedObject, index)
        {
            // Keeps the shared requisition that every loader and GoNext reads from and writes to.
            SharedData = sharedObject;
        }

        /// <summary>
        /// Design-time constructor: it has a design navigation context, no shared object, and the
        /// index of the SupplierDetails step, and it loads sample data only in design mode.
        /// </summary>
        public AddSupplierDetailsWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Supplier Details", null, null, (int)CreateVesselReq.SupplierDetails)
        {
            if (IsInDesignMode == true)
            {
                GetDummyDataForSupplierDetail();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// When SupplierDetails is null or empty, only MarketPlaceSuppliers is written, so the
        /// entity's BelvitoSuppliers and PrefferedSupplier keep whatever an earlier pass stored.
        /// </summary>
        public override void GoNext()
        {
            if (SupplierDetails != null && SupplierDetails.Any())
            {
                // Maps each supplier view model to a contract record, storing TotalCost as
                // SupplierLocalCurrencyTotalCost. Every supplier here needs a non-null
                // ProductQuotes, because Select is called on it directly.
                SharedData.Entity.BelvitoSuppliers = SupplierDetails.Select(x => new BelvitoSupplierDetail
                {
                    SupplierId = x.SupplierId,
                    BelvitoMerchantId = x.BelvitoMerchantId,
                    SupplierCurrency = x.SupplierCurrency,
                    IsCompleteQuote = x.IsCompleteQuote,
                    SupplierLocalCurrencyTotalCost = x.TotalCost,
                    SparePartTypeId = x.SparePartTypeId,
                    ExWorksCountryCode = x.ExWorksCountryCode,
                    IsHazardous = x.IsHazardous,
                    LeadTime = x.LeadTime,
                    PortId = x.PortId,
                    PreferredSupplier = x.PreferredSupplier,
                    PreferredSupplierReason = x.PreferredSupplierReason,
                    IsMarketPlaceSupplier = x.IsMarketPlaceSupplier,
                    IsCatalogSupplier = x.IsCatalogSupplier,
                    IsDefaultSupplier = x.IsDefaultSupplier,
                    NumberOfItemsQuoted = x.NumberOfItemsQuoted,
                    SupplierProductQuote = x.ProductQuotes.Select(y =>
                          new BelvitoProductSupplierQuote
                          {
                              VivId = y.VivId,
                              BelvitoProductId = y.BelvitoProductId,
                              SupplierLocalCurrencyUnitCost = y.SupplierLocalCurrencyUnitCost,
                              CatalogItemId = y.CatalogItemId
                          }).ToList()
                }).ToList();

                // The first supplier flagged as preferred is used. When a supplier is chosen,
                // OnPreferredSupplierChanged clears the flag on the others.
                var preferredSupplier = SupplierDetails.FirstOrDefault(x => x.PreferredSupplier);
                if (preferredSupplier != null)
                {
                    SharedData.PrefferedSupplier = preferredSupplier;

                    // Each order line, deleted ones included, is matched to a preferred-supplier
                    // quote by VesselInventoryId against VivId, or else by CatalogueItemId against
                    // CatalogItemId. For example, a line with VesselInventoryId "A" and a quote
                    // with VivId "A" and BaseSubTotal 400 gets SupplierBaseCost 400. Lines with no
                    // match keep their old cost.
                    SharedData.PartList.ToList().ForEach(x =>
                    {
                        BelvitoProductSupplierQuoteViewModel productQuote = null;

                        if (!string.IsNullOrWhiteSpace(x.VesselInventoryId))
                        {
                            productQuote = preferredSupplier.ProductQuotes.FirstOrDefault(y => x.VesselInventoryId == y.VivId);
                        }
                        else if (!string.IsNullOrWhiteSpace(x.CatalogueItemId))
                        {
                            productQuote = preferredSupplier.ProductQuotes.FirstOrDefault(y => x.CatalogueItemId == y.CatalogItemId);
                        }

                        if (productQuote != null)
                        {
                            x.SupplierBaseCost = productQuote.BaseSubTotal;
                        }
                    }
                    );

                }
                else
                {
                    // Clears a preferred supplier left over from an earlier pass when no supplier
                    // is flagged now.
                    SharedData.PrefferedSupplier = null;
                }
            }
            // Runs on every call, even when SupplierDetails is null, so the shared copy always
            // mirrors this step's list.
            SharedData.MarketPlaceSuppliers = SupplierDetails;

        }

        /// <summary>
        /// A null list leaves SupplierDetails as it was. The auto-preferred rule below then looks
        /// at whatever list SupplierDetails holds, which may come from an earlier load.
        /// </summary>
        public void SetMarketPlaceSuppliers(List<BelvitoSupplierDetail> marketPlaceSupplierList)
        {
            _marketPlaceSuppliers = marketPlaceSupplierList;

            if (_marketPlaceSuppliers != null)
            {
                // Each record is wrapped with the port name and expected port id taken from
                // SharedData rather than from the record itself.
                var supplierDetailsViewModel = new SpecialisedObservableCollection<BelvitoSupplierDetailViewModel>(NavigationContext, _marketPlaceSuppliers.Select(x => new BelvitoSupplierDetailViewModel(x, NavigationContext, false) { PortName = SharedData.PortName, PortId = SharedData.ExpectedPortId }));
                SetMarketPlaceSupplierProductQuote(supplierDetailsViewModel);
            }

            // A single supplier becomes preferred automatically only when the marketplace catalog
            // is available and SharedData holds no preferred supplier yet, so a choice the user
            // already made is not overwritten.
            if (SupplierDetails != null && SupplierDetails.Count == 1 && SharedData != null && SharedData.IsMarketPlaceCatalogAvailable && SharedData.PrefferedSupplier == null)
            {
                var supplier = SupplierDetails.FirstOrDefault();
                if (supplier != null)
                {
                    supplier.PreferredSupplier = true;
                    supplier.PreferredSupplierReason = "Marketplace Supplier";
                }
            }
        }

        /// <summary>
        /// Catalog counterpart of SetMarketPlaceSuppliers. Here the single-supplier rule does not
        /// depend on IsMarketPlaceCatalogAvailable.
        /// </summary>
        public void SetCatalogSuppliers(List<EvraTo.Framework.Common.Model.Catalogue.CatalogSupplierResponse> catalogSupplierList)
        {
            if (catalogSupplierList != null)
            {
                SetCatalogItemQuote(catalogSupplierList);
            }

            if (SupplierDetails != null && SupplierDetails.Count == 1 && SharedData != null && SharedData.PrefferedSupplier == null)
            {
                var supplier = SupplierDetails.FirstOrDefault();
                if (supplier != null)
                {
                    supplier.PreferredSupplier = true;
                    supplier.PreferredSupplierReason = "Catalog Supplier";
                }
            }
        }

        /// <summary>
        /// OnPreferredSupplierChanged
        /// </summary>
        /// <param name="supplier"></param>
        private void OnPreferredSupplierChanged(BelvitoSupplierDetailViewModel supplier)
        {
            // Assigned as the PreferredSupplierChanged callback of every supplier. It clears the
            // flag and reason on every supplier whose SupplierId differs from the chosen one. The
            // chosen supplier, and any supplier sharing its SupplierId, are left untouched.
            if (SupplierDetails != null && SupplierDetails.Any())
            {
                SupplierDetails.ToList().ForEach(x =>
                {
                    if (x.SupplierId != supplier.SupplierId)
                    {
                        if (x.PreferredSupplier)
                        {
                            x.PreferredSupplier = false;
                            x.PreferredSupplierReason = null;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Sets the product quotes of the market place suppliers
        /// </summary>
        private void SetMarketPlaceSupplierProductQuote(SpecialisedObservableCollection<BelvitoSupplierDetailViewModel> belvitoSupplierDetails)
        {
            // A deferred query: it is evaluated again each time it is enumerated below, so it
            // reflects the part list at that moment.
            var parts = SharedData.PartList.Where(x => !x.IsDeleted);
            if (belvitoSupplierDetails != null && belvitoSupplierDetails.Any())
            {
                belvitoSupplierDetails.ToList().ForEach(supplier =>
                {
                    // Suppliers whose record has no SupplierProductQuote get no quote list built
                    // here.
                    if (supplier.Entity.SupplierProductQuote != null && parts != null)
                    {
                        supplier.ProductQuotes = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>(NavigationContext);
                        parts.ToList().ForEach(part =>
                        {
                            BelvitoProductSupplierQuote supplierItemquote = null;
                            // One quote is created per order line whether or not the supplier
                            // quoted it; lines without a match keep unset costs. Convert.ToInt32
                            // returns 0 for a null CatalogItemSourceId and throws on non-numeric
                            // text.
                            BelvitoProductSupplierQuoteViewModel supplierQuote = new BelvitoProductSupplierQuoteViewModel(NavigationContext)
                            {
                                VivId = part.VesselInventoryId,
                                SequenceNumber = part.OrderLineNumber,
                                OrderLineQuantity = part.QuantityRequired,
                                CatalogItemId = part.CatalogueItemId,
                                BelvitoProductId = Convert.ToInt32(part.CatalogItemSourceId)
                            };

                            // Matching compares strings, so BelvitoProductId 42 matches "42" but
                            // not "042".
                            supplierItemquote = supplier.Entity.SupplierProductQuote.FirstOrDefault(x => x.BelvitoProductId.ToString() == part.CatalogItemSourceId);

                            if (supplierItemquote != null)
                            {
                                supplierQuote.BaseCurrencyUnitCost = supplierItemquote.BaseCurrencyUnitCost;
                                supplierQuote.SupplierLocalCurrencyUnitCost = supplierItemquote.SupplierLocalCurrencyUnitCost;
                            }
                            RaisePropertyChanged(() => supplierQuote.HasQuoted);

                            // Every item quote takes the lead time of its supplier.
                            supplierQuote.LeadTime = supplier.LeadTime;

                            supplier.ProductQuotes.Add(supplierQuote);

                        });
                    }

                    // The marketplace flag comes from SharedData and is the same for every
                    // supplier, not read from each record.
                    supplier.IsMarketPlaceSupplier = SharedData.HasMarketPlaceSuppliers;
                    supplier.VisibilityChanged += SupplierQuoteOnVisiblityChanged;

                    if (supplier.ProductQuotes != null)
                    {
                        supplier.ProductQuotes.OrderBy(x => x.SequenceNumber).ToList();
                    }

                    // These run once the supplier's quote list is filled and before the list is
                    // sorted by TotalCost below.
                    supplier.SetIsItemsNotQuoted();
                    supplier.SetNotQuotedItemsCount();
                    supplier.CalculateBaseTotalCost();
                    supplier.CalculateTotalCost();
                });

                // Cheapest first, with ties broken by name: totals 500 "B", 500 "A" and 300 "C"
                // give the order C, A, B.
                SupplierDetails = new SpecialisedObservableCollection<BelvitoSupplierDetailViewModel>(NavigationContext, belvitoSupplierDetails.OrderBy(x => x.TotalCost).ThenBy(y => y.SupplierName));
                // if sharedData contains prefferedsupplier set as checked
                if (SupplierDetails != null && SupplierDetails.Any())
                {
                    // Restores the preferred flag and reason by SupplierId, for example when the
                    // user comes back to this step after leaving it.
                    if (SharedData.PrefferedSupplier != null)
                    {
                        var preferredSupplier = SupplierDetails.FirstOrDefault(x => x.SupplierId == SharedData.PrefferedSupplier.SupplierId);
                        if (preferredSupplier != null)
                        {
                            preferredSupplier.PreferredSupplier = SharedData.PrefferedSupplier.PreferredSupplier;
                            preferredSupplier.PreferredSupplierReason = SharedData.PrefferedSupplier.PreferredSupplierReason;
                        }
                    }


                    // attach event after set defaultAsSupplierQuote 
                    SupplierDetails.ToList().ForEach(x =>
                    {
                        // Assigned with "=" rather than "+=", so reloading replaces the callback
                        // instead of stacking it.
                        x.PreferredSupplierChanged = OnPreferredSupplierChanged;
                        x.SetStartMarkDirty();
                    });

                    // The select-all state is written to the field and then raised by hand, so the
                    // checkbox updates without SelectAllAction changing any supplier's visibility.
                    TotalSuppliers = SupplierDetails.Count;
                    VisibleSuppliers = SupplierDetails.Count(x => x.IsVisible);
                    _isSelectAll = !SupplierDetails.Any(x => !x.IsVisible);
                    RaisePropertyChanged(() => IsSelectAll);

                    // Runs after sorting and after visibility is known, because the supplier
                    // minimum only counts visible suppliers.
                    CalculateMinPriceForSupplier();
                    CalculateMinPriceForItem();
                }
            }
        }

        /// <summary>
        /// GetVesselPartDetail
        /// </summary>
        /// <param name="vesselPartId"></param>
        private void GetVesselPartDetail(string vesselPartId)
        {
            // Blank or null ids are ignored, and the load is started without being awaited.
            if (!string.IsNullOrWhiteSpace(vesselPartId))
            {
                var for_results = GetVesselPartDetailAsync(vesselPartId);
            }
        }

        private async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            // Every AddIsBusy is paired with the RemoveIsBusy in finally, so the busy state is
            // released even if the call fails.
            AddIsBusy();

            // Releases the previous token before creating a new one, so each request runs with its
            // own token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.Purchasing.PartDetail partdetails = null;
            try
            {
                // Cancellation is swallowed, leaving partdetails null so PartDetail stays
                // unchanged. Other exceptions leave the task faulted once the busy state is
                // removed.
                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest { VesselPartId = vesselPartId }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (partdetails != null)
            {
                // The barcode text is "SPK" followed by the part id, so VesselPartId "123" gives
                // "SPK123".
                PartDetail = new PartDetailViewModel(partdetails, this.NavigationContext)
                {
                    BarcodeText = "SPK" + (partdetails != null ? partdetails.VesselPartId : string.Empty)
                };
            }
            else
            {
                partdetails = new EvraTo.DataServices.Shared.Contracts.Purchasing.PartDetail();
            }
        }

        /// <summary>
        /// Sample data for the designer: two suppliers with fixed prices, loaded through the same
        /// visibility, count and supplier-minimum steps. The item-level minimum is skipped because
        /// there is no SharedData.
        /// </summary>
        private void GetDummyDataForSupplierDetail()
        {
            const int unitPriceA = 1200;
            const int unitPriceB = 1000;
            const int unitPriceC = 100;
            const int unitPriceD = 200;
            var supplierList = new List<BelvitoSupplierDetailViewModel>
             {
                 new BelvitoSupplierDetailViewModel
                 {
                     SupplierName = "Northwind Chandlers Ltd",
                     SupplierCurrency = "USD",
                     ProductQuotes = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>(NavigationContext, new List<BelvitoProductSupplierQuoteViewModel>
                     {
                         new BelvitoProductSupplierQuoteViewModel             //ADRA00007546
                          {
                             VivId = "ADRA00007546",
                             SequenceNumber = 2,
                             BaseCurrencyUnitCost = unitPriceA,
                             SupplierLocalCurrencyUnitCost = unitPriceB,
                             OrderLineQuantity = 4
                         }
                     })
                 },
                 new BelvitoSupplierDetailViewModel
                 {
                     SupplierName = "Harbour Provisions Ltd",
                     SupplierCurrency = "EUR",
                     ProductQuotes = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>(NavigationContext, new List<BelvitoProductSupplierQuoteViewModel>
                     {
                         new BelvitoProductSupplierQuoteViewModel             //ADRA00007546
                         {
                             VivId = "ADRA00007546",
                             SequenceNumber = 2,
                             BaseCurrencyUnitCost = unitPriceA,
                             SupplierLocalCurrencyUnitCost = unitPriceB,
                             OrderLineQuantity = 1
                         },
                          new BelvitoProductSupplierQuoteViewModel             //ADRA00012276
                          {
                              VivId = "ADRA00012276",
                              SequenceNumber = 1,
                              BaseCurrencyUnitCost = unitPriceC,
                              SupplierLocalCurrencyUnitCost = unitPriceD,
                              OrderLineQuantity = 4
                          }
                     })

                 }
             };

            // Sample suppliers are not sorted by cost and get no preferred-supplier callback.
            SupplierDetails = new SpecialisedObservableCollection<BelvitoSupplierDetailViewModel>(NavigationContext, supplierList);

            foreach (var supplier in SupplierDetails)
            {
                supplier.VisibilityChanged += SupplierQuoteOnVisiblityChanged;
                supplier.ProductQuotes.OrderBy(x => x.SequenceNumber).ToList();
                supplier.SetIsItemsNotQuoted();
                supplier.SetNotQuotedItemsCount();
                supplier.CalculateBaseTotalCost();
                supplier.CalculateTotalCost();
            }

            TotalSuppliers = SupplierDetails.Count;
            VisibleSuppliers = SupplierDetails.Count(x => x.IsVisible);
            _isSelectAll = !SupplierDetails.Any(x => !x.IsVisible);
            RaisePropertyChanged(() => IsSelectAll);

            CalculateMinPriceForSupplier();
        }

        /// <summary>
        /// Finds the minimum BaseTotalCost among visible suppliers whose cost is above zero, then
        /// flags every supplier, hidden ones included, whose cost equals that minimum. For visible
        /// costs 0, 800 and 650 and a hidden 650, both 650s are flagged. If no supplier qualifies,
        /// the existing flags stay as they are.
        /// </summary>
        private void CalculateMinPriceForSupplier()
        {
            if (SupplierDetails != null && SupplierDetails.Any())
            {
                var filterSupplier = SupplierDetails.Where(x => x.IsVisible && x.BaseTotalCost > decimal.Zero);
                if (filterSupplier != null && filterSupplier.Any())
                {
                    var min = filterSupplier.Select(x => (decimal?)x.BaseTotalCost).Min();
                    foreach (var item in SupplierDetails)
                    {
                        item.IsLowestPrice = (min.HasValue && item.BaseTotalCost == min.Value);
                    }
                }
            }
        }

        /// <summary>
        /// For each non-deleted order line, takes the first quote from each supplier whose
        /// BelvitoProductId, as a string, equals the line's CatalogItemSourceId, ignoring
        /// visibility. Only quotes with a positive BaseSubTotal count toward the minimum: subtotals
        /// 0, 120 and 90 flag the 90. If all are 0, the minimum is null and every flag is set to
        /// false.
        /// </summary>
        private void CalculateMinPriceForItem()
        {
            _localPartList = SharedData.PartList.Where(x => !x.IsDeleted).ToList();
            if (_localPartList != null && _localPartList.Any() && SupplierDetails != null && SupplierDetails.Any())
            {
                foreach (var orderLine in _localPartList)
                {
                    SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel> productSuppliers = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>();
                    foreach (var supplier in SupplierDetails)
                    {
                        if (supplier != null && supplier.ProductQuotes != null && supplier.ProductQuotes.Any())
                        {
                            var productQuote = supplier.ProductQuotes.Where(x => x != null && orderLine != null && x.BelvitoProductId.ToString() == orderLine.CatalogItemSourceId).FirstOrDefault();
                            if (productQuote != null)
                            {
                                productSuppliers.Add(productQuote);
                            }
                        }
                    }

                    if (productSuppliers != null && productSuppliers.Any())
                    {
                        var min = productSuppliers.Where(x => x.BaseSubTotal > decimal.Zero).Select(x => (decimal?)x.BaseSubTotal).Min();
                        foreach (var item in productSuppliers)
                        {
                            item.IsLowestPrice = (min.HasValue && item.BaseSubTotal == min.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each visibility change raises VisibilityChanged, which recounts the visible suppliers
        /// through SupplierQuoteOnVisiblityChanged.
        /// </summary>
        private void SelectAllAction()
        {
            if (SupplierDetails != null && SupplierDetails.Any())
            {
                if (IsSelectAll)
                {
                    SupplierDetails.ToList().ForEach(x => x.IsVisible = true);
                    // Assigning the value it already holds makes Set return false, so this does
                    // not run SelectAllAction again.
                    IsSelectAll = true;
                }
                else
                {
                    SupplierDetails.ToList().ForEach(x => x.IsVisible = false);
                }
            }
        }

        /// <summary>
        /// Handler attached to every supplier when it is loaded. Select-all becomes true only when
        /// no supplier is hidden, and a selected supplier that gets hidden is deselected.
        /// </summary>
        private void SupplierQuoteOnVisiblityChanged(object sender, EventArgs eventArgument)
        {
            VisibleSuppliers = SupplierDetails.Count(Filter);
            _isSelectAll = !SupplierDetails.Where(x => x.IsVisible == false).Any();
            RaisePropertyChanged(() => IsSelectAll);

            if (SelectedSupplier != null && SelectedSupplier.IsVisible == false)
            {
                SelectedSupplier = null;
            }
        }

        private bool Filter(BelvitoSupplierDetailViewModel item)
        {
            // Skips null entries and hidden suppliers.
            return item != null && item.IsVisible;
        }

        /// <summary>
        /// Check whether any preferred supplier with no reasons
        /// </summary>
        public bool CheckPreferredSupplier()
        {
            return !SupplierDetails.Any(x => x.PreferredSupplier && string.IsNullOrWhiteSpace(x.PreferredSupplierReason)) ? true : false;
        }

        /// <summary>
        /// To set quote items in catalog supplier detail view model
        /// </summary>
        /// <param name="catalogSuppliers"></param>
        private void SetCatalogItemQuote(List<EvraTo.Framework.Common.Model.Catalogue.CatalogSupplierResponse> catalogSuppliers)
        {
            var parts = SharedData.PartList.Where(x => !x.IsDeleted);
            List<BelvitoSupplierDetailViewModel> supplierDetailsViewModel = null;

            if (catalogSuppliers != null && catalogSuppliers.Any())
            {
                supplierDetailsViewModel = new List<BelvitoSupplierDetailViewModel>();

                foreach (var s in catalogSuppliers)
                {
                    // A null or NotRated rating becomes 0; any other rating is the integer parsed
                    // from its enum description. A missing lead time defaults to "1".
                    var catalogSupplierDetail = new BelvitoSupplierDetail
                    {
                        SupplierId = s.SupplierId,
                        SupplierName = s.SupplierName,
                        SupplierCurrency = s.SupplierCurrency,
                        ExWorksCountryCode = s.ExWorksCountryCode,
                        ExWorksCountry = s.ExWorksCountry,
                        PortName = s.PortName,
                        SupplierRating = s.SupplierRating == null || s.SupplierRating == SupplierRating.NotRated ? 0 : Convert.ToInt32(EnumsHelper.GetDescription(s.SupplierRating.Value)),
                        BaseCurrency = s.BaseCurrency,
                        PortId = s.PortId,
                        LeadTime = s.LeadTime != null ? s.LeadTime : "1",
                        QualityStandard = s.QualityDescription,
                        IsCatalogSupplier = true
                    };
                    var supplierModel = new BelvitoSupplierDetailViewModel(catalogSupplierDetail, NavigationContext, false);

                    supplierDetailsViewModel.Add(supplierModel);

                    // Suppliers with no CatalogItemQuoteDetail get no quote list built here.
                    if (s.CatalogItemQuoteDetail != null && parts != null)
                    {
                        supplierModel.ProductQuotes = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>(NavigationContext);

                        parts.ToList().ForEach(part =>
                        {
                            BelvitoProductSupplierQuoteViewModel supplierQuote = new BelvitoProductSupplierQuoteViewModel(new BelvitoProductSupplierQuote
                            {
                                VivId = part.VesselInventoryId,
                                CatalogItemId = part.CatalogueItemId
                            }, NavigationContext)
                            {
                                SequenceNumber = part.OrderLineNumber,
                                OrderLineQuantity = part.QuantityRequired
                            };

                            // Catalog quotes are matched by CidId against the order line's
                            // CatalogueItemId, not by the product source id used on the
                            // marketplace path.
                            var supplierItemquote = s.CatalogItemQuoteDetail.FirstOrDefault(x => x.CidId == part.CatalogueItemId);
                            if (supplierItemquote != null)
                            {
                                // Here the lead time is set per item from ExWorks, while the
                                // marketplace path copies the supplier's lead time.
                                supplierQuote.LeadTime = Convert.ToString(supplierItemquote.ExWorks);
                                supplierQuote.BaseCurrencyUnitCost = supplierItemquote.BaseCurrencyUnitCost;
                                supplierQuote.SupplierLocalCurrencyUnitCost = supplierItemquote.SupplierCurrencyUnitCost;
                            }
                            RaisePropertyChanged(() => supplierQuote.HasQuoted);

                            supplierModel.ProductQuotes.Add(supplierQuote);
                        });
                    }

                    supplierModel.VisibilityChanged += SupplierQuoteOnVisiblityChanged;

                    if (supplierModel.ProductQuotes != null)
                    {
                        supplierModel.ProductQuotes.OrderBy(x => x.SequenceNumber).ToList();
                    }

                    supplierModel.SetIsItemsNotQuoted();
                    supplierModel.SetNotQuotedItemsCount();
                    supplierModel.CalculateBaseTotalCost();
                    supplierModel.CalculateTotalCost();
                }

                // When no response yields a supplier, SupplierDetails keeps its earlier list and
                // the steps below run on that list.
                if (supplierDetailsViewModel != null && supplierDetailsViewModel.Any())
                {
                    SupplierDetails = new SpecialisedObservableCollection<BelvitoSupplierDetailViewModel>(NavigationContext, supplierDetailsViewModel.OrderBy(x => x.TotalCost).ThenBy(y => y.SupplierName));
                }

                // if sharedData contains prefferedsupplier set as checked
                if (SupplierDetails != null && SupplierDetails.Any())
                {
                    if (SharedData.PrefferedSupplier != null)
                    {
                        var preferredSupplier = SupplierDetails.FirstOrDefault(x => x.SupplierId == SharedData.PrefferedSupplier.SupplierId);
                        if (preferredSupplier != null)
                        {
                            preferredSupplier.PreferredSupplier = SharedData.PrefferedSupplier.PreferredSupplier;
                            preferredSupplier.PreferredSupplierReason = SharedData.PrefferedSupplier.PreferredSupplierReason;
                        }
                    }


                    // attach event after set defaultAsSupplierQuote 
                    SupplierDetails.ToList().ForEach(x =>
                    {
                        x.PreferredSupplierChanged = OnPreferredSupplierChanged;
                        x.SetStartMarkDirty();
                    });

                    TotalSuppliers = SupplierDetails.Count;
                    VisibleSuppliers = SupplierDetails.Count(x => x.IsVisible);
                    _isSelectAll = !SupplierDetails.Any(x => !x.IsVisible);
                    RaisePropertyChanged(() => IsSelectAll);

                    CalculateMinPriceForSupplier();
                    CalculateMinPriceForItem();
                }

            }
        }

        #endregion

        /// <summary>
        /// Navigates only when a component id is present, passing the vessel id as the menu
        /// identifier together with the component's system area and id.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                UserMenuItem menu = new UserMenuItem
                {
                    Identifier = SharedData.VesselId,
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SharedData.ComponentDetails.SystemAreaId, SharedData.ComponentDetails.ComponentId, null, menu);
            }
        }

        /// <summary>
        /// Each child is cleaned up before its reference is cleared. Clearing the command fields
        /// makes the getters create new commands on their next read, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (PartDetail != null)
            {
                PartDetail.Cleanup();
                PartDetail = null;
            }

            if (SupplierDetails != null)
            {
                SupplierDetails.Cleanup();
                SupplierDetails = null;
            }

            if (SelectedSupplier != null)
            {
                SelectedSupplier.Cleanup();
                SelectedSupplier = null;
            }

            _getVesselPartDetailCommand = null;
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
    }
}
