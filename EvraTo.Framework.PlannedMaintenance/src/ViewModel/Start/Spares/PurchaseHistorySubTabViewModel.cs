/*
 * Loads and shows the purchase order history of one vessel inventory item in a tab titled
 * "PURCHASE ORDERS". Refresh starts a load that is not awaited. The load first fetches the spare's
 * header details, then the purchase history, and wraps each row in a view model carrying the
 * vessel id and those header details. The wrapped rows go into PurchaseHistory.
 * FilteredPurchaseHistory is a slice of that list, rebuilt by the ShowPendingHistory and
 * ShowReceivedHistory setters and split on the PendingReceived order status. The load ends by
 * selecting the pending slice, and Cleanup releases both lists and the header details.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.Marine.PMSInventory;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;

    /// <summary>
    /// The purchase hisory view model
    /// </summary>
    public class PurchaseHistorySubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The spare header details
        /// </summary>
        private SearchPartResponseViewModel _spareHeaderDetails;

        /// <summary>
        /// The _purchase history
        /// </summary>
        private SpecialisedObservableCollection<SparePurchaseHistoryViewModel> _purchaseHistory;

        /// <summary>
        /// Gets or sets the purchase history.
        /// </summary>
        /// <value>
        /// The purchase history.
        /// </value>
        public SpecialisedObservableCollection<SparePurchaseHistoryViewModel> PurchaseHistory
        {
            get
            {
                return _purchaseHistory;
            }

            set
            {
                this.Set(() => this.PurchaseHistory, ref this._purchaseHistory, value);
            }
        }

        /// <summary>
        /// The _filtered purchase history
        /// </summary>
        private SpecialisedObservableCollection<SparePurchaseHistoryViewModel> _filteredPurchaseHistory;

        /// <summary>
        /// Gets or sets the filtered purchase history.
        /// </summary>
        /// <value>
        /// The filtered purchase history.
        /// </value>
        public SpecialisedObservableCollection<SparePurchaseHistoryViewModel> FilteredPurchaseHistory
        {
            get
            {
                return _filteredPurchaseHistory;
            }

            set
            {
                this.Set(() => this.FilteredPurchaseHistory, ref this._filteredPurchaseHistory, value);
            }
        }

        /// <summary>
        /// The _show received history
        /// </summary>
        private bool _showReceivedHistory;

        /// <summary>
        /// Gets or sets a value indicating whether [show received history].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show received history]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowReceivedHistory
        {
            get
            {
                return _showReceivedHistory;
            }

            set
            {
                // The filter below runs on every assignment of true, even when the value was
                // already true, so assigning true again re-filters against the current
                // PurchaseHistory; assigning false leaves FilteredPurchaseHistory and
                // ShowPendingHistory untouched.
                this.Set(() => this.ShowReceivedHistory, ref this._showReceivedHistory, value);

                if (value)
                {
                    // A new collection is assigned rather than the old one cleared, so bindings
                    // see a property change; when no row matches, or PurchaseHistory is null, it
                    // stays empty. Example: of three rows with one PendingReceived, this slice
                    // holds that one row.
                    this.FilteredPurchaseHistory = new SpecialisedObservableCollection<SparePurchaseHistoryViewModel>(NavigationContext);

                    if (_purchaseHistory != null && _purchaseHistory.Any(x => x.PurchaseOrderStatus == EnumsHelper.GetKeyValue(PurchaseOrderStatus.PendingReceived)))
                    {
                        this.FilteredPurchaseHistory.AddRange(_purchaseHistory.Where(x => x.PurchaseOrderStatus == EnumsHelper.GetKeyValue(PurchaseOrderStatus.PendingReceived)));
                    }
                }
            }
        }
        
        /// <summary>
        /// The _show pending history
        /// </summary>
        private bool _showPendingHistory = true;

        /// <summary>
        /// Gets or sets a value indicating whether [show pending history].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show pending history]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowPendingHistory
        {
            get
            {
                return _showPendingHistory;
            }

            set
            {
                // Like ShowReceivedHistory, this rebuilds the slice on every assignment of true,
                // which RefreshDetailsAsync relies on after loading new rows.
                this.Set(() => this.ShowPendingHistory, ref this._showPendingHistory, value);

                if (value)
                {
                    // Keeps every row whose status is not PendingReceived, the complement of the
                    // received slice: of three rows with one PendingReceived, two land here.
                    this.FilteredPurchaseHistory = new SpecialisedObservableCollection<SparePurchaseHistoryViewModel>(NavigationContext);

                    if (_purchaseHistory != null && _purchaseHistory.Any(x => x.PurchaseOrderStatus != EnumsHelper.GetKeyValue(PurchaseOrderStatus.PendingReceived)))
                    {
                        this.FilteredPurchaseHistory.AddRange(_purchaseHistory.Where(x => x.PurchaseOrderStatus != EnumsHelper.GetKeyValue(PurchaseOrderStatus.PendingReceived)));
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseHistorySubTabViewModel"/> class.
        /// </summary>
        public PurchaseHistorySubTabViewModel(INavigationContext navigtionContext, string vesselInventoryId, string vesselId) : base(navigtionContext, "PURCHASE ORDERS", true, false)
        {
            // The inventory id is kept as the tab's Parameter; the vessel id is stored only to be
            // copied onto each loaded row.
            this.Parameter = vesselInventoryId;
            _vesselId = vesselId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseHistorySubTabViewModel"/> class.
        /// </summary>
        public PurchaseHistorySubTabViewModel() : base(NavigationContext.DesignContext(), "PURCHASE ORDERS", false)
        {
            if (this.IsInDesignMode)
            {
                // Sample row for the designer; outside design mode this constructor leaves both
                // lists null.
                this.PurchaseHistory = new SpecialisedObservableCollection<SparePurchaseHistoryViewModel>()
                {
                    new SparePurchaseHistoryViewModel(new SparePurchaseHistory
                    {
                        OrderName = "Test Order",
                        PurchaseOrderType = EnumsHelper.GetKeyValue(PurchaseOrderType.SparePart),
                        PurchaseOrderStatus = EnumsHelper.GetKeyValue(PurchaseOrderStatus.Open),
                        CertificateStatus = "True",
                        DepartmentId = "125AC",
                        AccountId = "!5443CA",
                        RequestedDate = DateTime.Now,
                        OrderDate = DateTime.Now.AddDays(20),
                        ExpectedDeliveryPort = "Mumbai",
                        ReceivedAtPort = "Bag",
                        ExpectDeliveryDate = DateTime.Now,
                        OrderReceivedDate = DateTime.Now
                    }, NavigationContext.DesignContext())
                };
            }
        }

        /// <summary>
        /// Refreshes
        /// </summary>
        /// <param name="parameter">The vessel inventory id</param>
        public override void Refresh(object parameter)
        {
            // A parameter that is not a string becomes null and is passed on as such.
            string vesselInventoryId = parameter as string;

            // The task is not awaited, so Refresh returns before the data arrives; results reach
            // the view through the property setters.
            var task = RefreshDetailsAsync(vesselInventoryId);
        }

        /// <summary>
        /// Refreshes the details async.
        /// </summary>
        /// <returns>Async Task</returns>
        private async Task RefreshDetailsAsync(string vesselInventoryId)
        {
            // Busy is raised first and lowered in the finally below, once the history call ends.
            this.AddIsBusy();

            // Swaps in a fresh token for this load; both service calls below share it.
            this.ReleaseCurrentCancelationToken();

            var cancelToken = this.CreateCurrentCancelationToken();

            // Header details are fetched first because each history row built below gets
            // _spareHeaderDetails copied into it.
            await GetSpareHeaderDetails(vesselInventoryId, cancelToken);

            List<SparePurchaseHistory> result = null;

            try
            {
                result = await this.VMService.DataService.VesselPMSService.GetSparePurchaseHistory(vesselInventoryId, cancelToken);
            }
            catch (OperationCanceledException)
            {  /* Ignore */
            }
            finally
            {
                // Runs whether the history call succeeded, was cancelled or threw, so the busy
                // count added above is matched.
                this.RemoveIsBusy();
            }

            // A cancelled, null or empty result yields an empty PurchaseHistory rather than null,
            // so the filters below have a list to read.
            if (result != null && result.Any())
            {
                this.PurchaseHistory = new SpecialisedObservableCollection<SparePurchaseHistoryViewModel>(
                    this.NavigationContext,
                    result.Select(x => new SparePurchaseHistoryViewModel(x, this.NavigationContext)
                    {
                        VesselId = _vesselId,
                        SpareHeaderDetails = _spareHeaderDetails
                    }));
            }
            else
            {
                this.PurchaseHistory = new SpecialisedObservableCollection<SparePurchaseHistoryViewModel>(this.NavigationContext);
            }

            // Re-applies the pending filter to the rows just loaded, replacing any earlier
            // FilteredPurchaseHistory, even if the received slice was selected before the refresh.
            ShowPendingHistory = true;
        }

        private async Task GetSpareHeaderDetails(string vesselInventoryId, CancellationToken cancelToken)
        {
            SearchPartResponse data = null;
            try
            {
                // A blank id skips the service call, leaving data null.
                if (!string.IsNullOrWhiteSpace(vesselInventoryId))
                {
                    data = await this.VMService.DataService.VesselPMSService.GetSparePartHeaderDetail(vesselInventoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // When nothing came back, the previous _spareHeaderDetails is kept, not cleared, and
            // the rows built next receive it.
            if (data != null)
            {
                _spareHeaderDetails = new SearchPartResponseViewModel(data, NavigationContext);
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each list is cleaned before being set to null; nulling goes through the setter, so
            // bound views are notified.
            if (this.PurchaseHistory != null)
            {
                this.PurchaseHistory.Cleanup();
                this.PurchaseHistory = null;
            }

            if (this.FilteredPurchaseHistory != null)
            {
                this.FilteredPurchaseHistory.Cleanup();
                this.FilteredPurchaseHistory = null;
            }

            _spareHeaderDetails = null;

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
