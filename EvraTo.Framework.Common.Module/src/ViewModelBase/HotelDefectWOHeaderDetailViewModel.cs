/*
 * Presents one work-order header record to the view as bindable properties that read from and
 * write to the wrapped entity. Its single constructor takes an existing record and does nothing
 * more, so there is no empty-record path and no initialisation step. Codes and their descriptions,
 * such as TypeShortCode and Type, are separate entity fields, and each setter changes only its own
 * field.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps the work-order header record; each setter only marks the wrapper dirty and raises a
    /// change when an Entity is present, and none of its properties has a validation rule or change
    /// hook.
    /// </summary>
    public class HotelDefectWOHeaderDetailViewModel : BaseEntityWrapper<HotelDefectWOHeaderDetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWOHeaderDetailViewModel(HotelDefectWOHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public string HdwId
        {
            // Reading with no Entity gives null, the same value as a header whose HdwId is unset.
            get { return Entity != null ? Entity.HdwId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equality check keeps repeated assignments of the same header value from
                    // marking the header dirty.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public string WorkOrderName
        {
            get { return Entity != null ? Entity.WorkOrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }

        /// <summary>
        /// Nullable dates are boxed and compared by ticks, so assigning the same due date again
        /// leaves the header clean.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public string TypeShortCode
        {
            get { return Entity != null ? Entity.TypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    // Setting TypeShortCode leaves Type as it was; the code and its text stay in
                    // step only if both are set.
                    if (!Equals(Entity.TypeShortCode, value))
                    {
                        Entity.TypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TypeShortCode);
                }
            }
        }

        /// <summary>
        /// Within this class Type names this string property, so System.Type would need its full
        /// name here.
        /// </summary>
        public string Type
        {
            get { return Entity != null ? Entity.Type : null; }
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

        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    // StatusShortCode and StatusDescription are set independently, so one can
                    // change without the other.
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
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

        public string IntervalTypeShortCode
        {
            get { return Entity != null ? Entity.IntervalTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeShortCode);
                }
            }
        }

        public string IntervalType
        {
            get { return Entity != null ? Entity.IntervalType : null; }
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

        /// <summary>
        /// IntervalValue is nullable, so a header without an interval reads null rather than zero,
        /// and setting null on a present value counts as a change.
        /// </summary>
        public int? IntervalValue
        {
            // With no Entity this returns null, the same as a header whose interval is unset, so
            // the two cases can't be told apart here.
            get { return Entity == null ? default(int?) : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by value, and null differs from 0: setting 0 on a
                    // header with no interval marks it dirty, while setting 5 over 5 does not.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
    }
}
