/*
 * Keeps the side panel's data for one inventory item: its details, its stock spread over storage
 * locations with quantity totals by condition, and its alternative part numbers. Refresh loads the
 * item by the response's VivId from the vessel core API and wraps the result and its child lists
 * in view models. Reset and Cleanup call Cleanup on each child view model and then drop it, and
 * Cleanup hands over to the base class last. The parameterless constructor fills in sample data
 * only in design mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdate
{
    /// <summary>
    /// Represents a view model for the side detail view of an inventory location.
    /// </summary>
    public class InventoryLocationSideDetailViewModel : BaseDetailsViewModel<InventoryDetailResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Wraps the fetched InventoryDetail. After a Refresh that returns normally it is never
        /// null, because a failed or skipped fetch still sets an empty view model here.
        /// </summary>
        private InventoryDetailViewModel _inventoryDetails;
        private SpecialisedObservableCollection<InventoryStockDetailsViewModel> _stockLocationList;
        /// <summary>
        /// These four totals are derived from StockLocationList whenever that list is built.
        /// Nothing recomputes them when a single row changes later.
        /// </summary>
        private int _newTotalQuantity;
        private int _reconditionedTotalQuantity;
        private int _usedTotalQuantity;
        private int _totalQuantity;
        /// <summary>
        /// Stays null when the item has no alternative part numbers, so bindings must allow a
        /// missing collection rather than an empty one.
        /// </summary>
        private SpecialisedObservableCollection<AlternativePartNumberViewModel> _alternativePartNumbers;
        #endregion

        #region ViewModel Properties
        /// <summary>
        /// Gets or sets the inventory details.
        /// </summary>

        public InventoryDetailViewModel InventoryDetails
        {
            get { return _inventoryDetails; }
            set { Set(() => InventoryDetails, ref _inventoryDetails, value); }
        }

        /// <summary>
        /// Gets or sets the stock location list.
        /// </summary>

        public SpecialisedObservableCollection<InventoryStockDetailsViewModel> StockLocationList
        {
            get { return _stockLocationList; }
            set { Set(() => StockLocationList, ref _stockLocationList, value); }
        }

        /// <summary>
        /// Gets or sets the total quantity of items stored in new condition.
        /// </summary>

        public int NewTotalQuantity
        {
            get { return _newTotalQuantity; }
            set { Set(() => NewTotalQuantity, ref _newTotalQuantity, value); }
        }

        /// <summary>
        /// Gets or sets the total quantity of items stored in reconditioned condition.
        /// </summary>

        public int ReconditionedTotalQuantity
        {
            get { return _reconditionedTotalQuantity; }
            set { Set(() => ReconditionedTotalQuantity, ref _reconditionedTotalQuantity, value); }
        }

        /// <summary>
        /// Gets or sets the total quantity of items stored in used condition.
        /// </summary>

        public int UsedTotalQuantity
        {
            get { return _usedTotalQuantity; }
            set { Set(() => UsedTotalQuantity, ref _usedTotalQuantity, value); }
        }

        /// <summary>
        /// Gets or sets the total quantity of items.
        /// </summary>

        public int TotalQuantity
        {
            get { return _totalQuantity; }
            set { Set(() => TotalQuantity, ref _totalQuantity, value); }
        }

        /// <summary>
        /// Gets or sets the alternative part numbers.
        /// </summary>

        public SpecialisedObservableCollection<AlternativePartNumberViewModel> AlternativePartNumbers
        {
            get { return _alternativePartNumbers; }
            set { Set(() => AlternativePartNumbers, ref _alternativePartNumbers, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public InventoryLocationSideDetailViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            // Visibility is fixed by the caller at construction, not by whether any data has
            // loaded.
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Design time constructor
        /// </summary>
        public InventoryLocationSideDetailViewModel() : base(NavigationContext.DesignContext())
        {
            IsVisible = true;
            // Outside design mode this constructor leaves every collection and total at its
            // default, so no sample data reaches a running app.
            if (IsInDesignMode)
            {
                INavigationContext context = NavigationContext.DesignContext();
                InventoryDetails = new InventoryDetailViewModel(new InventoryDetail()
                {
                    VesselInventoryName = "Ball Bearing",
                    MakerReferenceNumber = "233/454",
                    PlateSheetNumber = "A71",
                    DrawingPosition = "2445A-85",
                    MappedComponents = new List<string>() { "ME Alpha Lubricator Booster Pump No.1 & El.Motor", "Main Engine", "Dishwaher", "ME Cyliner" },
                    AlternativePartNumber = new List<AlternativePartNumber>() {
                        new AlternativePartNumber(){
                            MlaName = "NATO",
                            ApnValue = "N11"
                        }, new AlternativePartNumber(){
                            MlaName = "SKU",
                            ApnValue = "S11"
                        }
                    }
                }, context);

                // The single sample row has a null reconditioned quantity, so the null handling in
                // the sums below can be seen at design time.
                StockLocationList = new SpecialisedObservableCollection<InventoryStockDetailsViewModel>(context, new List<InventoryStockDetailsViewModel>()
                {
                    new InventoryStockDetailsViewModel(new InventoryStockDetails(){
                        LocationName = "Bridge",
                        NewStockQuantity = 2,
                        ReconditionedQuantity = null,
                        UsedStockQuantity = 5
                    }, context)
                });

                // Worked example with the sample row: new 2, reconditioned null, used 5 gives
                // NewTotalQuantity 2, ReconditionedTotalQuantity 0 and UsedTotalQuantity 5.
                NewTotalQuantity = StockLocationList.Sum(x => x.NewStockQuantity.GetValueOrDefault());
                ReconditionedTotalQuantity = StockLocationList.Sum(x => x.ReconditionedQuantity.GetValueOrDefault());
                UsedTotalQuantity = StockLocationList.Sum(x => x.UsedStockQuantity.GetValueOrDefault());
                // TotalQuantity adds up each row's own TotalQuantity rather than the three
                // condition totals above, so the two figures agree only if each row's total
                // matches its parts.
                TotalQuantity = StockLocationList.Sum(x => x.TotalQuantity);
                if (InventoryDetails != null && InventoryDetails.Entity.AlternativePartNumber != null && InventoryDetails.Entity.AlternativePartNumber.Any())
                {
                    // Built from the NavigationContext property, not the local design context
                    // created above.
                    AlternativePartNumbers = new SpecialisedObservableCollection<AlternativePartNumberViewModel>(NavigationContext, InventoryDetails.Entity.AlternativePartNumber.Select(x => new AlternativePartNumberViewModel(x, NavigationContext, false)));
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// <inheritdoc cref="BaseViewModel.Reset"/>
        /// </summary>
        protected override void Reset()
        {
            // Reset releases the details view model, the stock and alternative part number
            // collections, and clears the totals.
            if (InventoryDetails != null)
            {
                // Cleanup is called before the reference is dropped, so the child can release its
                // own resources before it is discarded.
                InventoryDetails.Cleanup();
                InventoryDetails = null;
            }

            if (StockLocationList != null)
            {
                StockLocationList.Cleanup();
                StockLocationList = null;
            }

            if (AlternativePartNumbers != null)
            {
                AlternativePartNumbers.Cleanup();
                AlternativePartNumbers = null;
            }

            NewTotalQuantity = 0;
            ReconditionedTotalQuantity = 0;
            UsedTotalQuantity = 0;
            TotalQuantity = 0;
        }

        /// <summary>
        /// <inheritdoc cref="BaseDetailsViewModel{T}.Refresh(T, CancellationToken)"/>
        /// </summary>
        protected override async Task Refresh(InventoryDetailResponseViewModel entity, CancellationToken token)
        {
            // Stays null if the entity or its VivId is missing or the request is cancelled, which
            // sends control to the empty-details branch below.
            InventoryDetail inventoryDetails = null;

            try
            {
                // A blank or whitespace VivId skips the service call entirely rather than sending
                // an empty id.
                if (entity != null && !string.IsNullOrWhiteSpace(entity.VivId))
                {
                    // The token is passed to the service, so a cancelled load ends here. Only
                    // OperationCanceledException is caught; any other failure from the call
                    // propagates out of Refresh.
                    inventoryDetails = await VMService.DataService.VesselServiceCoreAPI.GetInventoryDetail(entity.VivId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //OperationCanceledException may be thrown if the task has been cancelled
            }

            // A null result covers a missing id, a cancellation and a service that returned
            // nothing.
            if (inventoryDetails != null)
            {
                InventoryDetails = new InventoryDetailViewModel(inventoryDetails, NavigationContext);
                // With no stock rows the list and the four totals are not touched here, so they
                // keep whatever values they held before this call.
                if (inventoryDetails.StockDetails != null && inventoryDetails.StockDetails.Any())
                {
                    StockLocationList = new SpecialisedObservableCollection<InventoryStockDetailsViewModel>(NavigationContext, inventoryDetails.StockDetails.Select(x => new InventoryStockDetailsViewModel(x, NavigationContext)));
                    // GetValueOrDefault makes a null quantity count as 0. For rows with new stock
                    // 3 and null, NewTotalQuantity is 3.
                    NewTotalQuantity = StockLocationList.Sum(x => x.NewStockQuantity.GetValueOrDefault());
                    ReconditionedTotalQuantity = StockLocationList.Sum(x => x.ReconditionedQuantity.GetValueOrDefault());
                    UsedTotalQuantity = StockLocationList.Sum(x => x.UsedStockQuantity.GetValueOrDefault());
                    TotalQuantity = StockLocationList.Sum(x => x.TotalQuantity);
                }

                // An empty list is treated like a null one, so AlternativePartNumbers is only
                // assigned when there is at least one entry.
                if (inventoryDetails.AlternativePartNumber != null && inventoryDetails.AlternativePartNumber.Any())
                {
                    AlternativePartNumbers = new SpecialisedObservableCollection<AlternativePartNumberViewModel>(NavigationContext, inventoryDetails.AlternativePartNumber.Select(x => new AlternativePartNumberViewModel(x, NavigationContext, false)));
                }
            }
            else
            {
                // An empty view model is used instead of null so the view always has a details
                // object to bind to. Stock rows and part numbers are left unchanged.
                InventoryDetails = new InventoryDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// <inheritdoc cref="BaseViewModel.Cleanup"/>
        /// </summary>
        public override void Cleanup()
        {
            // Each child collection and view model is cleaned up and then set to null, so a second
            // call skips the ones already released.
            if (StockLocationList != null)
            {
                StockLocationList.Cleanup();
                StockLocationList = null;
            }

            if (InventoryDetails != null)
            {
                InventoryDetails.Cleanup();
                InventoryDetails = null;
            }

            if (AlternativePartNumbers != null)
            {
                AlternativePartNumbers.Cleanup();
                AlternativePartNumbers = null;
            }

            // The base cleanup runs only after every child view model owned here has been
            // released.
            base.Cleanup();
        }
        #endregion
    }
}
