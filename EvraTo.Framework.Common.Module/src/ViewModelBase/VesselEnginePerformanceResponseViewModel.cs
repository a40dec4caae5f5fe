/*
 * Wraps a VesselEnginePerformanceResponse object in BaseEntityWrapper without adding any
 * properties, so all its members come from the base class. Its constructors follow the same
 * pattern as the request wrapper: wrap a given response or create one, with isStartMarkingDirty
 * defaulting to true.
 */
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselEnginePerformanceResponseViewModel :BaseEntityWrapper<EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceResponse>
    {
        


        #region Model
        #endregion


        #region Constructors

        /// <summary>
        /// Chains to the three-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public VesselEnginePerformanceResponseViewModel(EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's response with false as the third base argument.
        /// </summary>
        public VesselEnginePerformanceResponseViewModel(EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselEnginePerformanceResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new response and passes true as the third base argument.
        /// </summary>
        public VesselEnginePerformanceResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceResponse(), context, true, isStartMarkingDirty)
        {
        }

        public VesselEnginePerformanceResponseViewModel() { }


        #endregion
    }
}
