/*
 * Exposes the fields of a VesselInventoryRequest entity as bindable view-model properties, each
 * reading through to the wrapped Entity and writing back into it. Every setter follows one
 * pattern: it ignores the call when no entity is wrapped, copies the value only when it differs,
 * records the change through AddConditionalIsDirty, and then raises a change notification. The
 * constructors hand either a caller's entity or a newly created one to the BaseEntityWrapper base,
 * and the two paths differ in the third flag they pass.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using VesselInventoryRequest = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInventoryRequestViewModel : BaseEntityWrapper<VesselInventoryRequest>
    {
        /// <summary>
        /// The getter yields null when no entity is wrapped, so a binding shows an empty value
        /// instead of failing. The other string properties below use the same getter pattern.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                // With no entity, a set is dropped entirely: no value is stored, no dirty mark is
                // added and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares the strings by value and treats two nulls as equal.
                    // So re-entering the same text, for example "A" over "A", stores nothing and
                    // does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised whenever an entity exists, even if the value was
                    // unchanged, so listeners get an update for every set and not just for real
                    // changes.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }



        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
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

        public string COYId
        {
            get { return Entity?.COYId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.COYId, value))
                    {
                        Entity.COYId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => COYId);
                }
            }
        }

        public string VesselInventoryId
        {
            get { return Entity?.VesselInventoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        public string PartName
        {
            get { return Entity?.PartName; }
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

        public string MakerReferenceNumber
        {
            get { return Entity?.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity?.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return Entity?.PlateSheetNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        /// <summary>
        /// Unlike the string properties, the getter falls back to false rather than null when no
        /// entity is wrapped, because the property is a non-nullable bool.
        /// </summary>
        public bool SearchByMultipleComponent
        {
            get { return Entity != null ? Entity.SearchByMultipleComponent : false; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed here, and object.Equals compares their values. Setting
                    // true over true therefore neither stores anything nor marks the view model
                    // dirty.
                    if (!object.Equals(Entity.SearchByMultipleComponent, value))
                    {
                        Entity.SearchByMultipleComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SearchByMultipleComponent);
                }
            }
        }

        public string SyaId
        {
            get { return Entity?.SyaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SyaId, value))
                    {
                        Entity.SyaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyaId);
                }
            }
        }

        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// Wraps a caller-supplied entity and defaults isStartMarkingDirty to true by forwarding to
        /// the three-argument constructor below.
        /// </summary>
        public VesselInventoryRequestViewModel(VesselInventoryRequest entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes false as the third base argument, while the new-entity constructors pass true.
        /// That flag is the only base argument that separates the existing-entity path from the
        /// new-entity path.
        /// </summary>
        public VesselInventoryRequestViewModel(VesselInventoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity, context, false, isStartMarkingDirty, true)
        {

        }
        /// <summary>
        /// Contructor used when add a new entity
        /// </summary>        
        public VesselInventoryRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Constructor used to add new entity
        /// </summary>
        /// <param name="context"></param>
        public VesselInventoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselInventoryRequest(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Does no work itself and hands no entity or context to the base, so Entity is whatever
        /// the base's parameterless constructor leaves it as. Until an entity is set, getters
        /// return null or false and setters are ignored.
        /// </summary>
        public VesselInventoryRequestViewModel()
        {

        }


    }
}
