/*
 * Lists the work orders that have a given spare part, identified by vessel and inventory id,
 * blocked. The constructor only stores the ids and the rob value. Refresh fetches
 * BlockedSpareDetail records from the vessel PMS service and wraps each record in a
 * BlockedSpareDetailViewModel together with the vessel id and rob. The context menu offers View
 * Component and View Work Order commands that act on SelectedItem, and RaiseCommandChanges updates
 * whether they are enabled. A parameterless constructor fills sample rows for the designer.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Module.Constants.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkOrderSparePartCollection : BaseEntityCollection<BlockedSpareDetailViewModel>
    {
        #region local Variables
        /// <summary>
        /// _vesselId and _vesselInventoryId must both be non-blank for Refresh to call the service.
        /// </summary>
        string _vesselId;
        string _vesselInventoryId;
        /// <summary>
        /// Passed unchanged to every row view model built in Refresh.
        /// </summary>
        int _rob;
        private RelayCommand _viewWorkOrderCommand;
        private RelayCommand _viewCOmponentCommand;
        #endregion
        #region properties

        public RelayCommand ViewWorkOrderCommand
        {
            // The command is created on first read and cached, and it is enabled only while a row
            // is selected.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(ViewWorkOrder, CanViewWorkOrder)); }
        }

        public RelayCommand ViewComponentCommand
        {
            get { return _viewCOmponentCommand ?? (_viewCOmponentCommand = new RelayCommand(ViewComponent, CanViewComponent)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// No data is loaded here; rows appear only once Refresh runs.
        /// </summary>
        public WorkOrderSparePartCollection(INavigationContext context, string vesselId,string vesselInventoryId, int rob)
            : base(context)
        {
            this._vesselId = vesselId;
            this._vesselInventoryId = vesselInventoryId;
            this._rob = rob;
        }

        /// <summary>
        /// Uses a design-time navigation context, and adds sample rows only when IsInDesignMode is
        /// true, so at run time this instance starts empty with null ids.
        /// </summary>
        public WorkOrderSparePartCollection():base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Balancing Cylinder", QuantityRequired = 1,IsCritical = true,IntervalType = "M"});
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Ball Bearing", QuantityRequired = 1,IntervalType = "M"});
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Circlip", QuantityRequired = 1,IntervalType = "M" });
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Circlip", QuantityRequired = 1,IntervalType = "M" });
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Circlip", QuantityRequired = 2, IsCritical = true });
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Coupling Intermediate ring KS",QuantityRequired = 2,IntervalType = "M"});
                Add(new BlockedSpareDetailViewModel( new BlockedSpareDetail(), NavigationContext) { ComponentName = "Flat Gasket", QuantityRequired = 2,IntervalType = "M"});
                Add(new BlockedSpareDetailViewModel(new BlockedSpareDetail(), NavigationContext) { ComponentName = "Gasket", QuantityRequired = 2, IntervalType = "M" });
               
            }

        }
        #endregion
        #region internal Methods
        /// <summary>
        /// Initialises context menu items
        /// </summary>
        /// <returns>built up list of MenuItem type</returns>
        protected override System.Collections.Generic.List<MenuItem> InitialiseContextMenu()
        {

            // Reading ViewComponentCommand and ViewWorkOrderCommand here creates both cached
            // commands when the menu is built.
            var items = new System.Collections.Generic.List<MenuItem>();
            items.Add(new MenuItem
            {
                Command = ViewComponentCommand,
                Icon = "ViewGeometry",
                DisplaySize = DisplaySize.Small,
                Label = "View Component"

            });
            items.Add(new MenuItem
            {
                Command = ViewWorkOrderCommand,
                Icon = "ViewGeometry",
                DisplaySize = DisplaySize.Small,
                Label = "View Work Order"

            });
            return items;
        }
        protected override void RaiseCommandChanges()
        {
            // The backing fields are checked so that a command not yet created is not created just
            // to raise its change event.
            if (_viewWorkOrderCommand != null)
                {
                    ViewWorkOrderCommand.RaiseCanExecuteChanged();
                }
            if (_viewCOmponentCommand != null)
            {
                ViewComponentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the work orders mapped to the spare
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            // The dirty flags on the collection and on its navigation context are reset before the
            // fetch starts.
            ClearIsDirty();
            if (NavigationContext != null)
                if (NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }
            // Paired with RemoveIsBusy in the finally block, so the busy state is undone even when
            // the call is cancelled or throws.
            AddIsBusy();
            System.Collections.Generic.List<BlockedSpareDetail> responseList = null;
            var request = new BlockedSpareDetailRequest()
            {
                VesselId = _vesselId,
                InventoryId = _vesselInventoryId
            };
            try
            {
                // If either id is null or whitespace the service is not called, responseList stays
                // null and no rows are added.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_vesselInventoryId))
                responseList = await VMService.DataService.VesselPMSService.GetMappedWorkOrderDetailForSpare(request, token);
            }
            catch (System.OperationCanceledException)
            {
                // eat it as of no importance
            }
            finally
            {
                // A cancellation is swallowed and leaves responseList null, while any other
                // exception propagates once the busy state has been removed.
                RemoveIsBusy();
            }
            // New rows are appended with AddRange; nothing in this method removes existing items
            // first.
            if (responseList != null && responseList.Any())
                AddRange(responseList.Select(x => new BlockedSpareDetailViewModel(NavigationContext, x, _vesselId,_rob)));
        }

        /// <summary>
        /// Both Can methods require only a selected row.
        /// </summary>
        bool CanViewWorkOrder()
        {
            return SelectedItem != null;
        }
        void ViewWorkOrder()
        {
            // The null-conditional call makes this a no-op if the selection has been cleared since
            // CanViewWorkOrder ran.
            SelectedItem?.NavigateViewWorkOrder();
        }
        bool CanViewComponent()
        {
            return SelectedItem != null;
        }
        void ViewComponent()
        {
            SelectedItem?.ViewComponent();
        }
        #endregion
        /// <summary>
        /// The cached commands are dropped before the base cleanup; reading a command property
        /// afterwards would create a new one.
        /// </summary>
        public override void Cleanup()
        {
            _viewWorkOrderCommand = null;
            _viewCOmponentCommand = null;
            base.Cleanup();
        }
    }

}
