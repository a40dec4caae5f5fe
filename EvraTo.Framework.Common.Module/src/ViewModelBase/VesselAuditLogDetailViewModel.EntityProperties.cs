/*
 * Gives the string columns of a VesselAuditLogDetail bindable properties for a screen. With no
 * wrapped entity, each getter returns null and each setter returns without writing or raising a
 * notification. With an entity, a setter stores the value and calls AddConditionalIsDirty only
 * when object.Equals reports a difference, then raises PropertyChanged in both cases. Two
 * constructors wrap a supplied entity and two create one, with isStartMarkingDirty defaulting to
 * true, while the parameterless form calls only the base constructor.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselAuditLogDetail for editing. It declares no validation and no save behaviour,
    /// and its setters use the same dirty tracking as the other wrappers.
    /// </summary>
    public partial class VesselAuditLogDetailViewModel : BaseEntityWrapper<VesselAuditLogDetail>
    {

        #region Properties

        public string Event
        {
            get
            {
                return this.Entity != null ? this.Entity.Event : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Null and an empty string compare unequal, so replacing one with the other is
                    // stored and counts as an edit.
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value matched, so a binding that assigns the same text
                    // still gets notified.
                    this.RaisePropertyChanged(() => this.Event);
                }
            }
        }

        public string Action
        {
            get
            {
                return this.Entity != null ? this.Entity.Action : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Only a real difference writes the field, so repeated assignments of the same
                    // action leave the dirty state untouched.
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Action);
                }
            }
        }

        public string UserName
        {
            get
            {
                return this.Entity != null ? this.Entity.UserName : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Ordinal, case-sensitive comparison, so changing only the letter case marks
                    // the entry dirty.
                    if (!object.Equals(this.Entity.UserName, value))
                    {
                        this.Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UserName);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return this.Entity != null ? this.Entity.UserRole : default(string);
            }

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


        #endregion

        #region Constructors

        /// <summary>
        /// Forwards with isStartMarkingDirty true, so dirty tracking is on by default for an
        /// existing entry.
        /// </summary>
        public VesselAuditLogDetailViewModel(VesselAuditLogDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because the entity comes from the caller rather
        /// than being created here.
        /// </summary>
        public VesselAuditLogDetailViewModel(VesselAuditLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Uses the same true default, but leads to the constructor that builds a new entity.
        /// </summary>
        public VesselAuditLogDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own entity, so on this path Entity is never null. The third base argument is
        /// true only here.
        /// </summary>
        public VesselAuditLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselAuditLogDetail(), context, true, isStartMarkingDirty, true)
        {
        }
      
        /// <summary>
        /// Supplies no entity. If the base leaves Entity null, reads return null or
        /// DateTime.MinValue and all writes are ignored.
        /// </summary>
        public VesselAuditLogDetailViewModel()
            : base()
        {
        }
        #endregion
    }
}
