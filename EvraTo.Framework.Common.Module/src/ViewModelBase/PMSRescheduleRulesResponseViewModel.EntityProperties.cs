#pragma warning disable FXCOP
// ReSharper disable All

using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model class that represents PMSRescheduleRulesResponse
    /// </summary>
    public partial class PMSRescheduleRulesResponseViewModel : BaseEntityWrapper<PMSRescheduleRulesResponse>
    {

        #region Entity Properties

        /// <summary>
        /// Gets or Sets IntervalTypeId
        /// </summary>
        public String IntervalTypeId
        {
            // Returns null when no entity is attached; every getter in this class falls back to
            // its type's default in the same way.
            get { return (Entity == null ? default(String) : Entity.IntervalTypeId); }
            set
            {
                // Writes without an entity are ignored, so values set before an entity is attached
                // are lost.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsCritical
        /// </summary>
        public Boolean IsCritical
        {
            get { return (Entity == null ? default(Boolean) : Entity.IsCritical); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Gets or Sets JobIntervalTypeId
        /// </summary>
        public String JobIntervalTypeId
        {
            get { return (Entity == null ? default(String) : Entity.JobIntervalTypeId); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        // Called only on a real change of the identifier, which is compared
                        // ordinally and case-sensitively.
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets CanReschedule
        /// </summary>
        public Boolean CanReschedule
        {
            // Without an entity this reads false, so bindings show rescheduling as unavailable
            // until an entity is attached.
            get { return (Entity == null ? default(Boolean) : Entity.CanReschedule); }
            set
            {
                if (Entity != null)
                {
                    // Both flags are boxed and compared by value, so assigning false over false
                    // skips the change mark but still raises the notification.
                    if (!Object.Equals(Entity.CanReschedule, value))
                    {
                        Entity.CanReschedule = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every write while an entity exists, even for an equal value, so
                    // bindings always re-read CanReschedule.
                    this.RaisePropertyChanged(() => CanReschedule);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        public PMSRescheduleRulesResponseViewModel(PMSRescheduleRulesResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public PMSRescheduleRulesResponseViewModel(PMSRescheduleRulesResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        public PMSRescheduleRulesResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public PMSRescheduleRulesResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSRescheduleRulesResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesResponseViewModel"/> class.
        /// </summary>
        public PMSRescheduleRulesResponseViewModel()
        { }

        #endregion
    }
}
