/*
 * Wraps a CompareVesPerformanceRequest entity for binding and exposes its TrialId and EngineId as
 * properties that read and write the wrapped entity. Setters ignore assignments when no entity is
 * present. Otherwise they call the base dirty hook only when the value changes and then raise a
 * change notification. The constructors wrap either a caller's request or a newly created one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Performance;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    
    /// <summary>
    /// The class is not partial and adds no validation step to its constructors.
    /// </summary>
    public class CompareVesPerformanceRequestViewModel : BaseEntityWrapper<CompareVesPerformanceRequest> {
        
        /// <summary>
        /// Gives null without an entity. object.Equals lets a null stored value be compared with a
        /// new value without throwing.
        /// </summary>
        public string TrialId {
            get { return this.Entity == null ? default(string) : this.Entity.TrialId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.TrialId, value)) {
                        this.Entity.TrialId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => TrialId);
                }
            }
        }
        
        /// <summary>
        /// EngineId and TrialId are independent, so changing one does not reset or check the other.
        /// </summary>
        public string EngineId {
            get { return this.Entity == null ? default(string) : this.Entity.EngineId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.EngineId, value)) {
                        this.Entity.EngineId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => EngineId);
                }
            }
        }
        
        public CompareVesPerformanceRequestViewModel(CompareVesPerformanceRequest entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public CompareVesPerformanceRequestViewModel(CompareVesPerformanceRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public CompareVesPerformanceRequestViewModel(INavigationContext context) : this(context, true) { 
        }
        
        /// <summary>
        /// Creates an empty CompareVesPerformanceRequest and passes true as the base's third
        /// argument. The caller's isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public CompareVesPerformanceRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CompareVesPerformanceRequest(), context, true, isStartMarkingDirty, true) {
        }
        
        public CompareVesPerformanceRequestViewModel() {
        }
    }
}
