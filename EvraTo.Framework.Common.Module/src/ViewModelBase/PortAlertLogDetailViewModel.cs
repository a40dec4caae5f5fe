/*
 * Wraps a PortAlertLogDetail entity so a view can bind to its fields, with each property reading
 * straight from the entity and writing straight back to it. The wrapper keeps no copies of the
 * values, so the entity is the only store. Each setter runs the same fixed order: it compares the
 * values, writes the field, calls AddConditionalIsDirty, and then raises the property-changed
 * notification. Because of that order, a handler that reads the property while it handles the
 * notification already sees the new value. The constructor hands the entity and the flags to
 * BaseEntityWrapper, which supplies Entity, the dirty tracking and the notifications.
 */
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one port alert log entry for editing. Every property follows the same pattern: with no
    /// entity the getter returns the type's default and the setter does nothing. A changed value is
    /// written through to the entity and marks the wrapper dirty, while an equal value leaves the
    /// dirty state alone.
    /// </summary>
    public class PortAlertLogDetailViewModel : BaseEntityWrapper<PortAlertLogDetail>
    {
        /// <summary>
        /// Getter and setter both go through Entity on each access, so nothing is cached here.
        /// </summary>
        public string PolId
        {
            // A value written to the entity directly, bypassing this property, shows up on the
            // next read, but no notification is raised for it.
            get { return this.Entity == null ? default(string) : this.Entity.PolId; }
            // Property-changed is raised even when the value is unchanged, so bindings still
            // refresh. Only a real change calls AddConditionalIsDirty.
            set
            {
                // With no entity the value is discarded and no notification is raised, so a bound
                // control keeps showing null.
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so clearing a null field to null
                    // is not counted as an edit.
                    if (!object.Equals(this.Entity.PolId, value))
                    {
                        // The entity is written before the dirty mark and the notification, so
                        // both see the updated field.
                        this.Entity.PolId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The expression names the property at compile time, so renaming it keeps this
                    // notification in step.
                    this.RaisePropertyChanged(() => this.PolId);
                }
            }
        }

        /// <summary>
        /// Strings compare ordinally and case-sensitively, so "abc" set over "ABC" counts as an
        /// edit and marks the entry dirty.
        /// </summary>
        public string PlkId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PlkId; }
            set
            {
                if (this.Entity != null)
                {
                    // An empty string replacing null is unequal, so it also counts as an edit.
                    if (!object.Equals(this.Entity.PlkId, value))
                    {
                        this.Entity.PlkId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PlkId);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no trimming or format check on the way in.
        /// </summary>
        public string RecId
        {
            get { return this.Entity == null ? default(string) : this.Entity.RecId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RecId, value))
                    {
                        this.Entity.RecId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RecId);
                }
            }
        }

        /// <summary>
        /// Nullable dates compare by value through object.Equals. Setting the same date again does
        /// not mark the entry dirty.
        /// </summary>
        public DateTime? LogUTCDate
        {
            // With no entity this reads null, the same as an entity whose UTC date is unset.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.LogUTCDate; }
            set
            {
                if (this.Entity != null)
                {
                    // A null date replacing a set date counts as a change and marks the entry
                    // dirty.
                    if (!object.Equals(this.Entity.LogUTCDate, value))
                    {
                        this.Entity.LogUTCDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogUTCDate);
                }
            }
        }

        /// <summary>
        /// No conversion links this to LogUTCDate, so setting one date leaves the other as it was.
        /// </summary>
        public DateTime? LogLocalDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.LogLocalDate; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same ticks re-set
                    // with a different Kind are seen as equal, and the Kind stored on the entity
                    // stays unchanged.
                    if (!object.Equals(this.Entity.LogLocalDate, value))
                    {
                        this.Entity.LogLocalDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogLocalDate);
                }
            }
        }

        /// <summary>
        /// Follows the same compare, write, dirty and notify order as the other string properties.
        /// </summary>
        public string Action
        {
            get { return this.Entity == null ? default(string) : this.Entity.Action; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Action);
                }
            }
        }

        /// <summary>
        /// Independent of PolId, and no check ties the two values together.
        /// </summary>
        public string PoeId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PoeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PoeId, value))
                    {
                        this.Entity.PoeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PoeId);
                }
            }
        }

        /// <summary>
        /// A long or multi-line text compares as one whole string, so any changed character counts
        /// as an edit.
        /// </summary>
        public string Description
        {
            get { return this.Entity == null ? default(string) : this.Entity.Description; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// UserId and UserName are separate fields, and setting one does not look up or update the
        /// other.
        /// </summary>
        public string UserId
        {
            get { return this.Entity == null ? default(string) : this.Entity.UserId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserId, value))
                    {
                        this.Entity.UserId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserId);
                }
            }
        }

        /// <summary>
        /// Stored exactly as set, so it can drift from UserId if only one of them is changed.
        /// </summary>
        public string UserName
        {
            get { return this.Entity == null ? default(string) : this.Entity.UserName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserName, value))
                    {
                        this.Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserName);
                }
            }
        }

        /// <summary>
        /// Like the user pair, UserRoleId and UserRole are written independently of each other.
        /// </summary>
        public string UserRoleId
        {
            get { return this.Entity == null ? default(string) : this.Entity.UserRoleId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserRoleId, value))
                    {
                        this.Entity.UserRoleId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserRoleId);
                }
            }
        }

        /// <summary>
        /// Equal text leaves the dirty state alone but still raises the notification.
        /// </summary>
        public string UserRole
        {
            get { return this.Entity == null ? default(string) : this.Entity.UserRole; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        /// <summary>
        /// Any string is accepted, with no list of allowed sources checked here.
        /// </summary>
        public string AcknowledgedFrom
        {
            get { return this.Entity == null ? default(string) : this.Entity.AcknowledgedFrom; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AcknowledgedFrom, value))
                    {
                        this.Entity.AcknowledgedFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcknowledgedFrom);
                }
            }
        }

        /// <summary>
        /// With no entity this reads false. A bound check box cannot tell a missing entity apart
        /// from an entry that is not from a vessel.
        /// </summary>
        public bool IsFromVessel
        {
            // Reads the entity's flag on every access, so nothing is cached.
            get { return this.Entity == null ? default(bool) : this.Entity.IsFromVessel; }
            set
            {
                if (this.Entity != null)
                {
                    // The bool is boxed for object.Equals, but the comparison is still by value.
                    if (!object.Equals(this.Entity.IsFromVessel, value))
                    {
                        // Setting true over false, or false over true, is a real change and marks
                        // the entry dirty.
                        this.Entity.IsFromVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsFromVessel);
                }
            }
        }

        /// <summary>
        /// This reads through to the entity, while PortCallwithPortAlertViewModel keeps VesselId in
        /// a field of its own that the entity does not see.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? default(string) : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Same pattern as the other string properties: null or an unchanged value does not mark
        /// the entry dirty.
        /// </summary>
        public string PosId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PosId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PosId);
                }
            }
        }



        /// <summary>
        /// isStartMarkingDirty is forwarded unchanged, and the third and fifth base arguments are
        /// fixed at false and true. While Entity is null, the checks above make every getter return
        /// its default and every setter do nothing.
        /// </summary>
        public PortAlertLogDetailViewModel(PortAlertLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
