/*
 * Loads the stock detail rows for one component into an editable collection and passes changes on
 * to the hosting view model. SearchInventory stores the request parameters and then calls Refresh.
 * RefreshItems sends those stored parameters with each paged service request, wraps every returned
 * response in a row view model and selects the first row. Each row gets RaisePropertiesChanged as
 * a callback, so stock edits reach the owner through the PropertiesChanged action. Selection
 * changes go out as messenger broadcasts and through the SelectedItemChanged action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent
{
    public class InventoryStockDetailsEditableCollection :
        BaseEditableCollection<InventoryDetailResponseViewModel>
    {
        #region Variables
        public Action PropertiesChanged;
        public Action SelectedItemChanged;
        /// <summary>
        /// Set only by SearchInventory and read by RefreshItems, so it stays null until the first
        /// search.
        /// </summary>
        private InventoryDetailRequest _requestParameters;
        #endregion

        #region Constructor
        public InventoryStockDetailsEditableCollection(INavigationContext navigationContext)
            : base(navigationContext)
        {
            // Only the designer gets these two sample rows; at run time the collection starts
            // empty and is filled by RefreshItems.
            if (IsInDesignMode)
            {
                var designContext = DefaultNavigationContext.DesignContext();
                Add(new InventoryDetailResponseViewModel(new InventoryDetailResponse()
                {
                    LocationName = "Accomodation",
                    VesselInventoryName = "Ball Bearing",
                    MakerReferenceNumber = "233/454",
                    DrawingPosition = "2445A-85",
                    PlateSheetNumber = "A71",
                    MeasurementUnit = "Pcs",
                    TotalQuantity = 20,
                    TotalLocationStock = 20,
                    NewInventoryStock = 5,
                    ReconditionedInventoryStock = 5,
                    UsedInventoryStock = 5
                }, designContext));
                Add(new InventoryDetailResponseViewModel(new InventoryDetailResponse()
                {
                    LocationName = "Bridge",
                    VesselInventoryName = "10026 / Nozzle ring",
                    MakerReferenceNumber = "1192-110",
                    DrawingPosition = "11215-7865A",
                    PlateSheetNumber = "BA18",
                    MeasurementUnit = "Pcs",
                    TotalQuantity = 30,
                    TotalLocationStock = 25,
                    NewInventoryStock = 4,
                    ReconditionedInventoryStock = 5,
                    UsedInventoryStock = 9
                }, designContext));
            }
        }
        #endregion

        #region Overridden Methods

        protected override void OnSelectedItemChanged()
        {
            // Both branches send the current selection, which is null in the else branch. The
            // navigation context ID goes with the message so listeners can react only to
            // selections made in their own context.
            if (this.SelectedItem != null)
            {
                Messenger.Default.Send(new SelectionMessage<InventoryDetailResponseViewModel>(this.SelectedItem, NavigationContext.ID, null));
            }
            else
            {
                Messenger.Default.Send(new SelectionMessage<InventoryDetailResponseViewModel>(null, NavigationContext.ID, null));
            }
            // Runs after the broadcast, so the owner's callback sees the selection that was
            // already sent.
            RaiseSelectedItemChanged();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            List<InventoryDetailResponse> result = null;
            try
            {
                // Fetches every page, 200 rows per request, and joins the pages into one list.
                // Each page request carries the same stored parameters and the same cancellation
                // token.
                result = await SharedFunctions.GetTotalItemsByPagedServiceAsync<InventoryDetailResponse>(200,
                            pageRequest => this.VMService.DataService.VesselServiceCoreAPI.GetInvStockDetailByComponent(new CorePagedRequest<InventoryDetailRequest>(pageRequest, _requestParameters), token));
            }
            catch (OperationCanceledException)
            {
                // request cancelled. no further processing required.
            }

            // A cancelled or empty fetch leaves result null or empty, so no rows are added and the
            // selection is left as it was.
            if (result != null && result.Any())
            {
                this.AddRange(result.Select(x => new InventoryDetailResponseViewModel(x, NavigationContext)
                {
                    IsValidateVesselStock = true,
                    PropertiesChanged = new Action(RaisePropertiesChanged),
                    OnSelected = new Action(EnableDisableSelection)
                }));
                // Selecting the first row runs OnSelectedItemChanged, which broadcasts it as the
                // initial selection.
                this.SelectedItem = Items.FirstOrDefault();
            }        
        }

        /// <summary>
        /// Raising PropertiesChanged before the base update lets the owner recalculate stock totals
        /// for the edited row.
        /// </summary>
        protected override void UpdateItem(InventoryDetailResponseViewModel item)
        {
            RaisePropertiesChanged(); // inventory stock is adjusted
            base.UpdateItem(item);
        }

        protected override bool ValidateItem(InventoryDetailResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // The row's own Validate decides the result; the old values are not used.
            return item.Validate();
        }

        private void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }
        #endregion

        #region Others
        /// <summary>
        /// The parameters must be stored before Refresh runs, because RefreshItems reads them for
        /// every page request.
        /// </summary>
        public void SearchInventory(InventoryDetailRequest requestParameters)
        {
            this._requestParameters = requestParameters;
            this.Refresh();
        }
        private void RaisePropertiesChanged()
        {
            if (PropertiesChanged != null)
            {
                PropertiesChanged();
            }
        }
        private void EnableDisableSelection()
        {
            if (base.Items != null && base.Items.Any())
            {
            }
        }
        #endregion
        #region Disposing
        /// <summary>
        /// Drops the search parameters and the selection callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_requestParameters != null)
            {
                _requestParameters = null;
            }
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

            base.Cleanup();
        }
        #endregion Disposing
    }
}
