/*
 * Wraps one audit log entry as a bindable row whose properties all read through to Entity. While
 * Entity is null, strings read null, the dates read DateTime.MinValue and writes are ignored
 * without notification. A write stores only a value that differs by Equals, marks the row dirty
 * for it and raises the change notification either way. The class has no setup step and no
 * validation rules; it only mirrors the entity's fields.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one audit log entry. Value-typed dates come back as default(DateTime) while Entity is
    /// null, not as null, so bindings show the minimum date in that state.
    /// </summary>
    public class JsaAuditLogDetailViewModel : BaseEntityWrapper<JsaAuditLogDetail>
    {
        public DateTime LogDateUTC
        {
            get
            {
                // default here is DateTime.MinValue, because the property is not nullable.
                return Entity == null ? default : Entity.LogDateUTC;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so a UTC and a local
                    // value with the same ticks count as equal and leave the row clean.
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        // Only a differing tick count gets here. Writing back the same instant
                        // leaves the row clean, while a value one tick apart is stored and marks
                        // the row dirty.
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing was stored, so a bound control is refreshed with
                    // the current value.
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        /// <summary>
        /// Kept separate from LogDateUTC; neither setter converts or updates the other, so both
        /// must be set when a time changes.
        /// </summary>
        public DateTime LogDateLocal
        {
            get
            {
                return Entity == null ? default : Entity.LogDateLocal;
            }
            set
            {
                if (Entity != null)
                {
                    // The same tick-only comparison applies, so a date that differs from
                    // LogDateUTC is stored without any check against it.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        public string Event
        {
            get
            {
                return Entity == null ? null : Entity.Event;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Event);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? null : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// OldValue and NewValue are stored as plain strings, whatever the type of the field they
        /// record.
        /// </summary>
        public string OldValue
        {
            get
            {
                return Entity == null ? null : Entity.OldValue;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally by content, so "5" and "5.0" differ and mark the
                    // row dirty, while two nulls count as equal.
                    if (!Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        public string NewValue
        {
            get
            {
                return Entity == null ? null : Entity.NewValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        /// <summary>
        /// UserName and UserRole are compared and stored separately; setting one never touches the
        /// other.
        /// </summary>
        public string UserName
        {
            get
            {
                return Entity == null ? null : Entity.UserName;
            }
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

        public string UserRole
        {
            get
            {
                return Entity == null ? null : Entity.UserRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserRole);
                }
            }
        }

        public string Comment
        {
            get
            {
                return Entity == null ? null : Entity.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// This is the only constructor, so a caller must always pass the entity and context, and
        /// the base uses its defaults for everything else. Nothing else runs here, so the row
        /// starts with exactly the entity's values.
        /// </summary>
        public JsaAuditLogDetailViewModel(JsaAuditLogDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
