/*
 * Wraps a ReactivationDetailRequest entity for binding and exposes its VesselId. The constructors
 * either wrap a supplied entity or create an empty one, and pass their settings to the base
 * wrapper.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReactivationDetailRequestViewModel : BaseEntityWrapper<ReactivationDetailRequest>
    {
        /// <summary>
        /// Reads give null when no entity is wrapped, and writes are then ignored. With an entity,
        /// a changed value is stored and AddConditionalIsDirty runs; PropertyChanged is raised even
        /// for an unchanged value.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }set { if (Entity != null) { if (!Object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } }
        }
        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public ReactivationDetailRequestViewModel(ReactivationDetailRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public ReactivationDetailRequestViewModel(ReactivationDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
        public ReactivationDetailRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Passes true as the third base argument, where the entity-taking overload passes false.
        /// </summary>
        public ReactivationDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReactivationDetailRequest(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Relies on the base class's parameterless constructor.
        /// </summary>
        public ReactivationDetailRequestViewModel() { }
    }
}
