/*
 * Hosts the crew cell maintainer screen as a list-detail view with the title and icon passed to
 * the base constructor. CreateSideList supplies the pool list and CreateDetail the detail pane,
 * and both are built with this view's navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    public class CrewPoolVesselConfigurationStartViewModel : ListDetailViewModel<CrewPoolSummaryViewModel>
    {
        public CrewPoolVesselConfigurationStartViewModel() : base("Crew Cell Maintainer", "Crew Cell Maintainer", new ResourceIcon("CrewPoolVesselConfigurationGeometry"))
        {
        }

        #region Overrides
        protected override INavigationChild CreateDetail()
        {
            return new CrewPoolVesselConfigurationStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new CrewPoolVesselConfigurationStartItemsViewModel(NavigationContext);
        }

        #endregion
    }
}
