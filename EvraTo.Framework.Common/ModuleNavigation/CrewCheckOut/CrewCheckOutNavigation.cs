using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.CrewCheckOut
{
    /// <summary>
    /// The navigation of the CrewCheckOut area: each method opens the registered view its name stands for.
    /// </summary>
    public class CrewCheckOutNavigation : BaseModuleNavigation, ICrewCheckOutNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CrewCheckOutNavigation(IModuleService moduleService)
            : base("CrewCheckOut", moduleService)
        {
        }

    }
}
