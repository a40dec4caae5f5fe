/*
 * Wraps an order-line entity so it can be bound in the UI. Each entity-backed property reads
 * through to the wrapped entity. On write it runs a partial Changing hook that may rewrite the
 * value, copies the value into the entity only if it differs, marks the wrapper dirty and calls
 * the matching Changed hook. Selection state and the vessel id live only in this wrapper. Two
 * lazily built commands combine those values with entity fields to navigate to spare or order
 * details, and Cleanup drops the callback and both commands before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    /// <summary>
    /// OrdersOrderLineDetail ViewModel
    /// </summary>
    public partial class OrdersOrderLineDetailViewModel : BaseEntityWrapper<OrdersOrderLineDetail>
    {
        /// <summary>
        /// Wraps an existing entity as given; unlike the other constructor, it does not call
        /// OnCreated or OnInitialised.
        /// </summary>
        public OrdersOrderLineDetailViewModel(OrdersOrderLineDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Events
        /// <summary>
        /// Public delegate field, invoked only through RaiseOnSelectionChanged and set to null in
        /// Cleanup so the wrapper stops holding its subscriber.
        /// </summary>
        public Action OnSelectionChanged;
        #endregion
        #region Relay Commands

        /// <summary>
        /// Stays null until the command is first read; Cleanup resets it to null, so a later read
        /// builds a new command.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;
        /// <returns>RelayCommand</returns>
        public RelayCommand NavigateOrderDetailsCommand
        {
            get { return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetail)); }
        }

        private RelayCommand _viewSpareDetailCommand;
        /// <returns>RelayCommand</returns>
        public RelayCommand ViewSpareDetailCommand
        {
            get { return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail)); }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor for OrdersOrderLineDetail class
        /// </summary>
        /// <param name="context">INavigation context</param>
        /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
        public OrdersOrderLineDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrdersOrderLineDetail(),
                   context, true, isStartMarkingDirty, true)
        {
            // These hooks run only after the base constructor has been given the new, empty
            // entity, so they can work against it.
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Generated

        #region Properties

        public string OrderLineId
        {
            // With no entity the getter returns null instead of throwing, so bindings show an
            // empty value.
            get { return Entity != null ? Entity.OrderLineId : null; }
            set
            {
                // Writes are dropped when there is no entity, and no change notification is raised
                // either.
                if (Entity == null) return;

                // The hook takes the value by ref, so an implementation can replace it; the
                // comparison and the stored value both use the replaced value.
                OnOrderLineIdChanging(ref value);
                // The static Equals treats null and null as equal, so writing the current value
                // skips the dirty mark and the Changed hook.
                if (!Equals(Entity.OrderLineId, value))
                {
                    Entity.OrderLineId = value;
                    AddConditionalIsDirty();
                    OnOrderLineIdChanged();
                }
                // Raised even when nothing changed, so a binding refreshes if the Changing hook
                // altered what the user typed.
                RaisePropertyChanged(() => OrderLineId);
            }
        }

        /// <summary>
        /// Passed unchecked to the order-details navigation; only CoyId and VesselId are tested
        /// there.
        /// </summary>
        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity == null) return;

                OnOrderNumberChanging(ref value);
                if (!Equals(Entity.OrderNumber, value))
                {
                    Entity.OrderNumber = value;
                    AddConditionalIsDirty();
                    OnOrderNumberChanged();
                }
                RaisePropertyChanged(() => OrderNumber);
            }
        }

        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity == null) return;

                OnPartNameChanging(ref value);
                if (!Equals(Entity.PartName, value))
                {
                    Entity.PartName = value;
                    AddConditionalIsDirty();
                    OnPartNameChanged();
                }
                RaisePropertyChanged(() => PartName);
            }
        }

        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity == null) return;

                OnSystemAreaIdChanging(ref value);
                if (!Equals(Entity.SystemAreaId, value))
                {
                    Entity.SystemAreaId = value;
                    AddConditionalIsDirty();
                    OnSystemAreaIdChanged();
                }
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// Read by both navigation methods as the component to open.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity == null) return;

                OnComponentIdChanging(ref value);
                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                    OnComponentIdChanged();
                }
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string MakerReference
        {
            get { return Entity != null ? Entity.MakerReference : null; }
            set
            {
                if (Entity == null) return;

                OnMakerReferenceChanging(ref value);
                if (!Equals(Entity.MakerReference, value))
                {
                    Entity.MakerReference = value;
                    AddConditionalIsDirty();
                    OnMakerReferenceChanged();
                }
                RaisePropertyChanged(() => MakerReference);
            }
        }

        /// <summary>
        /// Identifies the spare item that ViewSpareDetail opens.
        /// </summary>
        public string VivId
        {
            get { return Entity != null ? Entity.VivId : null; }
            set
            {
                if (Entity == null) return;

                OnVivIdChanging(ref value);
                if (!Equals(Entity.VivId, value))
                {
                    Entity.VivId = value;
                    AddConditionalIsDirty();
                    OnVivIdChanged();
                }
                RaisePropertyChanged(() => VivId);
            }
        }

        public int QuantityOrdered
        {
            // Returns 0 with no entity, which a binding cannot tell apart from a real quantity of
            // 0.
            get { return Entity != null ? Entity.QuantityOrdered : 0; }
            set
            {
                if (Entity == null) return;

                OnQuantityOrderedChanging(ref value);
                // Both ints are boxed and compared by value, so writing 5 over 5 is treated as no
                // change.
                if (!Equals(Entity.QuantityOrdered, value))
                {
                    Entity.QuantityOrdered = value;
                    AddConditionalIsDirty();
                    OnQuantityOrderedChanged();
                }
                RaisePropertyChanged(() => QuantityOrdered);
            }
        }

        public string ReceivedPort
        {
            get { return Entity != null ? Entity.ReceivedPort : null; }
            set
            {
                if (Entity == null) return;

                OnReceivedPortChanging(ref value);
                if (!Equals(Entity.ReceivedPort, value))
                {
                    Entity.ReceivedPort = value;
                    AddConditionalIsDirty();
                    OnReceivedPortChanged();
                }
                RaisePropertyChanged(() => ReceivedPort);
            }
        }

        public int? ReceivedQty
        {
            // Null here means either that there is no entity or that the entity holds no received
            // quantity.
            get { return Entity != null ? Entity.ReceivedQty : null; }
            set
            {
                if (Entity == null) return;

                OnReceivedQtyChanging(ref value);
                // For nullable values, null against null counts as equal, while null against 3
                // differs and marks the wrapper dirty.
                if (!Equals(Entity.ReceivedQty, value))
                {
                    Entity.ReceivedQty = value;
                    AddConditionalIsDirty();
                    OnReceivedQtyChanged();
                }
                RaisePropertyChanged(() => ReceivedQty);
            }
        }

        public DateTime? ReceivedDate
        {
            get { return Entity != null ? Entity.ReceivedDate : null; }
            set
            {
                if (Entity == null) return;

                OnReceivedDateChanging(ref value);
                // Compares both the date and the time, so the same day with a different time
                // counts as a change.
                if (!Equals(Entity.ReceivedDate, value))
                {
                    Entity.ReceivedDate = value;
                    AddConditionalIsDirty();
                    OnReceivedDateChanged();
                }
                RaisePropertyChanged(() => ReceivedDate);
            }
        }

        public string Unit
        {
            get { return Entity != null ? Entity.Unit : null; }
            set
            {
                if (Entity == null) return;

                OnUnitChanging(ref value);
                if (!Equals(Entity.Unit, value))
                {
                    Entity.Unit = value;
                    AddConditionalIsDirty();
                    OnUnitChanged();
                }
                RaisePropertyChanged(() => Unit);
            }
        }

        /// <summary>
        /// Required by NavigateOrderDetail; when it is blank, the order-details command does
        /// nothing.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity == null) return;

                OnCoyIdChanging(ref value);
                if (!Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    AddConditionalIsDirty();
                    OnCoyIdChanged();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }

        /// <summary>
        /// Selection is kept in the wrapper only and is never written to the entity.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set raises PropertyChanged itself and returns true only on a real change, so
                // dirty marking and the hook run just then. This uses AddIsDirty, not the
                // conditional call used by the entity-backed properties.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    AddIsDirty();
                    OnIsSelectedChanged();
                }
            }
        }


        /// <summary>
        /// Not stored on the entity, so whoever creates the wrapper must assign it before either
        /// command runs.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }

            set
            {
                // Notifies bindings only; changing the vessel neither marks the wrapper dirty nor
                // calls a hook.
                Set(() => VesselId, ref _vesselId, value);


            }
        }
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Builds a vessel menu item from VesselId and passes it, with VivId and ComponentId, to
        /// the spares screen. The null and true arguments are passed as they stand.
        /// </summary>
        private void ViewSpareDetail()
        {
            var userMenuItem = new UserMenuItem() { Identifier = VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, VivId,
                ComponentId, null, true);
        }

        private void NavigateOrderDetail()
        {
            // Blank means null, empty or whitespace only; for example, CoyId "  " makes the
            // command return without navigating.
            if(string.IsNullOrWhiteSpace(CoyId) || string.IsNullOrWhiteSpace(VesselId)) return;

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId,ID,ComponentId,SystemAreaId);
        }

        /// <summary>
        /// Sets the backing field directly, so the wrapper is not marked dirty and
        /// OnIsSelectedChanged does not run. Bindings are still notified, even when the value is
        /// the same as before.
        /// </summary>
        public void ChangeSelection(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        private void RaiseOnSelectionChanged()
        {
            // The null-conditional call makes this a no-op when nothing is attached.
            OnSelectionChanged?.Invoke();
        }
        #endregion

        /// <summary>
        /// Releases this wrapper's own references first, then lets the base finish its cleanup.
        /// </summary>
        public override void Cleanup()
        {
            OnSelectionChanged = null;
            _navigateOrderDetailsCommand = null;
            _viewSpareDetailCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks called by the property setters. A hook with no body anywhere in the class
        /// has no effect, and the property then just forwards to the entity.
        /// </summary>
        partial void OnOrderLineIdChanging(ref string value);
        partial void OnOrderLineIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        partial void OnPartNameChanging(ref string value);
        partial void OnPartNameChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnMakerReferenceChanging(ref string value);
        partial void OnMakerReferenceChanged();
        partial void OnVivIdChanging(ref string value);
        partial void OnVivIdChanged();
        /// <summary>
        /// The hooks for value-type properties take the same ref form, so an implementation can
        /// clamp or replace the number before it is compared.
        /// </summary>
        partial void OnQuantityOrderedChanging(ref int value);
        partial void OnQuantityOrderedChanged();
        partial void OnReceivedPortChanging(ref string value);
        partial void OnReceivedPortChanged();
        partial void OnReceivedQtyChanging(ref int? value);
        partial void OnReceivedQtyChanged();
        partial void OnReceivedDateChanging(ref DateTime? value);
        partial void OnReceivedDateChanged();
        partial void OnUnitChanging(ref string value);
        partial void OnUnitChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
    }
}
