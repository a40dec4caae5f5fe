/*
 * Exposes a postponement setup response's vessel identifier and active flag as bindable
 * properties, and provides the wrapper's constructors. Reads go to the wrapped entity. Writes pass
 * through only while an entity is attached; they mark the wrapper dirty on a real change and raise
 * a notification on every attached assignment. The constructors end in one of two base calls, one
 * wrapping the caller's response and one creating a new one. Both pass true as the fifth base
 * argument.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PostponementSetupResponse holding the period, the vessel and the active flag.
    /// </summary>
    public partial class PostponementSetupResponseViewModel : BaseEntityWrapper<PostponementSetupResponse>
    {

        #region Public Properties

        public System.String VesselId
        {
            // A null here can mean either that there is no entity or that the entity's VesselId is
            // null. Callers cannot tell the two apart.
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares strings by value, so assigning the same text again
                    // does not mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings re-read it after
                    // every assignment to an attached entity.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no Entity, so a missing entity shows as inactive.
        /// </summary>
        public System.Boolean IsActive
        {
            get { return this.Entity != null ? this.Entity.IsActive : false; }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed and compared by value, so only a switch from true to
                    // false or from false to true counts as a change.
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The context-only constructors create a new PostponementSetupResponse. The parameterless
        /// one does no setup of its own.
        /// </summary>
        public PostponementSetupResponseViewModel(PostponementSetupResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// The caller's response goes straight to the base with false as the third argument, where
        /// the creating overload passes true.
        /// </summary>
        public PostponementSetupResponseViewModel(PostponementSetupResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public PostponementSetupResponseViewModel(INavigationContext context) : this(context, true) { }
        public PostponementSetupResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponementSetupResponse(), context, true, isStartMarkingDirty, true) { }
        public PostponementSetupResponseViewModel() { }
        #endregion

    }
}
