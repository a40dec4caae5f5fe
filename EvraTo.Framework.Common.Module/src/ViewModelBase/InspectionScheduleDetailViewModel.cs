/*
 * Wraps an inspection schedule detail entity for binding. Each entity-backed setter writes the
 * value, marks the wrapper dirty and raises a change notification. ScheduleDate additionally calls
 * the partial hook OnScheduleDateChanged, but only when the date actually changes and before the
 * notification goes out. Date validity is not stored on the entity: the flag sits in a private
 * field, is read through IsValidDate and is written only by SetIsValidDate, which also raises the
 * notification.
 */
using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionScheduleDetailViewModel : BaseEntityWrapper<InspectionScheduleDetail>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public InspectionScheduleDetailViewModel(InspectionScheduleDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Public delegate field that subscribers assign. Plain assignment replaces any earlier
        /// handler unless the caller combines delegates.
        /// </summary>
        public Action ScheduleDateChanged;

        private void RaiseScheduleDateChanged()
        {
            // The null check covers the case where no handler has been assigned.
            if (ScheduleDateChanged != null)
            {
                ScheduleDateChanged();
            }
        }

        /// <summary>
        /// IsValidDate has no setter, so this method is how its value changes. It raises the
        /// notification even when the flag is unchanged.
        /// </summary>
        public void SetIsValidDate(bool isValid)
        {
            _isvalidDate = isValid;
            RaisePropertyChanged(() => IsValidDate);
        }

        #region Properties

        private bool _isMandatory;
        private decimal? _timeSpent;
        private bool _isvalidDate;

        /// <summary>
        /// Whether the owning view found the schedule's date valid; set only through SetIsValidDate.
        /// </summary>
        public bool IsValidDate
        {
            get => _isvalidDate;
        }

        /// <summary>
        /// Every entity-backed property here follows one setter pattern. It writes the entity and
        /// calls AddConditionalIsDirty only when Equals sees a change, notifies on every set, and
        /// does nothing without an Entity.
        /// </summary>
        public string VlkId
        {
            get => Entity?.VlkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkId);
                }
            }
        }

        public string VseId
        {
            get => Entity?.VseId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VseId, value))
                    {
                        Entity.VseId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VseId);
                }
            }
        }

        public string ScheduleDetail
        {
            get => Entity?.ScheduleDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleDetail, value))
                    {
                        Entity.ScheduleDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleDetail);
                }
            }
        }

        public string VlkDescription
        {
            get => Entity?.VlkDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkDescription, value))
                    {
                        Entity.VlkDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkDescription);
                }
            }
        }

        public string Reference
        {
            get => Entity?.Reference;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Reference);
                }
            }
        }

        public DateTime? ScheduleDate
        {
            get => Entity?.ScheduleDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleDate, value))
                    {
                        Entity.ScheduleDate = value;
                        AddConditionalIsDirty();
                        // Runs after the new date is stored, so an implementation sees the updated
                        // value. Equals compares the DateTime? values, so setting an equal date,
                        // or setting any date with no Entity, skips this hook.
                        OnScheduleDateChanged();
                    }

                    RaisePropertyChanged(() => ScheduleDate);
                }
            }
        }

        public bool IsDeleted
        {
            // Reads false when there is no Entity. The flag is stored on the entity, so marking a
            // detail deleted goes through dirty tracking like any other field.
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion
        /// <summary>
        /// If no part of this partial class implements this method, the call in ScheduleDate does
        /// nothing. Any implementation must match this signature: void and no parameters.
        /// </summary>
        partial void OnScheduleDateChanged();
    }
}
