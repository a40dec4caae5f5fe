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
    /// The view model class that represents PMSRescheduleRulesRequest
    /// </summary>
    public partial class PMSRescheduleRulesRequestViewModel : BaseEntityWrapper<PMSRescheduleRulesRequest>
    {

        #region Entity Properties

        /// <summary>
        /// Gets or Sets VesselId
        /// </summary>
        public String VesselId
        {
            // Returns null while no entity is attached; the setter below also does nothing then,
            // so the property reads back null whatever is assigned.
            get { return (Entity == null ? default(String) : Entity.VesselId); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsCritical
        /// </summary>
        public Boolean IsCritical
        {
            // Without an entity this reads false, so a screen cannot tell "not critical" from
            // "nothing loaded".
            get { return (Entity == null ? default(Boolean) : Entity.IsCritical); }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed before the comparison, but Object.Equals still compares
                    // them by value, so assigning true over true is no change.
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        // Called once for each real change; setting the flag back to its first
                        // value is itself a change and calls this again.
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IntervalTypeId
        /// </summary>
        public String IntervalTypeId
        {
            get { return (Entity == null ? default(String) : Entity.IntervalTypeId); }
            set
            {
                if (Entity != null)
                {
                    // IntervalTypeId and JobIntervalTypeId are separate fields with separate
                    // change checks; editing one never raises the other's notification.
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
                        this.AddConditionalIsDirty();
                    }
                    // The notification comes after the write and after the change is recorded, so
                    // listeners see the new identifier.
                    this.RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        public PMSRescheduleRulesRequestViewModel(PMSRescheduleRulesRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public PMSRescheduleRulesRequestViewModel(PMSRescheduleRulesRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        public PMSRescheduleRulesRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public PMSRescheduleRulesRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSRescheduleRulesRequest(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PMSRescheduleRulesRequestViewModel"/> class.
        /// </summary>
        public PMSRescheduleRulesRequestViewModel()
        { }

        #endregion
    }
}
