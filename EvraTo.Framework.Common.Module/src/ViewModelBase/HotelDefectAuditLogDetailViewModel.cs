/*
 * Exposes the fields of one defect audit-log entry to bound views by reading and writing the
 * entity held by the base wrapper. Each setter compares the incoming value with the stored one,
 * writes it and calls AddConditionalIsDirty only on a difference, then raises the property-changed
 * notification either way. No state lives here besides that entity, and no property touches
 * another, so sets may arrive in any order.
 */
#region Namespace Imports

using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Read-through wrapper for one defect audit-log entry. As with the other wrappers, sets are
    /// ignored while no entity is attached, and only real changes mark it dirty.
    /// </summary>
    public class HotelDefectAuditLogDetailViewModel : BaseEntityWrapper<HotelDefectAuditLogDetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectAuditLogDetailViewModel(HotelDefectAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }


        /// <summary>
        /// Not nullable, so a missing entity reads as DateTime.MinValue; the UTC time below is
        /// nullable and reads as null.
        /// </summary>
        public DateTime LogDateLocal
        {
            get { return this.Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so a value for the same
                    // instant with a different Kind counts as unchanged and the stored Kind is
                    // kept.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification sits outside the change check, so a view that pushed an
                    // equal value still reads back the stored one.
                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        /// <summary>
        /// May be null even when the local time is set; nothing here derives one from the other.
        /// </summary>
        public DateTime? LogDateUTC
        {
            // Written as default(DateTime?), which is null, matching the null that the other
            // nullable getters return.
            get { return this.Entity == null ? default(DateTime?) : Entity.LogDateUTC; }
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal, but null against any time differs, so clearing a
                    // time that was set marks the record dirty.
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public string Action
        {
            get { return this.Entity == null ? null : Entity.Action; }
            set
            {
                if (Entity != null)
                {
                    // String Equals is ordinal and case-sensitive: changing "Edit" to "edit"
                    // counts as a change and dirties the record.
                    if (!Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Action);
                }
            }
        }

        public string Description
        {
            get { return this.Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Old and new values are separate strings with no link enforced here; each set is tracked
        /// on its own.
        /// </summary>
        public string NewValue
        {
            get { return this.Entity == null ? null : Entity.NewValue; }
            set
            {
                if (Entity != null)
                {
                    // Null and an empty string are not equal here, so replacing a null value with
                    // "" dirties the record even though a view may show both as blank.
                    if (!Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        public string OldValue
        {
            get { return this.Entity == null ? null : Entity.OldValue; }
            set
            {
                if (Entity != null)
                {
                    // No check ties OldValue to NewValue; setting OldValue equal to NewValue is
                    // accepted like any other value.
                    if (!Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        public string UserName
        {
            get { return this.Entity == null ? null : Entity.UserName; }
            set
            {
                if (Entity != null)
                {
                    // Text is stored exactly as given, with no trimming, so a trailing space makes
                    // a different value and counts as a change.
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        public string UserRole
        {
            get { return this.Entity == null ? null : Entity.UserRole; }
            set
            {
                if (Entity != null)
                {
                    // The role is a free string checked against nothing here; any value, including
                    // null, is written when it differs from the stored one.
                    if (!Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
        
    }
}
