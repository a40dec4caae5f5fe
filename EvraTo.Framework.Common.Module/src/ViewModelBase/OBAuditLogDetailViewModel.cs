/*
 * Wraps a single OBAuditLogDetail entry supplied by the caller, so a grid or detail view can bind
 * to its time stamps, event text, old and new values, and the user who made the change. The entity
 * is passed straight to the base wrapper, with no initialisation step and no validation rules. The
 * properties follow the pattern used elsewhere: read through to the entity with a default when it
 * is absent, write back only on a real change, and mark the wrapper dirty after each such write.
 */
using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Helpers;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OBAuditLogDetailViewModel : BaseEntityWrapper<OBAuditLogDetail>
    {
        /// <summary>
        /// Keeps the entity instance it is given rather than creating a new one. The remaining
        /// arguments are passed to the base wrapper unchanged.
        /// </summary>
        public OBAuditLogDetailViewModel(OBAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        #region Properties

        /// <summary>
        /// Returns default(DateTime), which is DateTime.MinValue, when there is no entity. A view
        /// showing that value is showing a missing record.
        /// </summary>
        public DateTime LogDateUTC
        {
            get { return Entity != null ? Entity.LogDateUTC : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A value with the
                    // same ticks but a different Kind is treated as unchanged and is never written
                    // to the entity.
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        /// <summary>
        /// Stored separately from LogDateUTC. Neither setter converts or updates the other, so the
        /// two can fall out of step if only one is set.
        /// </summary>
        public DateTime LogDateLocal
        {
            get { return Entity != null ? Entity.LogDateLocal : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateLocal, value))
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
            get { return Entity != null ? Entity.Event : null; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so "Insert" to
                    // "insert" counts as a change. Null to empty string also counts as a change.
                    if (!object.Equals(Entity.Event, value))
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
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// OldValue and NewValue are independent strings. Nothing compares them or requires them to
        /// differ.
        /// </summary>
        public string OldValue
        {
            get { return Entity != null ? Entity.OldValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldValue, value))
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
            get { return Entity != null ? Entity.NewValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        /// <summary>
        /// Like the other text fields, this one is set only through the entity, with no validation
        /// or formatting.
        /// </summary>
        public string UserName
        {
            get { return Entity != null ? Entity.UserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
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
            get { return Entity != null ? Entity.UserRole : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
        #endregion
    }
}
