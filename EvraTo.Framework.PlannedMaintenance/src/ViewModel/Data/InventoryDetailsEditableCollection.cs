/*
 * Holds the inventory stock rows of a search as an editable collection of
 * InventoryDetailResponseViewModel items. A caller sets the search with SearchInventory, which
 * stores the request and triggers Refresh; RefreshItems then reads that stored request, gathers
 * the stock-by-location results from the vessel service and wraps each result in a row view model.
 * Row property changes, row selection and row updates are all funnelled into the single
 * PropertiesChanged callback. The parameterless constructor serves the designer and fills two
 * sample rows only in design mode.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class InventoryDetailsEditableCollection : BaseEditableCollection<InventoryDetailResponseViewModel>
    {
        private string _vesselId;
        /// <summary>
        /// Callback invoked through RaisePropertiesChanged whenever a row reports a property
        /// change, is selected or is updated; when it is null nothing is called.
        /// </summary>
        public Action PropertiesChanged;
        /// <summary>
        /// Search criteria read by RefreshItems; set by SearchInventory and cleared in Cleanup, so
        /// a refresh before any search builds its requests with null criteria.
        /// </summary>
        private InventoryDetailRequest _requestParameters;

        public InventoryDetailsEditableCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            _vesselId = vesselId;
        }

        /// <summary>
        /// Designer constructor: it uses the design navigation context and adds the sample rows
        /// below only when IsInDesignMode is true, otherwise the collection starts empty.
        /// </summary>
        public InventoryDetailsEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var navigationContext = NavigationContext.DesignContext();
                Add(new InventoryDetailResponseViewModel(new InventoryDetailResponse()
                {
                    ComponentName = "Main Engine",
                    VesselInventoryName = "Ball Bearing",
                    MakerReferenceNumber = "233/454",
                    DrawingPosition = "2445A-85",
                    PlateSheetNumber = "A71",
                    MeasurementUnit = "Pcs",
                    TotalQuantity = 20,
                    TotalLocationStock = 20,
                    NewInventoryStock = 5,
                    ReconditionedInventoryStock = 5,
                    UsedInventoryStock = 5,
                    PendingOrders = 2,
                    IsTechnicalCritical = true,
                    IsOperationalCritical = true,
                    TechnicalMinimumStock = 23,
                    OperationalMinimumStock = 21
                }, navigationContext));

                Add(new InventoryDetailResponseViewModel(new InventoryDetailResponse()
                {
                    ComponentName = "Main Engine",
                    VesselInventoryName = "10026 / Nozzle ring",
                    MakerReferenceNumber = "1192-110",
                    DrawingPosition = "11215-7865A",
                    PlateSheetNumber = "BA18",
                    MeasurementUnit = "Pcs",
                    TotalQuantity = 30,
                    TotalLocationStock = 25,
                    NewInventoryStock = 4,
                    ReconditionedInventoryStock = 5,
                    UsedInventoryStock = 9,
                    PendingOrders = 5,
                    MinimumStock = 35,
                    RecommendedROB = 20
                }, navigationContext));
            }
        }

        #region Overrides
        public override async Task RefreshItems(CancellationToken token)
        {
            List<InventoryDetailResponse> result = null;
            try
            {
                // The helper is given 200 and a factory; each page request it supplies is wrapped
                // together with the current _requestParameters into a CorePagedRequest, and the
                // token is passed to every service call. Cancellation is swallowed below, leaving
                // result null so no rows are added.
                result = await SharedFunctions.GetTotalItemsByPagedServiceAsync(200, (pageRequest) => VMService.DataService.VesselServiceCoreAPI.GetInvStockDetailByLocation(new CorePagedRequest<InventoryDetailRequest>(pageRequest, _requestParameters), token));
            }
            catch (OperationCanceledException)
            {

            }

            // A missing or empty result adds no rows.
            if (result != null && result.Any())
            {
                // Every fetched row gets vessel-stock validation switched on and both its change
                // and selection callbacks routed to this collection's PropertiesChanged.
                AddRange(result.Select(x => new InventoryDetailResponseViewModel(x, NavigationContext)
                {
                    IsValidateVesselStock = true,
                    PropertiesChanged = () => RaisePropertiesChanged(),
                    OnSelected = () => RaisePropertiesChanged()
                }));
            }
        }

        protected override void UpdateItem(InventoryDetailResponseViewModel item)
        {
            // The owner is notified before the base update runs.
            RaisePropertiesChanged();
            base.UpdateItem(item);
        }
        protected override bool ValidateItem(InventoryDetailResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Validity rests only on the row's own Validate; oldValues is not consulted.
            return item.Validate();
        }
        #endregion
        #region Methods
        public void SearchInventory(InventoryDetailRequest requestParameters)
        {
            // The criteria must be stored before Refresh, because RefreshItems reads
            // _requestParameters when it builds each page request.
            _requestParameters = requestParameters;
            Refresh();
        }
        private void RaisePropertiesChanged()
        {
            PropertiesChanged?.Invoke();
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // Drops the stored search criteria, then lets the base class clean up.
            if (_requestParameters != null)
            {
                _requestParameters = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
