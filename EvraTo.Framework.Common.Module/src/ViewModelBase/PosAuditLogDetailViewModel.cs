/*
 * Exposes one audit log entry to a bound view by passing each property through to the wrapped
 * PosAuditLogDetail entity. Reads go straight to the entity, and each setter writes through, calls
 * AddConditionalIsDirty only when the stored value actually differs, then raises change
 * notification for that property. IsCrewLink is the one value not stored on the entity:
 * OnInitialised computes it from the two crew ids and keeps it in a private field, and setting it
 * never marks the entry dirty.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PosAuditLogDetailViewModel : BaseEntityWrapper<PosAuditLogDetail>
    {
        /// <summary>
        /// Backing field for IsCrewLink, which is set once in OnInitialised.
        /// </summary>
        private bool _isCrewLink;

        /// <summary>
        /// Wrapped properties share one pattern: with no Entity, reads give null or default values
        /// and writes are ignored. Only a changed value marks the entry dirty, while change
        /// notification is raised on every write.
        /// </summary>
        public string PolId
        {
            // The null-conditional read means a view bound to an entry with no entity shows an
            // empty field instead of throwing.
            get => Entity?.PolId;
            set
            {
                // Without this check the entity writes below would throw NullReferenceException
                // for an entry that has no entity, so such writes are dropped and no notification
                // is raised.
                if (Entity != null)
                {
                    // The static object Equals compares strings by value and treats two nulls as
                    // equal, so writing null over null, or "A" over "A", leaves the entry clean,
                    // while "a" over "A" is a change.
                    if (!Equals(Entity.PolId, value))
                    {
                        Entity.PolId = value;
                        // Dirty marking follows the entity write, so anything reacting to the
                        // dirty state already sees the new value on the entity.
                        AddConditionalIsDirty();
                    }

                    // Notification is raised after the write, so a bound control reading the
                    // property back gets the value just stored.
                    RaisePropertyChanged(() => PolId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// The value is stored exactly as given; the setter performs no trimming or checking of the
        /// text.
        /// </summary>
        public string EventType
        {
            get => Entity?.EventType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventType, value))
                    {
                        Entity.EventType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventType);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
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

        public string OldValue
        {
            get => Entity?.OldValue;
            set
            {
                if (Entity != null)
                {
                    // OldValue and NewValue are independent strings here: changing one never
                    // updates or compares against the other.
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
            get => Entity?.NewValue;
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

        public string UserName
        {
            get => Entity?.UserName;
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
            get => Entity?.UserRole;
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

        /// <summary>
        /// Returns DateTime.MinValue when there is no Entity, not null, so a view shows a date even
        /// for an empty entry.
        /// </summary>
        public DateTime LogDateLocal
        {
            get => Entity?.LogDateLocal ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed and compared with DateTime.Equals, which compares
                    // ticks only and ignores Kind, so writing the same moment with a different
                    // Kind counts as no change and leaves the stored Kind as it was.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        /// <summary>
        /// Has the same fallback as LogDateLocal: with no Entity it returns DateTime.MinValue.
        /// </summary>
        public DateTime LogDateUTC
        {
            get => Entity?.LogDateUTC ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        // The value is stored as passed, with no conversion to UTC, so a caller
                        // must supply a UTC time itself for this field to hold one.
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                if (Entity != null)
                {
                    // Writing a new crew id here updates the entity and the dirty state but leaves
                    // the IsCrewLink field untouched.
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string CrwIdTp
        {
            get => Entity?.CrwIdTp;
            set
            {
                if (Entity != null)
                {
                    // CrwIdTp counts toward IsCrewLink on its own, so this id alone is enough for
                    // the entry to be treated as crew linked.
                    if (!Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }

        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        // Rank fields are separate entity values: setting the short code does not
                        // change RnkId or RankDescription.
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RecId
        {
            get => Entity?.RecId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecId, value))
                    {
                        Entity.RecId = value;
                        // RecId follows the same write-through pattern; with no entity the getter
                        // gives null.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecId);
                }
            }
        }

        /// <summary>
        /// An entry links to crew when either crew id holds text that is not whitespace. For
        /// example, CrwId empty and CrwIdTp "X" still gives true.
        /// </summary>
        private void OnInitialised()
        {
            // Worked out only once, at initialisation. Later changes to CrwId or CrwIdTp through
            // their setters do not update IsCrewLink.
            IsCrewLink = !string.IsNullOrWhiteSpace(CrwId) || !string.IsNullOrWhiteSpace(CrwIdTp);
        }

        public bool IsCrewLink
        {
            get { return _isCrewLink; }
            // Unlike the wrapped properties, this setter has no equality check and no entity
            // check: every write, even of the same value, raises notification, and it works when
            // Entity is null.
            set
            {
                // The flag lives only in this view model, so it is not saved with the entity and
                // is lost when a new wrapper is built.
                _isCrewLink = value;
                RaisePropertyChanged(() => IsCrewLink);
            }
        }
    }
}
