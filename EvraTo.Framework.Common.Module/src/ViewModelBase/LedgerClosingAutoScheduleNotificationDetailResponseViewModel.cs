/*
 * Wraps a ledger closing auto-schedule notification detail response for data binding. Every
 * property reads through to Entity and writes back only when an Entity exists. A real change calls
 * AddConditionalIsDirty, and any assignment with an Entity raises PropertyChanged. The overloads
 * without isStartMarkingDirty default it to true. The third base argument is false when an entity
 * is supplied and true when the wrapper creates its own.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LedgerClosingAutoScheduleNotificationDetailResponseViewModel : BaseEntityWrapper<LedgerClosingAutoScheduleNotificationDetailResponse>
    {
        /// <summary>
        /// Relies entirely on BaseEntityWrapper's parameterless constructor. While Entity is null,
        /// every getter here returns null and every setter ignores its value.
        /// </summary>
        public LedgerClosingAutoScheduleNotificationDetailResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LedgerClosingAutoScheduleNotificationDetailResponseViewModel(LedgerClosingAutoScheduleNotificationDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LedgerClosingAutoScheduleNotificationDetailResponseViewModel(LedgerClosingAutoScheduleNotificationDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LedgerClosingAutoScheduleNotificationDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LedgerClosingAutoScheduleNotificationDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LedgerClosingAutoScheduleNotificationDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }


        #region Has Changes
        /// <summary>
        /// With Entity null this setter drops the value silently and raises no notification. The
        /// same holds for every property in the region.
        /// </summary>
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string CoyName
        {
            get { return Entity?.CoyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyName);
                }
            }
        }

        public DateTime? Period
        {
            get { return Entity?.Period; }
            set
            {
                if (Entity != null)
                {
                    // DateTime values compare by ticks only. A Period that differs just in
                    // DateTimeKind therefore counts as unchanged, and it is neither written nor
                    // marks the wrapper dirty.
                    if (!Equals(Entity.Period, value))
                    {
                        Entity.Period = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Period);
                }
            }
        }

        public string LcaDescription
        {
            get { return Entity?.LcaDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LcaDescription, value))
                    {
                        Entity.LcaDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LcaDescription);
                }
            }
        }

        public string LceId
        {
            get { return Entity?.LceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LceId, value))
                    {
                        Entity.LceId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LceId);
                }
            }
        }

        #endregion


    }
}
