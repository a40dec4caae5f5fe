/*
 * Exposes each field of a HotelDefectWorkOrderDetail record as a bindable property that reads and
 * writes the entity held by BaseEntityWrapper. Every setter takes the same path: it does nothing
 * when no entity is wrapped. Otherwise it writes the value and calls AddConditionalIsDirty only
 * when the new value differs from the stored one, then raises PropertyChanged for that property
 * whether or not it changed. Getters fall back to null, false or 0 when there is no entity, so a
 * binding can read them before a record is present. The class keeps no state of its own beyond the
 * wrapped entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own, and each property below passes straight through to Entity, so a
    /// change made to the record elsewhere shows here on the next read but raises no notification.
    /// </summary>
    public class HotelDefectWorkOrderDetailViewModel : BaseEntityWrapper<HotelDefectWorkOrderDetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWorkOrderDetailViewModel(HotelDefectWorkOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectWorkOrderDetailViewModel(HotelDefectWorkOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Custom Properties

        /// <summary>
        /// This property is the template for every one in this region: without an entity the setter
        /// does nothing, so a value assigned before a record is wrapped is dropped.
        /// </summary>
        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals compares strings by value and treats two nulls as
                    // equal, so setting null over null, or the same text again, leaves the dirty
                    // state untouched.
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        // Reached only on a real change: typing "Pump" over "Pump" skips this call
                        // but still raises the notification below.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a binding that pushed an equal
                    // value is still refreshed. It sits inside the null check, so no notification
                    // fires without an entity.
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public bool IsCritical
        {
            // Without an entity this reads false, so false cannot tell a missing record from a
            // non-critical one.
            get => Entity != null && Entity.IsCritical;
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares by value, so
                    // true over true does not mark the record dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        
        public string ResponsibilityShortCode
        {
            get => Entity?.ResponsibilityShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityShortCode, value))
                    {
                        Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityShortCode);
                }
            }
        }
        
        public string ResponsibilityDescription
        {
            get => Entity?.ResponsibilityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityDescription, value))
                    {
                        Entity.ResponsibilityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityDescription);
                }
            }
        }
        
        public string Type
        {
            get => Entity?.Type;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        
        public DateTime? DueDate
        {
            // DueDate is nullable all the way through: no entity and a record with no date both
            // read as null.
            get => Entity?.DueDate;
            set
            {
                if (Entity != null)
                {
                    // A boxed empty DateTime? is null, and two nulls count as equal here, so
                    // clearing an already empty date is not a change.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public string IntervalType
        {
            get => Entity?.IntervalType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        public int IntervalValue
        {
            // The ?? 0 turns the missing-entity case into 0, the same value a record with an
            // interval of 0 shows.
            get => Entity?.IntervalValue ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Boxed int comparison: setting 7 over 7 leaves the dirty state alone.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public string JobDescription
        {
            get => Entity?.JobDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        public string VesselGuidelines
        {
            get => Entity?.VesselGuidelines;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselGuidelines, value))
                    {
                        Entity.VesselGuidelines = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselGuidelines);
                }
            }
        }
        
        public string StatusShortCode
        {
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        // StatusShortCode and StatusDescription are stored as separate fields with
                        // no link kept between them, so setting one does not update the other.
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        
        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        
        public string GuidelineTemplate
        {
            get => Entity?.GuidelineTemplate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuidelineTemplate, value))
                    {
                        Entity.GuidelineTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GuidelineTemplate);
                }
            }
        }
        
        public string PjlId
        {
            get => Entity?.PjlId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjlId, value))
                    {
                        // As with the other properties, the stored identifier is replaced only on
                        // a real change, so rebinding the same value keeps the record's dirty
                        // state as it was.
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        #endregion
    }
}
