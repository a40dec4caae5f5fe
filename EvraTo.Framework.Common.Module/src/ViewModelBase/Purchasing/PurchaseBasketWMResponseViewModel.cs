/*
 * Presents one purchase-basket line for a vessel part: its stock, allocated, pending and requested
 * quantities, two minimum levels and related flags, all read from and written to the wrapped
 * response. From these it derives whether current stock is below either minimum and a matching
 * tooltip. Two lazily created commands either load the part's pending orders into child view
 * models or navigate to the part's spares screen for the vessel. OnInitialised seeds the selection
 * from a default flag, and Cleanup drops the SelectionChanged callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Purchasing;
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class PurchaseBasketWMResponseViewModel : BaseEntityWrapper<PurchaseBasketWMResponse>
    {
        /// <summary>
        /// A public delegate field rather than an event, so a single assignment replaces any
        /// earlier subscriber. Cleanup sets it to null.
        /// </summary>
        public System.Action SelectionChanged;
        /// <summary>
        /// The initial selection state that OnInitialised copies into _isSelected.
        /// </summary>
        private bool _showDefaultSelection;

        private bool _isSelected;
        /// <summary>
        /// Stays null until a load returns at least one order. GetPendingOrder fetches only while
        /// it is null, so once it is set the list is not fetched again.
        /// </summary>
        private List<PendingOrderDetailResponseViewModel> _pendingOrderlist;
        private bool _isPendingOrderCountZero;

        private RelayCommand _getPendingOrderDetailCommand;
        private RelayCommand _viewSpareDetailCommand;

        public int? CurrentStock
        {
            get => Entity?.CurrentStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStock, value))
                    {
                        Entity.CurrentStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStock);
                }
            }
        }
        public int? TotalAllocatedQty
        {
            get => Entity?.TotalAllocatedQty;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAllocatedQty, value))
                    {
                        Entity.TotalAllocatedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAllocatedQty);
                }
            }
        }

        public int? PendingOrderQty
        {
            get => Entity?.PendingOrderQty;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrderQty, value))
                    {
                        Entity.PendingOrderQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderQty);
                }
            }
        }

        public int? RequestedOrderQty
        {
            get => Entity?.RequestedOrderQty;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedOrderQty, value))
                    {
                        Entity.RequestedOrderQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedOrderQty);
                }
            }
        }

        public bool? VivCritical
        {
            get => Entity?.VivCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivCritical, value))
                    {
                        Entity.VivCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivCritical);
                }
            }
        }

        public DateTime? RequestedDate
        {
            get => Entity?.RequestedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        public int? TechMin
        {
            get => Entity?.TechMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechMin, value))
                    {
                        Entity.TechMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechMin);
                }
            }
        }

        public int? OprMin
        {
            get => Entity?.OprMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OprMin, value))
                    {
                        Entity.OprMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OprMin);
                }
            }
        }

        /// <summary>
        /// Lifted comparison on nullable ints is false when either side is null. For example,
        /// CurrentStock 3 and TechMin 5 give true, but a TechMin of null gives false.
        /// </summary>
        public bool IsROBLessThanTechMin
        {
            get
            {
                return CurrentStock < TechMin;
            }
        }

        public bool IsROBLessThanOprMin
        {
            get
            {
                return CurrentStock < OprMin;
            }
        }

        /// <summary>
        /// The combined case is checked first, then Opr Min, then Tech Min. For example,
        /// CurrentStock 4, TechMin 5 and OprMin 3 give "ROB is less than Tech Min.", and when
        /// neither minimum applies the result is an empty string.
        /// </summary>
        public string ToolTipRobAsPerTechOprMin
        {
            get
            {
                if (IsROBLessThanTechMin && IsROBLessThanOprMin)
                {
                    return "ROB is less than Tech Min and Opr Min.";
                }
                else if (IsROBLessThanOprMin)
                {
                    return "ROB is less than Opr Min.";
                }
                else if (IsROBLessThanTechMin)
                {
                    return "ROB is less than Tech Min.";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public RelayCommand GetPendingOrderDetailCommand
        {
            get
            {
                // Created on first access and then reused, so every binding sees the same command
                // instance.
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail));
            }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // The command's can-execute check is tied to CanViewSpareDetail, so it depends on
                // PartId.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        private void OnInitialised()
        {
            // Writes the backing field directly and then raises the notification explicitly, so a
            // bound view shows the default selection.
            _isSelected = _showDefaultSelection;
            RaisePropertyChanged(() => IsSelected);
            // True only when PendingOrderQty has a value above zero. A null or zero quantity gives
            // false.
            IsPendingOrderCountZero = PendingOrderQty != null && PendingOrderQty > 0;
        }

        private void RaiseSelectionChanged()
        {
            // The null check lets the method run after Cleanup has cleared the callback.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Loads the pending orders of this part; a list already loaded is kept.
        /// </summary>
        private void GetPendingOrderDetail()
        {
            // The returned task is not awaited, so the command returns at once while the load
            // runs.
            var task = GetPendingOrder();
        }

        private async Task GetPendingOrder()
        {
            List<PendingOrderDetailResponse> data = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PendingOrderDetailRequest pendingOrderRequest = new PendingOrderDetailRequest()
            {
                VivId = PartId
            };
            // When a list is already loaded, data stays null and the steps below change nothing.
            if (PendingOrderlist == null)
            {
                AddIsBusy();
                // The busy counter is decremented in finally, so it stays balanced whether the
                // fetch succeeds, is cancelled or throws.
                try
                {
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetPendingOrdersByInventoryId(pendingOrderRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A cancelled or empty result leaves PendingOrderlist null, so the next invocation of
            // the command fetches again.
            if (data != null && data.Any())
            {
                // Each child is given this view model's NavigationContext and this line's VesId.
                PendingOrderlist = new List<PendingOrderDetailResponseViewModel>(data.Select(x => new PendingOrderDetailResponseViewModel(x, NavigationContext) { VesselId = VesId }));
            }
        }

        private void ViewSpareDetail()
        {
            // Identifies the vessel by VesId as a PMSVessel menu item, which the navigation call
            // uses together with the PartId to open the spare.
            UserMenuItem selectedVesselMenuItem = new UserMenuItem { Identifier = VesId, UserMenuItemType = UserMenuItemType.PMSVessel };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, selectedVesselMenuItem, PartId, null, null, true);
        }
        /// <summary>
        /// Clears the SelectionChanged callback before base cleanup so the wrapper no longer holds
        /// the subscriber.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            base.Cleanup();
        }

        public List<PendingOrderDetailResponseViewModel> PendingOrderlist
        {
            get { return _pendingOrderlist; }
            // Raises the notification on every assignment and does not mark the wrapper dirty,
            // because the list is held by the view model rather than by the entity.
            set
            {
                _pendingOrderlist = value;
                RaisePropertyChanged(() => PendingOrderlist);
            }
        }

        public bool IsPendingOrderCountZero
        {
            get { return _isPendingOrderCountZero; }
            set
            {
                _isPendingOrderCountZero = value;
                RaisePropertyChanged(() => IsPendingOrderCountZero);
            }
        }

        /// <summary>
        /// The spare can only be opened when the row has an inventory id.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // A null, empty or whitespace-only id disables the spare-detail command.
            return !string.IsNullOrWhiteSpace(PartId);
        }

        public string PartId
        {
            // With no entity the getter returns null rather than throwing.
            get { return Entity == null ? default(string) : Entity.PartId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }


        public string VesId
        {
            // Gives null when no entity is wrapped. The value is also passed to each pending-order
            // child and to the spare navigation.
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
    }
}
