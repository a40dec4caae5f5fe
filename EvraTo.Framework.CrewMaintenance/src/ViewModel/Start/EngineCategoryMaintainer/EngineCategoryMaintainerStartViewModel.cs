/*
 * Builds the engine category maintainer screen from a side list of vessel part designs and a
 * detail pane for the selected design, both created with the same navigation context.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer
{
    public class EngineCategoryMaintainerStartViewModel : ListDetailViewModel<VesselPartDesignDetailViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the EngineCategoryMaintainerStartViewModel class.
        /// </summary>
        public EngineCategoryMaintainerStartViewModel()
            : base("Engine Category Maintainer", "Engine Category Maintainer", new ResourceIcon("EngineLogBookSetup"))
        {
        }

        /// <summary>
        /// Sharing NavigationContext lets the side list's commands see the detail's unsaved edits
        /// through its dirty state.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new EngineCategoryMaintainerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new EngineCategoryMaintainerStartItemsViewModel(NavigationContext);
        }
    }
}
