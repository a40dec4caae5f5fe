/*
 * Wraps an EntityRechargeRecoverySummaryResult row for binding, exposing its fields as
 * change-notifying properties plus a MaxDays value derived from DateEntered. Setters write through
 * to the wrapped entity and call AddConditionalIsDirty only when object.Equals finds a difference.
 * They raise PropertyChanged whenever an entity is present, even for unchanged values, and do
 * nothing without one. The constructors mirror the line view model, with two extra overloads that
 * take the context first and forward to the entity-first ones.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityRechargeRecoverySummaryResultViewModel : BaseEntityWrapper<EntityRechargeRecoverySummaryResult>
    {
        /// <summary>
        /// Uses the same day count as the line view model: whole days from the date part of
        /// DateEntered to today's local date. A missing, current or future date gives 0, and an
        /// entry made 12 days ago gives 12. The value is recomputed on every read and is not
        /// announced when DateEntered changes.
        /// </summary>
        public int MaxDays
        {
            get
            {
                if (DateEntered.HasValue && DateEntered.Value.Date < DateTime.Now.Date)
                {
                    var today = DateTime.Now.Date;
                    return today.Subtract(DateEntered.Value.Date).Days;
                }
                return 0;
            }
        }

        #region Properties

        public string VesselName
        {
            get { return Entity?.VesselName; }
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

        public string RechargeCompanyId
        {
            get { return Entity?.RechargeCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeCompanyId, value))
                    {
                        Entity.RechargeCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeCompanyId);
                }
            }
        }

        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Source for MaxDays; this setter raises a notification for DateEntered only, not for
        /// MaxDays.
        /// </summary>
        public DateTime? DateEntered
        {
            get { return Entity?.DateEntered; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateEntered, value))
                    {
                        Entity.DateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateEntered);
                }
            }
        }

        /// <summary>
        /// Returns zero when no entity is wrapped. Decimals compare by value, so 2.50 written over
        /// a stored 2.5 counts as no change and the stored value keeps its scale.
        /// </summary>
        public decimal TotalAmountInBase
        {
            get { return Entity?.TotalAmountInBase ?? decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAmountInBase, value))
                    {
                        Entity.TotalAmountInBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmountInBase);
                }
            }
        }

        /// <summary>
        /// Falls back to 0 without an entity, which a binding cannot tell apart from an entity
        /// whose count is 0.
        /// </summary>
        public int LineCount
        {
            get { return Entity?.LineCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineCount, value))
                    {
                        Entity.LineCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineCount);
                }
            }
        }

        #endregion

        public EntityRechargeRecoverySummaryResultViewModel(EntityRechargeRecoverySummaryResult entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Supplying an existing entity passes false as the third base argument, while the
        /// fresh-entity constructor below passes true; isStartMarkingDirty is forwarded as given.
        /// </summary>
        public EntityRechargeRecoverySummaryResultViewModel(EntityRechargeRecoverySummaryResult entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity through the overload below, with isStartMarkingDirty set to true.
        /// </summary>
        public EntityRechargeRecoverySummaryResultViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new EntityRechargeRecoverySummaryResult.
        /// </summary>
        public EntityRechargeRecoverySummaryResultViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityRechargeRecoverySummaryResult(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The same wrapper with the context given first.
        /// </summary>
        public EntityRechargeRecoverySummaryResultViewModel(INavigationContext context, EntityRechargeRecoverySummaryResult entity)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Only reorders the arguments and delegates, so it behaves exactly like the entity-first
        /// overload with the same flag.
        /// </summary>
        public EntityRechargeRecoverySummaryResultViewModel(INavigationContext context, EntityRechargeRecoverySummaryResult entity, bool isStartMarkingDirty)
            : this(entity, context, isStartMarkingDirty)
        {
        }

        // important for XAML designer
        public EntityRechargeRecoverySummaryResultViewModel()
        {
        }
    }
}
