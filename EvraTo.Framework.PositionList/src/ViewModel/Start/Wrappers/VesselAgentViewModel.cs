using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PositionList.ViewModel.Start.Wrappers
{
	/// <summary>
	/// Wraps one port agent for binding; it adds nothing to BaseWrapper and is built only in bulk
	/// from an agent list.
	/// </summary>
	public class VesselAgentViewModel : BaseWrapper<VesselAgent>
	{
        #region Constructor/Destructor

        /// <summary>
        /// Initialises a new instance of the <see cref="VesselAgentViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public VesselAgentViewModel(VesselAgent entity, INavigationContext context)
			: base(entity, context)
        {
		}
		#endregion Constructor/Destructor
	}
}
