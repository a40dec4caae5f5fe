using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PositionList
{
    /// <summary>
    /// The navigation of the PositionList area: each method opens the registered view its name stands for.
    /// </summary>
    public class PositionListNavigation : BaseModuleNavigation, IPositionListNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PositionListNavigation(IModuleService moduleService)
            : base("PositionList", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateVesselPosition(string filter, string vesselName)
        {
            NavigateToView("PositionList", "PositionListStartView", new PositionListParameter { Filter = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter { VesselId = filter } });
        }
    }
}
