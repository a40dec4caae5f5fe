/*
 * Wraps a CompareVesPerformanceResponse entity in the common BaseEntityWrapper. It adds no
 * properties of its own, so only the base's members are available to bindings.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Performance;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    
    public class CompareVesPerformanceResponseViewModel : BaseEntityWrapper<CompareVesPerformanceResponse> {
        
        public CompareVesPerformanceResponseViewModel(CompareVesPerformanceResponse entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public CompareVesPerformanceResponseViewModel(CompareVesPerformanceResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public CompareVesPerformanceResponseViewModel(INavigationContext context) : this(context, true) { 
        }
        
        /// <summary>
        /// Creates a new empty response and passes true as the base's third argument, where the
        /// entity-taking overload passes false.
        /// </summary>
        public CompareVesPerformanceResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CompareVesPerformanceResponse(), context, true, isStartMarkingDirty, true) {
        }
        
        public CompareVesPerformanceResponseViewModel() {
        }
    }
}
