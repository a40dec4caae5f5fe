/*
 * Exposes fields of the wrapped EmissionDetailRequest as bindable properties that read through to
 * Entity and write back only while it exists. Setters mark the wrapper dirty only on a real
 * change, but raise change notification on every assignment. Constructors either wrap a supplied
 * request or build an empty one.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EmissionDetailRequestViewModel : BaseEntityWrapper<EmissionDetailRequest>
    {
        public string VesselId
        {
            // With no entity this yields null instead of throwing.
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                if (Entity != null)
                {
                    // Static Equals handles nulls, so assigning null over null counts as no
                    // change.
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
        
        public EmissionType EmissionType
        {
            // With no entity this yields the enum's zero value.
            get { return Entity != null ? Entity.EmissionType : default(EmissionType); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmissionType, value))
                    {
                        Entity.EmissionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmissionType);
                }
            }
        }
        
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public EmissionDetailRequestViewModel(EmissionDetailRequest entity, INavigationContext context) : this(entity, context, true) { }
        
        public EmissionDetailRequestViewModel(EmissionDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }
        
        public EmissionDetailRequestViewModel(INavigationContext context) : this(context, true) { }
        
        /// <summary>
        /// Unlike the entity-taking overload, this passes true as the third base argument.
        /// </summary>
        public EmissionDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EmissionDetailRequest(), context, true, isStartMarkingDirty, true) { }

        public EmissionDetailRequestViewModel() { }
    }
}
