/*
 * Wraps a SparePurchaseBasketRequest so that VesselId and MlaIdSource can be bound. Each setter
 * writes through to the entity, calls AddConditionalIsDirty only on a real change, and notifies
 * listeners on every assignment while an entity exists. The constructors either wrap a supplied
 * request or create an empty one, with isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SparePurchaseBasketRequestViewModel : BaseEntityWrapper<SparePurchaseBasketRequest>
    {
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals lets null and non-null values be compared without an
                    // exception. Going from null to "A" counts as a change, while going from null
                    // to null does not.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even for unchanged values, but never when Entity is null.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        public string MlaIdSource
        {
            get { return Entity != null ? Entity.MlaIdSource : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }
        
        public SparePurchaseBasketRequestViewModel(SparePurchaseBasketRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SparePurchaseBasketRequestViewModel(SparePurchaseBasketRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SparePurchaseBasketRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A newly created request is passed together with true as the third base argument, unlike
        /// the entity overload, which passes false.
        /// </summary>
        public SparePurchaseBasketRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SparePurchaseBasketRequest(), context, true, isStartMarkingDirty, true)
        {

        }
        
        public SparePurchaseBasketRequestViewModel() { }
    }
}
