/*
 * Exposes the fields of a RescheduleDCDetailForApproval record as bindable properties, each one
 * delegating to the Entity that BaseEntityWrapper holds. Every property type here is a reference
 * type or nullable, so each getter returns null when no record is wrapped. Each setter writes only
 * when a record exists, and marks dirty through AddConditionalIsDirty only when the new value
 * differs under Object.Equals. It then raises a change notification after any assignment to a
 * wrapped record, whether or not the value changed.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    /// <summary>
    /// Each property maps one-to-one onto a same-named member of the wrapped record. None of them
    /// combine or derive values, so Duedate and NextDueDate, or IntervalValue and
    /// IntervalShortcode, are never reconciled here.
    /// </summary>
    public class RescheduleDCDetailForApprovalViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.DrillCampaign.RescheduleDCDetailForApproval>
    {
        /// <summary>
        /// This is the pattern every property below copies. A change to how reading, dirty marking
        /// or notification works has to be repeated in each one.
        /// </summary>
        public System.String VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content, so assigning the current id again skips the
                    // write and the dirty mark, though the notification below still fires.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public System.String VdrId
        {
            get { return Entity == null ? null : Entity.VdrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VdrId, value))
                    {
                        Entity.VdrId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdrId);
                }
            }
        }

        public System.String Title
        {
            get { return Entity == null ? null : Entity.Title; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// The nullable enum boxes to either null or the enum value. Switching between two
        /// categories, or from a category to null, counts as a change.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DrillCampaignCategory? CategoryName
        {
            // Null covers both cases: no record wrapped, or no category set on the record.
            get { return Entity == null ? null : Entity.CategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        public System.String GroupName
        {
            get { return Entity == null ? null : Entity.GroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupName);
                }
            }
        }

        public System.DateTime? Duedate
        {
            get { return Entity == null ? null : Entity.Duedate; }
            set
            {
                if (Entity != null)
                {
                    // Two equal dates compare as equal and skip the dirty mark. A date replacing
                    // null, or null replacing a date, marks it.
                    if (!Object.Equals(Entity.Duedate, value))
                    {
                        Entity.Duedate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Duedate);
                }
            }
        }

        public System.String RefNo
        {
            get { return Entity == null ? null : Entity.RefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNo);
                }
            }
        }

        /// <summary>
        /// Null rather than 0 is returned when no record is wrapped, so an empty interval can be
        /// told apart from a stored zero.
        /// </summary>
        public System.Int32? IntervalValue
        {
            get { return Entity == null ? null : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    // For example, 7 over null is a change and marks dirty; 7 over 7 writes
                    // nothing but still raises the notification below.
                    if (!Object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public System.String IntervalShortcode
        {
            get { return Entity == null ? null : Entity.IntervalShortcode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalShortcode, value))
                    {
                        Entity.IntervalShortcode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalShortcode);
                }
            }
        }

        /// <summary>
        /// Set independently of Duedate. Nothing here checks that it is later, or derives it from
        /// the interval fields.
        /// </summary>
        public System.DateTime? NextDueDate
        {
            get { return Entity == null ? null : Entity.NextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        public System.String Reason
        {
            get { return Entity == null ? null : Entity.Reason; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public System.String VdcId
        {
            get { return Entity == null ? null : Entity.VdcId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VdcId, value))
                    {
                        Entity.VdcId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdcId);
                }
            }
        }

        /// <summary>
        /// As with the other properties, a null Entity makes this setter do nothing and raise no
        /// notification.
        /// </summary>
        public System.String DclIdStatus
        {
            get { return Entity == null ? null : Entity.DclIdStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DclIdStatus, value))
                    {
                        Entity.DclIdStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DclIdStatus);
                }
            }
        }

    }
}
