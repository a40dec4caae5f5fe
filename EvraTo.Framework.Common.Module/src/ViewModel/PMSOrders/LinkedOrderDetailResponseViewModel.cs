/*
 * Presents one linked order line for binding by reading and writing each value straight through to
 * the wrapped LinkedOrderDetailResponse entity, with only VesselId held on the view model itself.
 * Two lazily built commands combine the entity's ids with VesselId to open either the vessel order
 * details or the ship spare screen through the module navigation service. VesselId has to be
 * assigned before either command can pass a vessel to those screens. Cleanup clears the cached
 * commands before handing over to the base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class LinkedOrderDetailResponseViewModel : BaseEntityWrapper<LinkedOrderDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Backing field for the order details command; it stays null until the property is first
        /// read and is set back to null by Cleanup.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;
        private RelayCommand _viewSpareDetailCommand;
        /// <summary>
        /// The only value this class keeps outside the entity, so swapping or editing the entity
        /// leaves it untouched.
        /// </summary>
        private string _vesselId;
        #endregion

        #region Properties

        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                // The command is built on first read and then reused. It has no can-execute
                // delegate, so MvvmLight treats it as always enabled. When ids are missing,
                // NavigateOrderDetail simply does nothing.
                return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetail));
            }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // Built lazily in the same way as the order details command. It is always enabled
                // and runs ViewSpareDetail whether or not VivId or ComponentId are filled.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail));
            }
        }

        /// <summary>
        /// Each wrapped property follows one pattern: with no entity the getter returns the type
        /// default and the setter does nothing. The Changing hook may alter the value before
        /// comparison, dirty marking and the Changed hook happen only on a real change, and
        /// PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public string VmaSourcePkId
        {
            get
            {
                // For a string property, default is null. A view bound to this wrapper therefore
                // sees null, not an empty string, when no entity is wrapped.
                return Entity != null ? Entity.VmaSourcePkId : default;
            }

            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref, so whatever the hook leaves in value is what
                    // gets compared and stored.
                    OnVmaSourcePkIdChanging(ref value);
                    // object.Equals accepts null on either side. For example, stored null and
                    // incoming "" are unequal, so the empty string is written and marks the entity
                    // dirty, while null over null changes nothing.
                    if (!object.Equals(Entity.VmaSourcePkId, value))
                    {
                        Entity.VmaSourcePkId = value;

                        AddConditionalIsDirty();
                        // The Changed hook runs after the entity already holds the new value, so
                        // it reads the updated field.
                        OnVmaSourcePkIdChanged();
                    }
                    // This call sits inside the entity check, so with no entity the setter raises
                    // no notification at all. The expression form takes the property name from the
                    // lambda, so renaming the property keeps the notification name in step.
                    RaisePropertyChanged(() => VmaSourcePkId);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;

                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string VmaId
        {
            get
            {
                return Entity != null ? Entity.VmaId : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnVmaIdChanging(ref value);
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;

                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }

        public string VmaRelatedPkId
        {
            get
            {
                return Entity != null ? Entity.VmaRelatedPkId : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnVmaRelatedPkIdChanging(ref value);
                    if (!object.Equals(Entity.VmaRelatedPkId, value))
                    {
                        Entity.VmaRelatedPkId = value;

                        AddConditionalIsDirty();
                        OnVmaRelatedPkIdChanged();
                    }
                    RaisePropertyChanged(() => VmaRelatedPkId);
                }
            }
        }

        public string OrderNumber
        {
            get
            {
                return Entity != null ? Entity.OrderNumber : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnOrderNumberChanging(ref value);
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;

                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity != null ? Entity.PartName : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnPartNameChanging(ref value);
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;

                        AddConditionalIsDirty();
                        OnPartNameChanged();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return Entity != null ? Entity.SystemAreaId : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;

                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string ComponentId
        {
            get
            {
                return Entity != null ? Entity.ComponentId : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;

                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string MakerReference
        {
            get
            {
                return Entity != null ? Entity.MakerReference : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnMakerReferenceChanging(ref value);
                    if (!object.Equals(Entity.MakerReference, value))
                    {
                        Entity.MakerReference = value;

                        AddConditionalIsDirty();
                        OnMakerReferenceChanged();
                    }
                    RaisePropertyChanged(() => MakerReference);
                }
            }
        }

        public string VivId
        {
            get
            {
                return Entity != null ? Entity.VivId : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnVivIdChanging(ref value);
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;

                        AddConditionalIsDirty();
                        OnVivIdChanged();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        /// <summary>
        /// With no entity this reads as 0, which cannot be told apart from a real zero quantity.
        /// </summary>
        public int QuantityOrdered
        {
            get
            {
                return Entity != null ? Entity.QuantityOrdered : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnQuantityOrderedChanging(ref value);
                    // Both ints are boxed for object.Equals, which compares their values. Setting
                    // 5 over a stored 5 leaves the entity clean but still raises the notification.
                    if (!object.Equals(Entity.QuantityOrdered, value))
                    {
                        Entity.QuantityOrdered = value;

                        AddConditionalIsDirty();
                        OnQuantityOrderedChanged();
                    }
                    RaisePropertyChanged(() => QuantityOrdered);
                }
            }
        }

        public string ReceivedPort
        {
            get
            {
                return Entity != null ? Entity.ReceivedPort : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnReceivedPortChanging(ref value);
                    if (!object.Equals(Entity.ReceivedPort, value))
                    {
                        Entity.ReceivedPort = value;

                        AddConditionalIsDirty();
                        OnReceivedPortChanged();
                    }
                    RaisePropertyChanged(() => ReceivedPort);
                }
            }
        }

        /// <summary>
        /// Nullable, so no received quantity stays null rather than 0; the default here is null.
        /// </summary>
        public int? ReceivedQty
        {
            get
            {
                return Entity != null ? Entity.ReceivedQty : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnReceivedQtyChanging(ref value);
                    // Two nulls compare equal, so clearing an already empty quantity changes
                    // nothing. Null against 0 is a change, so 0 is stored and marks the entity
                    // dirty.
                    if (!object.Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;

                        AddConditionalIsDirty();
                        OnReceivedQtyChanged();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }

        /// <summary>
        /// Nullable date; with no entity or no receipt the getter returns null.
        /// </summary>
        public DateTime? ReceivedDate
        {
            get
            {
                return Entity != null ? Entity.ReceivedDate : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnReceivedDateChanging(ref value);
                    // Nullable dates are compared by value through object.Equals, including the
                    // time part. The same day at a different time therefore counts as a change.
                    if (!object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;

                        AddConditionalIsDirty();
                        OnReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        public string Unit
        {
            get
            {
                return Entity != null ? Entity.Unit : default;
            }

            set
            {
                if (Entity != null)
                {
                    OnUnitChanging(ref value);
                    if (!object.Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;

                        AddConditionalIsDirty();
                        OnUnitChanged();
                    }
                    RaisePropertyChanged(() => Unit);
                }
            }
        }

        /// <summary>
        /// The vessel id is kept on the view model, not the entity, so it is set apart from the
        /// order line data and setting it never marks the entity dirty.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the value
                // differs. This differs from the entity-backed properties, which notify on every
                // assignment.
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Delegates to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public LinkedOrderDetailResponseViewModel(LinkedOrderDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity without copying it, so later edits made through this wrapper
        /// change that same object.
        /// </summary>
        public LinkedOrderDetailResponseViewModel(LinkedOrderDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised in both constructors that call them.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new empty LinkedOrderDetailResponse, so every property reads its entity defaults
        /// until the caller assigns values. OnCreated runs before OnInitialised.
        /// </summary>
        public LinkedOrderDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedOrderDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }


        #endregion

        #region Methods


        /// <summary>
        /// Builds a menu item whose Identifier is VesselId. If VesselId has not been assigned, the
        /// spare screen receives a null identifier.
        /// </summary>
        private void ViewSpareDetail()
        {
            // Opens the spare screen for this vessel's ship spares, passing VivId and ComponentId;
            // nothing is checked first, so null ids go to the navigation service as they are.
            UserMenuItem userMenuItem = new UserMenuItem
            {
                Identifier = VesselId,
                UserMenuItemType = UserMenuItemType.ShipSpare

            };

            // VivId and ComponentId are read from the entity at the moment the command runs, so
            // edits made before execution are picked up.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, VivId, ComponentId, null, true);
        }

        private void NavigateOrderDetail()
        {
            // Navigation happens only when both company and vessel ids are present; otherwise the
            // command does nothing and gives no feedback.
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                // Only CoyId and VesselId are checked. OrderNumber, ComponentId and SystemAreaId
                // can still be null here. For example, CoyId "C1" with VesselId set and no
                // OrderNumber still navigates, passing a null order number along with the base ID.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, ComponentId, SystemAreaId);
            }
        }

        public override void Cleanup()
        {
            // The commands are dropped so they stop holding delegates to this instance, and the
            // getters would build new ones if used again.
            _navigateOrderDetailsCommand = null;
            // Both cached commands are cleared before base.Cleanup, so nothing in this class keeps
            // them reachable afterwards.
            _viewSpareDetailCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each wrapped property has a pair of hooks. The Changing hook takes the incoming value by
        /// ref before comparison, and the Changed hook runs after a real change. A partial method
        /// that no part of the class implements does nothing when called, so the setters behave the
        /// same without them.
        /// </summary>
        partial void OnVmaSourcePkIdChanging(ref string value);
        partial void OnVmaSourcePkIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnVmaRelatedPkIdChanging(ref string value);
        partial void OnVmaRelatedPkIdChanged();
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
        /// The quantity hook receives a plain int, so it can alter the number but cannot clear it
        /// to null.
        /// </summary>
        partial void OnQuantityOrderedChanging(ref int value);
        partial void OnQuantityOrderedChanged();
        partial void OnReceivedPortChanging(ref string value);
        partial void OnReceivedPortChanged();
        /// <summary>
        /// The nullable type lets an implementation turn a received quantity into null before it is
        /// compared.
        /// </summary>
        partial void OnReceivedQtyChanging(ref int? value);
        partial void OnReceivedQtyChanged();
        /// <summary>
        /// The hook can adjust or clear the received date before the equality check decides whether
        /// to store it.
        /// </summary>
        partial void OnReceivedDateChanging(ref DateTime? value);
        partial void OnReceivedDateChanged();
        partial void OnUnitChanging(ref string value);
        partial void OnUnitChanged();
    }
}
