/*
 * Binds the ImoNumber, VesselId and ActivityId fields of a StormGeoRequest to the UI through the
 * wrapped Entity. Each setter writes and calls AddConditionalIsDirty only when the new value
 * differs from the stored one, then always raises that property's change notification while an
 * entity is present. Assignments made while no entity is wrapped are discarded. The constructors
 * either wrap a request supplied by the caller or create a blank one, with isStartMarkingDirty
 * defaulting to true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting.StormGeo;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class StormGeoRequestViewModel : BaseEntityWrapper<StormGeoRequest>
    {
        public string ImoNumber
        {
            // The identifier is kept as a string, so any leading zeros or formatting are preserved
            // exactly as supplied.
            get { return Entity != null ? Entity.ImoNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing "a" to "A"
                    // counts as a change and calls the dirty method.
                    if (!object.Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }
        
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        public string ActivityId
        {
            get { return Entity != null ? Entity.ActivityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true, which leaves
        /// one place that forwards to the base class.
        /// </summary>
        public StormGeoRequestViewModel(StormGeoRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public StormGeoRequestViewModel(StormGeoRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public StormGeoRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates the blank request that the context-only overloads wrap, passing true as the
        /// third base argument.
        /// </summary>
        public StormGeoRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new StormGeoRequest(), context, true, isStartMarkingDirty, true)
        {

        }
        
        public StormGeoRequestViewModel() { }
    }
}
