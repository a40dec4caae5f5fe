/*
 * Wraps a spare reconcile consumption history entity for UI binding, forwarding each property to
 * the entity field of the same name with no conversion or calculation. It can be built empty or
 * from an entity and a navigation context, both handed straight to the base wrapper. Getters
 * return null when no entity is attached, and setters then do nothing. With an entity present, a
 * setter writes and calls AddConditionalIsDirty only on a real change, then always raises a
 * notification for that one property.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    
    public class SpareReconcileConsumptionHistoryViewModel : BaseEntityWrapper<SpareReconcileConsumptionHistory>
    {
        /// <summary>
        /// Sets up nothing itself; until an entity is present every property here reads null and
        /// every assignment is ignored without notification.
        /// </summary>
        public SpareReconcileConsumptionHistoryViewModel()
        {
        }

        /// <summary>
        /// Passes entity and context unchanged to the base constructor; no property is read or
        /// notified here.
        /// </summary>
        public SpareReconcileConsumptionHistoryViewModel(SpareReconcileConsumptionHistory entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public DateTime? ReconciledDate
        {
            // Null both when no entity is attached and when the entity holds no reconciled date.
            get { return Entity?.ReconciledDate; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals treats null against null as unchanged, so clearing an
                    // already empty date neither writes nor calls AddConditionalIsDirty.
                    if (!Equals(Entity.ReconciledDate, value))
                    {
                        Entity.ReconciledDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReconciledDate);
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
                    if (!Equals(Entity.PartsUsedSource, value))
                    {
                        Entity.PartsUsedSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartsUsedSource);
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

        /// <summary>
        /// ROB, AdjustROB and RobAfter are stored independently: none is derived from the others
        /// here, and setting one raises a notification for that property only, so views bound to
        /// the other two are not refreshed by it.
        /// </summary>
        public int? ROB
        {
            get { return Entity?.ROB; }
            set
            {
                if (Entity != null)
                {
                    // Nullable ints are boxed for comparison; e.g. stored 4 and new 4 are equal
                    // and skip the write, while stored null and new 0 differ and count as a
                    // change.
                    if (!Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
                }
            }
        }

        public int? AdjustROB
        {
            get { return Entity?.AdjustROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdjustROB, value))
                    {
                        Entity.AdjustROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustROB);
                }
            }
        }
        
        public int? RobAfter
        {
            get { return Entity?.RobAfter; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobAfter, value))
                    {
                        Entity.RobAfter = value;
                        // The write happens before AddConditionalIsDirty, so that call sees the
                        // entity already carrying the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RobAfter);
                }
            }
        }
        
        public string MaintenanceName
        {
            get { return Entity != null ? Entity.MaintenanceName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaintenanceName, value))
                    {
                        Entity.MaintenanceName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaintenanceName);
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

        public string Reason
        {
            get { return Entity != null ? Entity.Reason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    // Notification sits outside the inequality check, so assigning the same reason
                    // again still raises PropertyChanged while an entity is attached.
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        
        public string Remark
        {
            get { return Entity != null ? Entity.Remark : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public string UserName
        {
            get { return Entity != null ? Entity.UserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        
        public DateTime? CompletionDate
        {
            get { return Entity?.CompletionDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different Kind counts as unchanged and is not written to the entity.
                    if (!Equals(Entity.CompletionDate, value))
                    {
                        Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletionDate);
                }
            }
        }
    }
}
