/*
 * Exposes a maintenance spare-consumption history record to bindable UI code by forwarding each
 * property to the same-named field of the wrapped Entity. Every getter returns the entity's value,
 * or null (0 for PartsConsumed) when no entity is attached, and every setter does nothing at all
 * when Entity is null. With an entity present, a setter writes the value and calls
 * AddConditionalIsDirty only when the value differs, then raises a change notification for that
 * one property whether or not it changed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    
    /// <summary>
    /// Declares no constructor, so only the implicit parameterless one exists; unlike the reconcile
    /// wrapper it takes no entity or context when built.
    /// </summary>
    public class SpareMaintenanceConsumptionHistoryViewModel : BaseEntityWrapper<SpareMaintenanceConsumptionHistory>
    {
        
        public string MaintenanceName
        {
            get { return Entity != null ? Entity.MaintenanceName : null; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals copes with null on either side, so assigning null over a
                    // null name counts as no change and AddConditionalIsDirty is skipped.
                    if (!Equals(Entity.MaintenanceName, value))
                    {
                        Entity.MaintenanceName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // property after every assignment while an entity is attached; with no entity
                    // nothing is raised.
                    RaisePropertyChanged(() => MaintenanceName);
                }
            }
        }

        public DateTime? DateCompleted
        {
            // Null-conditional access yields null both when no entity is attached and when the
            // entity holds no completion date, so callers cannot tell these apart.
            get { return Entity?.DateCompleted; }
            set
            {
                if (Entity != null)
                {
                    // Two null dates compare equal, and so do two equal dates, so re-setting the
                    // same date leaves the entity and dirty tracking alone.
                    if (!Equals(Entity.DateCompleted, value))
                    {
                        Entity.DateCompleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCompleted);
                }
            }
        }
        
        public string EquipmentName
        {
            get { return Entity != null ? Entity.EquipmentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        public int PartsConsumed
        {
            // Falls back to 0 when Entity is null, so a detached wrapper reads like a record with
            // zero parts; e.g. with no entity, setting 5 is dropped and the getter still returns
            // 0.
            get { return Entity != null ? Entity.PartsConsumed : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartsConsumed, value))
                    {
                        Entity.PartsConsumed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartsConsumed);
                }
            }
        }
        
        public string Location
        {
            get { return Entity != null ? Entity.Location : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        
        public string Condition
        {
            get { return Entity != null ? Entity.Condition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        public string AdjustmentRemarks
        {
            get { return Entity != null ? Entity.AdjustmentRemarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdjustmentRemarks, value))
                    {
                        Entity.AdjustmentRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustmentRemarks);
                }
            }
        }

        public string PartsUsedSource
        {
            get { return Entity != null ? Entity.PartsUsedSource : null; }
            set
            {
                if (Entity != null)
                {
                    // The entity is written before AddConditionalIsDirty is called, so that call
                    // already sees the new source on the entity.
                    if (!Equals(Entity.PartsUsedSource, value))
                    {
                        Entity.PartsUsedSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartsUsedSource);
                }
            }
        }
    }
}
