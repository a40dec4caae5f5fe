/*
 * Backs the editable fields of a warehouse requisition order row. Each Entity-backed property
 * reads through to the wrapped WarehouseReqOrderResponse; when assigned a different value, it
 * writes that value back and calls AddConditionalIsDirty so the base wrapper can track the edit.
 * Field-backed properties instead go through the base Set method into fields declared in the other
 * part of this class. That part also derives CoyOrder, Status, StatusCode and WHOrderPriority from
 * CoyId, OrderNumber, OrderStatus and OrderPriority defined here. The constructors choose between
 * wrapping a given entity and creating a new one, and pass the dirty-marking flag on to the base.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Screen model over one WarehouseReqOrderResponse. Most properties read and write straight
    /// through to Entity. With no Entity their getters return null or zero, and their setters do
    /// nothing, not even raise a change notification. A second group (OrdVesName, the warehouse
    /// fields, OrdPort, OrderCoyId, OrderVesselId, WhOrderLineList, Allocation) lives only in
    /// fields here and is never copied to Entity.
    /// </summary>
    public partial class WarehouseReqOrderResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<WarehouseReqOrderResponse>
    {

        /// <summary>
        /// Field-backed and kept apart from the Entity-backed VesselName, so assigning one never
        /// changes the other and OrdVesName is not part of what Entity carries.
        /// </summary>
        public string OrdVesName
        {
            get { return _ordVesName; }
            // Set stores into _ordVesName, declared in the other part of the class; unlike the
            // Entity-backed setters, no AddConditionalIsDirty call is made here.
            set { Set(() => OrdVesName, ref _ordVesName, value); }
        }

        /// <summary>
        /// Setter pattern used by every Entity-backed property. The dirty mark is added only when
        /// the value actually differs. PropertyChanged is raised on every assignment, so assigning
        /// the same value refreshes bindings without making the record dirty.
        /// </summary>
        public int OrderCountSw
        {
            // With no Entity the count reads as 0, which a binding cannot tell apart from a real
            // zero count.
            get { return Entity != null ? Entity.OrderCountSw : default(int); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on boxed ints compares by value, so assigning 3 when the
                    // entity already holds 3 skips the dirty mark.
                    if (!object.Equals(Entity.OrderCountSw, value))
                    {
                        Entity.OrderCountSw = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCountSw);
                }
            }
        }

        public int OrderCountOther
        {
            get { return Entity != null ? Entity.OrderCountOther : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderCountOther, value))
                    {
                        Entity.OrderCountOther = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCountOther);
                }
            }
        }

        /// <summary>
        /// VesselId and VesselName are written independently; nothing here keeps the id and the
        /// name in step when only one of them changes.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// CoyId and OrderNumber feed CoyOrder in the other part, but these setters raise
        /// PropertyChanged only for their own names, not for CoyOrder.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string OrderId
        {
            get { return Entity != null ? Entity.OrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        /// <summary>
        /// An empty or whitespace OrderNumber makes CoyOrder return null, the same as a null one.
        /// </summary>
        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string MakersRef
        {
            get { return Entity != null ? Entity.MakersRef : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakersRef, value))
                    {
                        Entity.MakersRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakersRef);
                }
            }
        }

        /// <summary>
        /// No rule here ties RequestedQuantity to AllocatedQuantity; either accepts any int,
        /// including negatives or an allocation above the request.
        /// </summary>
        public int RequestedQuantity
        {
            get { return Entity != null ? Entity.RequestedQuantity : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQuantity);
                }
            }
        }

        /// <summary>
        /// Like RequestedQuantity, this reads as 0 when there is no Entity.
        /// </summary>
        public int AllocatedQuantity
        {
            get { return Entity != null ? Entity.AllocatedQuantity : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllocatedQuantity, value))
                    {
                        Entity.AllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedQuantity);
                }
            }
        }

        /// <summary>
        /// Plain int read through to Entity, defaulting to 0 with no Entity, like the other counts.
        /// </summary>
        public int ROB
        {
            get { return Entity != null ? Entity.ROB : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
                }
            }
        }

        public string RodId
        {
            get { return Entity != null ? Entity.RodId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RodId, value))
                    {
                        Entity.RodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodId);
                }
            }
        }

        public string OrderName
        {
            get { return Entity != null ? Entity.OrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        /// <summary>
        /// OrderStage is stored as free text; nothing in this class parses or checks it, unlike
        /// OrderStatus and OrderPriority.
        /// </summary>
        public string OrderStage
        {
            get { return Entity != null ? Entity.OrderStage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }

        /// <summary>
        /// This setter accepts any string. Status and StatusCode parse it by PurchaseOrderStatus
        /// member name on every read, so text that names no member makes those getters throw rather
        /// than this setter.
        /// </summary>
        public string OrderStatus
        {
            get { return Entity != null ? Entity.OrderStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// WHOrderPriority parses this text by PurchaseOrderPriority member name. A null value
        /// gives a null priority there, while text that names no member throws on read.
        /// </summary>
        public string OrderPriority
        {
            get { return Entity != null ? Entity.OrderPriority : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        /// <summary>
        /// Held only on this view model. This class neither writes it to Entity nor calls
        /// AddConditionalIsDirty for it.
        /// </summary>
        public List<WarehouseReqOrderResponse> WhOrderLineList
        {
            get => _whOrderLineList;
            set => Set(() => WhOrderLineList, ref _whOrderLineList, value);
        }
        /// <summary>
        /// Nullable, so null stays distinct from false and can stand for a value that has not been
        /// set.
        /// </summary>
        public bool? Allocation 
        {
            get => _allocation;
            set => Set(() => Allocation, ref _allocation, value);
        }
        /// <summary>
        /// The three warehouse fields below are set one by one; nothing here keeps id, company and
        /// name consistent with each other.
        /// </summary>
        public string WarehouseId
        {
            get => _warehouseId;
            set => Set(() => WarehouseId, ref _warehouseId, value);
        }
        public string WarehouseCoy
        {
            get => _warehouseCoy;
            set => Set(() => WarehouseCoy, ref _warehouseCoy, value);
        }

        public string Warehousename
        {
            get => _warehousename;
            set => Set(() => Warehousename, ref _warehousename, value);
        }

        /// <summary>
        /// Unlike its neighbours OrdPort and the warehouse fields, this location is Entity-backed,
        /// so changing it marks the record dirty.
        /// </summary>
        public string OrdExpectLocation
        {
            get { return Entity != null ? Entity.OrdExpectLocation: null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdExpectLocation, value))
                    {
                        Entity.OrdExpectLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdExpectLocation);
                }
            }
        }

        /// <summary>
        /// Field-backed, so a port assigned here stays on the view model and is not written to
        /// Entity.
        /// </summary>
        public string OrdPort
        {
            get => _ordPort;
            set => Set(() => OrdPort, ref _ordPort, value);
        }

        /// <summary>
        /// Stored independently of OrderCountSw and OrderCountOther; no sum is computed here. For
        /// example, setting those to 2 and 3 leaves OrderCount at whatever it held.
        /// </summary>
        public int OrderCount
        {
            get { return Entity != null ? Entity.OrderCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderCount, value))
                    {
                        Entity.OrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCount);
                }
            }
        }

        /// <summary>
        /// Separate from the Entity-backed CoyId; CoyOrder reads CoyId, so setting only OrderCoyId
        /// leaves CoyOrder unchanged.
        /// </summary>
        public string OrderCoyId
        {
            get => _orderCoyId;
            set => Set(() => OrderCoyId, ref _orderCoyId, value);
        }

        /// <summary>
        /// Separate from the Entity-backed VesselId; the two are not synchronised.
        /// </summary>
        public string OrderVesselId
        {
            get => _orderVesselId;
            set => Set(() => OrderVesselId, ref _orderVesselId, value);
        }


        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true only in the
        /// constructor that creates a fresh WarehouseReqOrderResponse. isStartMarkingDirty defaults
        /// to true in the shorter overloads.
        /// </summary>
        public WarehouseReqOrderResponseViewModel(EvraTo.Framework.Common.Model.Purchasing.WarehouseReqOrderResponse entity, INavigationContext context)
            : this(entity, context, true) { }
        /// <summary>
        /// isStartMarkingDirty is passed unchanged to the base, alongside false as the third
        /// argument, because the entity already exists.
        /// </summary>
        public WarehouseReqOrderResponseViewModel(EvraTo.Framework.Common.Model.Purchasing.WarehouseReqOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty) { }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public WarehouseReqOrderResponseViewModel(INavigationContext context)
            : this(context, true) { }
        /// <summary>
        /// Each call creates its own new WarehouseReqOrderResponse, so two view models built this
        /// way never share an entity.
        /// </summary>
        public WarehouseReqOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Purchasing.WarehouseReqOrderResponse(), context, true, isStartMarkingDirty) { }
        /// <summary>
        /// Sets no Entity in this class; every Entity-backed property guards against a null Entity.
        /// </summary>
        public WarehouseReqOrderResponseViewModel() { }
    }
}
