/*
 * Wraps a ClearCrewHoursRequest entity for binding and exposes its VesselId, WrkId, CrewId and
 * CrewIdTemp values as properties that read from and write straight to the wrapped entity. Each
 * setter compares the incoming value with the stored one. It calls the base dirty hook only on a
 * real change and raises a change notification whenever an entity is present. The constructors
 * either wrap an entity the caller supplies or create a new empty one, and both paths hand the
 * entity to BaseEntityWrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    
    public partial class ClearCrewHoursRequestViewModel : BaseEntityWrapper<ClearCrewHoursRequest> {
        
        /// <summary>
        /// With no entity the getter yields null, and the setter drops the value without notifying,
        /// so anything assigned before an entity exists is lost. object.Equals treats two nulls as
        /// equal, so assigning null over null does not mark the model dirty.
        /// </summary>
        public string VesselId {
            get { return this.Entity == null ? default(string) : this.Entity.VesselId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.VesselId, value)) {
                        this.Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    // The notification fires even when the value is unchanged. Setting VesselId
                    // from "V1" to "V1" skips the dirty hook but still notifies listeners.
                    RaisePropertyChanged<string>(() => VesselId);
                }
            }
        }
        
        public string WrkId {
            get { return this.Entity == null ? default(string) : this.Entity.WrkId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.WrkId, value)) {
                        this.Entity.WrkId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => WrkId);
                }
            }
        }
        
        public string CrewId {
            get { return this.Entity == null ? default(string) : this.Entity.CrewId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.CrewId, value)) {
                        this.Entity.CrewId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => CrewId);
                }
            }
        }
        
        public string CrewIdTemp {
            get { return this.Entity == null ? default(string) : this.Entity.CrewIdTemp; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.CrewIdTemp, value)) {
                        this.Entity.CrewIdTemp = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => CrewIdTemp);
                }
            }
        }
        
        /// <summary>
        /// Chains with isStartMarkingDirty set to true. The caller's entity reaches the base with
        /// false as the third argument, while the context-only constructors create a fresh entity
        /// and pass true.
        /// </summary>
        public ClearCrewHoursRequestViewModel(ClearCrewHoursRequest entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public ClearCrewHoursRequestViewModel(ClearCrewHoursRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public ClearCrewHoursRequestViewModel(INavigationContext context) : this(context, true) { 
        }
        
        public ClearCrewHoursRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ClearCrewHoursRequest(), context, true, isStartMarkingDirty, true) {
        }
        
        /// <summary>
        /// Calls the base's parameterless constructor and supplies neither an entity nor a
        /// navigation context.
        /// </summary>
        public ClearCrewHoursRequestViewModel() {
        }
    }
}
