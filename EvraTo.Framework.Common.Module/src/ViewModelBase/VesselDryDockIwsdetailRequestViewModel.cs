/*
 * Wraps a VesselDryDockIwsdetailRequest entity so its VesselId and refetchAfterSave values can be
 * bound. Each setter writes through to the entity, flags dirty state only on an actual change,
 * then raises a change notification. Constructors either take an existing entity or create a new
 * one.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;
using System.Linq.Expressions;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselDryDockIwsdetailRequestViewModel : BaseEntityWrapper<VesselDryDockIwsdetailRequest>
    {
        #region Properties
        
        public string VesselId
        {
            // With no wrapped entity this reads null instead of throwing.
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                // With no entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Assigning the current value leaves dirty state untouched.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    
                    // Raised even when the value is unchanged.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        public bool refetchAfterSave
        {
            // Reads false when no entity is wrapped.
            get { return Entity == null ? false : Entity.refetchAfterSave; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.refetchAfterSave, value))
                    {
                        Entity.refetchAfterSave = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => refetchAfterSave);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselDryDockIwsdetailRequestViewModel(VesselDryDockIwsdetailRequest entity, INavigationContext context) : this(entity, context, true) { }
        public VesselDryDockIwsdetailRequestViewModel(VesselDryDockIwsdetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public VesselDryDockIwsdetailRequestViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a fresh entity and passes true as the third base argument, where the
        /// entity-taking overload passes false.
        /// </summary>
        public VesselDryDockIwsdetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDryDockIwsdetailRequest(), context, true, isStartMarkingDirty, true) { }

        public VesselDryDockIwsdetailRequestViewModel() : base()
        { }
        #endregion
    }
}
