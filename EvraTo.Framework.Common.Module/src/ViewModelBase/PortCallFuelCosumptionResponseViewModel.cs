/*
 * Wraps a PortCallFuelCosumptionResponse entity in a BaseEntityWrapper without adding any
 * properties. Its constructors either wrap a supplied response or create a new one, and they
 * default isStartMarkingDirty to true.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortCallFuelCosumptionResponseViewModel : BaseEntityWrapper<PortCallFuelCosumptionResponse>
    {
        #region Constructors
        public PortCallFuelCosumptionResponseViewModel(PortCallFuelCosumptionResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        public PortCallFuelCosumptionResponseViewModel(PortCallFuelCosumptionResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public PortCallFuelCosumptionResponseViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Builds its own empty response and passes true as the third base argument, where the
        /// entity-taking constructor passes false.
        /// </summary>
        public PortCallFuelCosumptionResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortCallFuelCosumptionResponse(), context, true, isStartMarkingDirty, true)
        {

        }
        public PortCallFuelCosumptionResponseViewModel() { }
        #endregion Constructors
    }
}
